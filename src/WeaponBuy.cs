/*
 * Buys weapons with gold or jewels in two steps. Buy records the weapon index and fills a
 * confirmation panel with the price and the player's current balance. OnClickBuyButton, on
 * confirmation, checks the cached balance, deducts the price from the stored key and sets
 * weapon_(index+1) to 0. Index 1 costs 10000 gold, 3 and 4 cost 50000 gold, 5 and 6 cost 50
 * jewels, and 7 and 8 cost 100 jewels.
 */
using UnityEngine;

public class WeaponBuy : MonoBehaviour {
	public GameObject button_buy;

	/// <summary>
	/// arg carries the texts for the confirmation panel; temp_index links Buy to the later confirm
	/// click.
	/// </summary>
	private string[] arg;

	private int temp_index;

	public static WeaponBuy instance;

	void Awake(){
		instance=this;
	}


	// Use this for initialization
	void Start () {
		UIEventListener.Get(button_buy).onClick=OnClickBuyButton;

	}

	public void Buy(int index){
		temp_index=index;
		// In each array, element 6 is the price and element 7 is the balance at the time of the
		// call. An unlisted index leaves arg as it was, and the confirm click then matches no case
		// and charges nothing.
		switch(index){
		case 1:
			arg=new string[]{"马上购买 ?","","购买花费:","金币:           /","","","10000",PlayerData.instance.gold+"","","",""};
			break;
		case 3:
			arg=new string[]{"马上购买 ?","","购买花费:","金币:           /","","","50000",PlayerData.instance.gold+"","","",""};
			break;
		case 4:
			arg=new string[]{"马上购买 ?","","购买花费:","金币:           /","","","50000",PlayerData.instance.gold+"","","",""};
			break;
		case 5:
			arg=new string[]{"马上购买 ?","","购买花费:","宝石:           /","","","50",PlayerData.instance.jewel+"","","",""};
			break;
		case 6:
			arg=new string[]{"马上购买 ?","","购买花费:","宝石:           /","","","50",PlayerData.instance.jewel+"","","",""};
			break;
		case 7:
			arg=new string[]{"马上购买 ?","","购买花费:","宝石:           /","","","100",PlayerData.instance.jewel+"","","",""};
			break;
		case 8:
			arg=new string[]{"马上购买 ?","","购买花费:","宝石:           /","","","100",PlayerData.instance.jewel+"","","",""};
			break;
		}
		// The confirm button is activated before the panel opens, so the purchase can be confirmed
		// there.
		button_buy.SetActive(true);
		WeaponControl.instance.ShowPanel_Makesure(arg);
	}


	void OnClickBuyButton(GameObject go){
		switch(temp_index){
		case 1:
			// The check reads the PlayerData cache, the deduction writes the stored key, and the
			// re-read makes both agree. Example: gold 12000 becomes 2000 and weapon_2 becomes 0.
			if(PlayerData.instance.gold>=10000)
			{
				//减去10K金币
				PlayerPrefs.SetInt("gold",PlayerPrefs.GetInt("gold",0)-10000);
				PlayerData.instance.gold=PlayerPrefs.GetInt("gold",0);
				//购买成功weapon_2为0 可以建造
				PlayerPrefs.SetInt("weapon_2",0);
				Debug.Log("WEAPON_2 is "+PlayerPrefs.GetInt("weapon_2",0));
				WeaponControl.instance.Succeed("Buy");
				WeaponDataControl.instance.GetWeaponData();
				
			}else{
				// A gold shortfall reports through NoEnough and changes no stored value.
				WeaponControl.instance.NoEnough("Buy");
			}
			break;
		case 3:
			if(PlayerData.instance.gold>=50000)
			{
				//减去50K金币
				PlayerPrefs.SetInt("gold",PlayerPrefs.GetInt("gold",0)-50000);
				PlayerData.instance.gold=PlayerPrefs.GetInt("gold",0);
				//购买成功weapon_4为0 可以建造
				PlayerPrefs.SetInt("weapon_4",0);
				WeaponControl.instance.Succeed("Buy");
				WeaponDataControl.instance.GetWeaponData();
				
			}else{
				WeaponControl.instance.NoEnough("Buy");
			}
			break;
		case 4:
			if(PlayerData.instance.gold>=50000)
			{
				//减去50K金币
				PlayerPrefs.SetInt("gold",PlayerPrefs.GetInt("gold",0)-50000);
				PlayerData.instance.gold=PlayerPrefs.GetInt("gold",0);
				//购买成功weapon_5为0 可以建造
				PlayerPrefs.SetInt("weapon_5",0);
				WeaponControl.instance.Succeed("Buy");
				WeaponDataControl.instance.GetWeaponData();
				
			}else{
				WeaponControl.instance.NoEnough("Buy");
			}
			break;
		case 5:
			// Jewel purchases follow the gold pattern. Example: 70 jewels, index 5: 20 remain and
			// weapon_6 becomes 0.
			if(PlayerData.instance.jewel>=50)
			{
				//减去50宝石
				PlayerPrefs.SetInt("jewel",PlayerPrefs.GetInt("jewel",0)-50);
				PlayerData.instance.jewel=PlayerPrefs.GetInt("jewel",0);
				//购买成功weapon_6为0 可以建造
				PlayerPrefs.SetInt("weapon_6",0);
				WeaponControl.instance.Succeed("Buy");
				WeaponDataControl.instance.GetWeaponData();
				
			}else{
				// A jewel shortfall opens the NotEnoughJewel panel instead, again without changing
				// stored values.
				NotEnoughJewel.instance.Show();
			}
			break;
		case 6:
			if(PlayerData.instance.jewel>=50)
			{
				//减去50宝石
				PlayerPrefs.SetInt("jewel",PlayerPrefs.GetInt("jewel",0)-50);
				PlayerData.instance.jewel=PlayerPrefs.GetInt("jewel",0);
				//购买成功weapon_7为0 可以建造
				PlayerPrefs.SetInt("weapon_7",0);
				WeaponControl.instance.Succeed("Buy");
				WeaponDataControl.instance.GetWeaponData();
				
			}else{
				NotEnoughJewel.instance.Show();
			}
			break;
		case 7:
			if(PlayerData.instance.jewel>=100)
			{
				//减去100宝石
				PlayerPrefs.SetInt("jewel",PlayerPrefs.GetInt("jewel",0)-100);
				PlayerData.instance.jewel=PlayerPrefs.GetInt("jewel",0);
				//购买成功weapon_8为0 可以建造
				PlayerPrefs.SetInt("weapon_8",0);
				WeaponControl.instance.Succeed("Buy");
				WeaponDataControl.instance.GetWeaponData();
				
			}else{
				NotEnoughJewel.instance.Show();
			}
			break;
		case 8:
			if(PlayerData.instance.jewel>=100)
			{
				//减去100宝石
				PlayerPrefs.SetInt("jewel",PlayerPrefs.GetInt("jewel",0)-100);
				PlayerData.instance.jewel=PlayerPrefs.GetInt("jewel",0);
				//购买成功weapon_9为0 可以建造
				PlayerPrefs.SetInt("weapon_9",0);
				WeaponControl.instance.Succeed("Buy");
				WeaponDataControl.instance.GetWeaponData();
				
			}else{
				NotEnoughJewel.instance.Show();
			}
			break;

		}
	}


	void OnDestroy(){
		// Clearing the static stops instance from pointing at a destroyed component.
		instance=null;
	}
}
