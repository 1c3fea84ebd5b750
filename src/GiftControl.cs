/*
 * Shows a gift-pack store: each pack button opens a detail panel filled from parallel arrays, and
 * the buy button hands the chosen pack to MMBillingAndroid or, for the last pack, writes its
 * rewards to PlayerPrefs at once. Bought packs are flagged in the PlayerPrefs string gift, one
 * character per pack, and their buttons are hidden. PaySuccess grants rewards by
 * MMBillingAndroid.mmindex and PayFail reports failure; the rewarding paths and PayFail end in
 * GiftTips, which shows a tip for 1.5 seconds and calls MainControl.instance.Gift.
 */
using UnityEngine;

public class GiftControl : MonoBehaviour {
	public GameObject[] button_gift;
	private int index;
	
	public GameObject panel_gift;
	public UILabel[] label_gift;
	public UISprite sprite_gift;
	public GameObject button_buy;
	
	/// <summary>
	/// _names, _contents and _price are indexed alike by button position, so each needs an entry
	/// for every button in button_gift.
	/// </summary>
	private string[] _names = {"新手入门包", "勇者无敌包", "至尊无双包", "功成名就包"};
	private string[] _contents = {"30宝石、1000金币", "90宝石、4000金币", "180宝石、10000金币", "重型机枪、激光枪、1000宝石、每种材料各10个、30W金币"};
	private string[] _price = {"3", "8", "15", "188"};
	
	private string str_gift;

	void Start () {
		UpdataButton_gift();
		foreach(GameObject go in button_gift){
			UIEventListener.Get(go).onClick = OnClickbutton_gift;
		}
		UIEventListener.Get(button_buy).onClick = OnclickButton_buy;
	}
	
	private void OnClickbutton_gift(GameObject go)
	{
		panel_gift.SetActive(true);
		for(int i=0;i<button_gift.Length;i++)
		{
			if(go == button_gift[i])
			{	
				index = i;
				sprite_gift.spriteName = "lph" + (i+1);
				// label_gift[0] is left for the status tip set by GiftTips; 1 to 3 take name,
				// contents and price, e.g. index 1 gives "价格: 8 RMB".
				label_gift[1].text = _names[i];
				label_gift[2].text = _contents[i];
				label_gift[3].text = "价格: " + _price[i] + " RMB";
			}
		}
	}
	
	private void OnclickButton_buy(GameObject go)
	{
		// Stores the shop and pack index on MMBillingAndroid so PaySuccess can read the pack back;
		// Pay takes the one-based pack number.
		MMBillingAndroid.shopChoose = 1;
		MMBillingAndroid.mmindex = index;
		Debug.Log ("Gift buyindex"+ index);
		switch(index)
		{
		case 0:
			//购买第一个大礼包
			MMBillingAndroid.Instance.Pay(1);
			break;
		case 1:
			//购买第二个大礼包
			MMBillingAndroid.Instance.Pay(2);
			break;
		case 2:
			//购买第三个大礼包
			MMBillingAndroid.Instance.Pay(3);
			break;
		case 3:
			//购买第四个
			PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) + 300000);
			PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) + 1000);
			PlayerPrefs.SetInt("material_1", PlayerPrefs.GetInt("material_1", 0) + 10);
			PlayerPrefs.SetInt("material_2", PlayerPrefs.GetInt("material_2", 0) + 10);
			PlayerPrefs.SetInt("material_3", PlayerPrefs.GetInt("material_3", 0) + 10);
			PlayerPrefs.SetInt("material_4", PlayerPrefs.GetInt("material_4", 0) + 10);
			PlayerPrefs.SetInt("material_5", PlayerPrefs.GetInt("material_5", 0) + 10);
			PlayerPrefs.SetInt("weapon_8", 0);
			PlayerPrefs.SetInt("weapon_9", 0);
	
			MainControl.instance.ReadUserData();
			
			PlayerData.instance.material_1 = PlayerPrefs.GetInt("material_1", 0);
			PlayerData.instance.material_2 = PlayerPrefs.GetInt("material_2", 0);
			PlayerData.instance.material_3 = PlayerPrefs.GetInt("material_3", 0);
			PlayerData.instance.material_4 = PlayerPrefs.GetInt("material_4", 0);
			PlayerData.instance.material_5 = PlayerPrefs.GetInt("material_5", 0);
			// The -2 default only applies to a missing key; both keys were just set to 0, so 0 is
			// read.
			PlayerData.instance.weapon_8 = PlayerPrefs.GetInt("weapon_8", -2);
			PlayerData.instance.weapon_9 = PlayerPrefs.GetInt("weapon_9", -2);
			
			WeaponDataControl.instance.GetWeaponData();
			
			// Marks this pack bought by replacing its character: with index 3, "0000" becomes
			// "0001".
			str_gift = str_gift.Remove(index, 1);
			str_gift = str_gift.Insert(index, "1");
			PlayerPrefs.SetString("gift", str_gift);
			GiftTips("购买成功!");
			
			break;
		}
	}
	
	private void UpdataButton_gift()
	{
		str_gift = PlayerPrefs.GetString("gift", "0000");
			for(int i=0;i<str_gift.Length;i++)
			{
				// Each character must be a digit or int.Parse throws; buttons are only hidden
				// here, never shown again.
				int bought = int.Parse(str_gift.Substring(i, 1));
				if(bought == 1)
				{	
					button_gift[i].SetActive(false);
				}
			}
	}
	
	public void PayFail()
	{
		GiftTips("购买失败!");
	}
	
	public void PaySuccess()
	{
		Debug.Log ("untiy Git PaySuccess index" + MMBillingAndroid.mmindex);
		switch(MMBillingAndroid.mmindex)
		{
		case 0:
			PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) + 1000);
			PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) + 30);
			MainControl.instance.ReadUserData();
			str_gift = str_gift.Remove(index, 1);
			str_gift = str_gift.Insert(index, "1");
			PlayerPrefs.SetString("gift", str_gift);
			GiftTips("购买成功!");
			break;
		case 1:
			PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) + 4000);
			PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) + 90);
			MainControl.instance.ReadUserData();
			str_gift = str_gift.Remove(index, 1);
			str_gift = str_gift.Insert(index, "1");
			PlayerPrefs.SetString("gift", str_gift);
			GiftTips("购买成功!");
			break;
		case 2:
			PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) + 10000);
			PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) + 180);
			MainControl.instance.ReadUserData();
			str_gift = str_gift.Remove(index, 1);
			str_gift = str_gift.Insert(index, "1");
			PlayerPrefs.SetString("gift", str_gift);
			GiftTips("购买成功!");
			break;
		case 1004:
			break;
		case 1005:
			break;
		case 1006:
			break;
		case 2001:
			break;
		case 2002:
			break;
		}
	}
	
	private void GiftTips(string str)
	{
		UpdataButton_gift();
		label_gift[0].text = str;
		// Invoke finds Hide by name, so renaming that method stops the panel from closing.
		Invoke("Hide", 1.5f);
		MainControl.instance.Gift();
	}
	
	private void Hide()
	{
		panel_gift.SetActive(false);
		label_gift[0].text = string.Empty;
	}
}
