/*
 * Runs an item shop and four equip slots, keeping item counts, slot contents, gold and level in
 * PlayerPrefs and copying them into PlayerData.instance. Start loads the saved data, marks
 * equipped items, rebuilds slot icons and shows the weapon sprite, then attaches the NGUI click
 * handlers. A buy click opens a confirm panel. The add and decrease buttons change the quantity
 * and total price, and confirming takes gold and adds the items. Clicking a slot clears it, and
 * the class then refreshes itself together with PopsControl2 and MainControl.
 */
using UnityEngine;
using System;

public class PopsControl : MonoBehaviour {
	/// <summary>
	/// Item order in button_buy must match content, price_label, Label_nomber and
	/// label_button_equip, because a button's array index picks its description, price and count
	/// key.
	/// </summary>
	public GameObject[] button_buy;//购买
	public UILabel[] label_button_equip;//装备
	public UILabel[] Label_nomber;//数量
	public GameObject[] sprite_lock;//锁
	/// <summary>
	/// Zero-based index of the item whose confirm panel is open. It is set in OnClickButton_buy and
	/// read by the confirm, add and decrease branches.
	/// </summary>
	private int pops_index;
	public UISprite weapon_equip;//武器装备图标
	/// <summary>
	/// Four entries, shown when the player's level reaches 5, 10, 15 and 20 in ReadData.
	/// </summary>
	public GameObject[] anchor_kuang;//四个背包的点击购买图标
	public GameObject[] listGrid;//背包拖拽
	public GameObject[] itemPrefab;//拖拽物件生成
	public GameObject panel_makesure;//购买确认
	public GameObject button_makesure;
	public GameObject button_cancel;
	public UILabel label_price;
	public GameObject button_decrease;
	public GameObject button_add;
	public UILabel label_count;
	public UILabel Label_content;
	public UILabel Label;
	public GameObject panel_price;

	//静态调用
	public static PopsControl instance=null;
	/// <summary>
	/// Scratch value shared by several methods. It holds the gold balance, an item count or a
	/// quantity, depending on the step, and no value is kept between calls.
	/// </summary>
	private int temp;
	/// <summary>
	/// Total price for the current quantity: the unit price from price_label when the panel opens,
	/// then unit price times quantity after each add or decrease.
	/// </summary>
	private int price=0;
	public GameObject panel_prompt;//购买提示
	public UILabel prompt_lanel;
	public GameObject[] container;//背包

	//道具描述
	private string[] content={"恢复满生命","10S内武器攻击不消耗子弹","10S内自动收集全屏所有金币,材料以及道具","10S内减慢怪物的速度50%","10S内增加人物速度","建造一个固定的炮台,炮台持续10S,炮台攻击力30,自动攻击","金光闪闪的子弹增加伤害,攻击力增加50%","5S内无敌","怪物路过会触发爆炸造成伤害","吸引怪物的攻击"};
	/// <summary>
	/// Each text is parsed back to a number in OnClickButton_buy by removing the 金币 suffix, so it
	/// must stay digits followed by that suffix. The add and decrease branches repeat these unit
	/// prices as literals, so the two must be changed together.
	/// </summary>
	private string[] price_label={"3000金币","3000金币","200金币","1000金币","1000金币","1000金币","3000金币","2000金币","1000金币","1000金币"};
	void Awake()
	{
		// Other scripts reach this component through the static instance, so only one PopsControl
		// should be live at a time.
		instance = this;
	}
	// Use this for initialization
	void  Start () {
		// ReadData has to run before InitPopKuang, because InitPopKuang uses the slot values it
		// loads into PlayerData.
		ReadData ();
		UpDateDragInfo ();
		InitPopKuang ();
		Sprite_weapon_equip ();
		foreach (GameObject go in button_buy)
		{
			UIEventListener.Get(go).onClick = OnClickButton_buy;
		}
		foreach(GameObject go in container)
		{
			UIEventListener.Get(go).onClick = OnClickContainer;
		}
		UIEventListener.Get(button_makesure).onClick = OnClickButton;
		UIEventListener.Get(button_cancel).onClick = OnClickButton;
		UIEventListener.Get(button_add).onClick = OnClickButton;
		UIEventListener.Get(button_decrease).onClick = OnClickButton;

	}
	/// <summary>
	/// 读取数据显示数量
	/// </summary>
	public void ReadData()
	{
		//读取玩家的数据
		PlayerData.instance.level = PlayerPrefs.GetInt ("level",0);
		PlayerData.instance.jewel = PlayerPrefs.GetInt ("jewel", 0);
		PlayerData.instance.gold = PlayerPrefs.GetInt ("gold", 0);
		PlayerData.instance.pops_1 = PlayerPrefs.GetInt ("pops_1", 0);
		PlayerData.instance.pops_2 = PlayerPrefs.GetInt ("pops_2", 0);
		PlayerData.instance.pops_3 = PlayerPrefs.GetInt ("pops_3", 0);
		PlayerData.instance.pops_4 = PlayerPrefs.GetInt ("pops_4", 0);
		PlayerData.instance.pops_5 = PlayerPrefs.GetInt ("pops_5", 0);
		PlayerData.instance.pops_6 = PlayerPrefs.GetInt ("pops_6", 0);
		PlayerData.instance.pops_7 = PlayerPrefs.GetInt ("pops_7", 0);
		PlayerData.instance.pops_8 = PlayerPrefs.GetInt ("pops_8", 0);
		PlayerData.instance.pops_9 = PlayerPrefs.GetInt ("pops_9", 0);
		PlayerData.instance.pops_10 = PlayerPrefs.GetInt ("pops_10", 0);
		PlayerData.instance.pops_kuang1 = PlayerPrefs.GetInt ("pops_kuang1", 0);
		PlayerData.instance.pops_kuang2 = PlayerPrefs.GetInt ("pops_kuang2", 0);
		PlayerData.instance.pops_kuang3 = PlayerPrefs.GetInt ("pops_kuang3", 0);
		PlayerData.instance.pops_kuang4 = PlayerPrefs.GetInt ("pops_kuang4", 0);
		PlayerData.instance.weapon_equip = PlayerPrefs.GetInt ("weapon_equip",1);

		// Label_nomber needs at least ten entries. Index 0 shows the pops_1 count and index 9 the
		// pops_10 count.
		Loom.QueueOnMainThread(()=>{
			Label_nomber[0].text=""+PlayerData.instance.pops_1;
			Label_nomber[1].text=""+PlayerData.instance.pops_2;
			Label_nomber[2].text=""+PlayerData.instance.pops_3;
			Label_nomber[3].text=""+PlayerData.instance.pops_4;
			Label_nomber[4].text=""+PlayerData.instance.pops_5;
			Label_nomber[5].text=""+PlayerData.instance.pops_6;
			Label_nomber[6].text=""+PlayerData.instance.pops_7;
			Label_nomber[7].text=""+PlayerData.instance.pops_8;
			Label_nomber[8].text=""+PlayerData.instance.pops_9;
			Label_nomber[9].text=""+PlayerData.instance.pops_10;
		});

		// These checks only unlock slots and never lock them again. A save at level 12, for
		// example, opens slots 0 and 1 and leaves slots 2 and 3 as they were.
		if(PlayerData.instance.level >= 5)
		{
			sprite_lock[0].SetActive(false);
			anchor_kuang[0].SetActive(true);
		}
		if(PlayerData.instance.level >= 10)
		{
			sprite_lock[1].SetActive(false);
			anchor_kuang[1].SetActive(true);
		}
		if(PlayerData.instance.level >= 15)
		{
			sprite_lock[2].SetActive(false);
			anchor_kuang[2].SetActive(true);
		}
		if(PlayerData.instance.level >= 20)
		{
			sprite_lock[3].SetActive(false);
			anchor_kuang[3].SetActive(true);
		}
	}
	public void Sprite_weapon_equip()
	{
		// Reads the saved value again instead of trusting PlayerData, so the icon follows
		// PlayerPrefs even if this is called on its own.
		PlayerData.instance.weapon_equip = PlayerPrefs.GetInt ("weapon_equip",1);
		// Only values 1 to 10 pick a sprite. Any other value leaves the sprite name unchanged.
		switch(PlayerData.instance.weapon_equip)
		{
			case 1:
				weapon_equip.spriteName="1步枪装置";
				break;
			case 2:
				weapon_equip.spriteName="2转轮枪装置";
				break;
			case 3:
				weapon_equip.spriteName="3连弩装置";
				break;
			case 4:
				weapon_equip.spriteName="4冲锋枪装置";
				break;
			case 5:
				weapon_equip.spriteName="5散弹装置";
				break;
			case 6:
				weapon_equip.spriteName="6喷火装置";
				break;
			case 7:
				weapon_equip.spriteName="7榴弹装置";
				break;
			case 8:
				weapon_equip.spriteName="8重机枪装置";
				break;
			case 9:
				weapon_equip.spriteName="9光线枪装置";
				break;
			case 10:
				weapon_equip.spriteName="10激光装置";
				break;

		}
	}
	/// <summary>
	/// 加载道具框
	/// </summary>
	private void InitPopKuang()
	{
		// A slot value is a one-based item number and 0 means empty. The value 3, for example,
		// creates itemPrefab[2] under listGrid[0].
		if(PlayerData.instance.pops_kuang1>0)
		{
			GameObject go = NGUITools.AddChild(listGrid[0].gameObject, itemPrefab[PlayerData.instance.pops_kuang1-1]);
			temp = PlayerData.instance.pops_kuang1;
			// An equipped item whose saved count is 0 is still shown, but greyed out. Only the
			// first UIWidget found among the new object's children is tinted.
			if(PlayerPrefs.GetInt("pops_"+PlayerData.instance.pops_kuang1,0) == 0)
			{
				go.GetComponentInChildren<UIWidget>().color = Color.gray;
			}
		}

		if(PlayerData.instance.pops_kuang2>0)
		{
			GameObject go = NGUITools.AddChild(listGrid[1].gameObject, itemPrefab[PlayerData.instance.pops_kuang2-1]);
			temp = PlayerData.instance.pops_kuang2;

			if(PlayerPrefs.GetInt("pops_"+PlayerData.instance.pops_kuang2,0) == 0)
			{
				go.GetComponentInChildren<UIWidget>().color = Color.gray;
			}

		}

		if(PlayerData.instance.pops_kuang3>0)
		{
			GameObject go = NGUITools.AddChild(listGrid[2].gameObject, itemPrefab[PlayerData.instance.pops_kuang3-1]);
			temp = PlayerData.instance.pops_kuang3;
			if(PlayerPrefs.GetInt("pops_"+PlayerData.instance.pops_kuang3,0) == 0)
			{
				go.GetComponentInChildren<UIWidget>().color = Color.gray;
			}

		}

		if(PlayerData.instance.pops_kuang4>0)
		{
			GameObject go = NGUITools.AddChild(listGrid[3].gameObject, itemPrefab[PlayerData.instance.pops_kuang4-1]);
			temp = PlayerData.instance.pops_kuang4;
			if(PlayerPrefs.GetInt("pops_"+PlayerData.instance.pops_kuang4,0) == 0)
			{
				go.GetComponentInChildren<UIWidget>().color = Color.gray;
			}

		}
	}
	//点击跳出购买
	private void OnClickButton_buy(GameObject go)
	{
		// The panel opens before the matching button is found. If the clicked object is not in
		// button_buy, the panel shows whatever text it last held.
		panel_makesure.SetActive (true);

		for(int i=0;i<button_buy.Length;i++)
		{
			if(go==button_buy[i])
			{
				pops_index = i;
				label_count.text="1";
				Label_content.text=content[i];
				label_price.text=price_label[i];
				// The price is taken from the display string: "200金币" loses its suffix and parses
				// to 200. The quantity is set back to 1 at the same time, so price and count
				// agree.
				price = int.Parse(price_label[i].Replace("金币", string.Empty));
			}
		}
	}
	/// <summary>
	/// 点击背包 装备替换
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnClickContainer(GameObject go)
	{
		for(int i=0;i<container.Length;i++)
		{
			if(go==container[i])
			{
				// Container index i maps to the saved key pops_kuang(i+1). Writing 0 marks the
				// slot as empty.
				switch(i)
				{
					case 0:
						PlayerPrefs.SetInt("pops_kuang1",0);
						break;
					case 1:
						PlayerPrefs.SetInt("pops_kuang2",0);
						break;
					case 2:
						PlayerPrefs.SetInt("pops_kuang3",0);
						break;
					case 3:
						PlayerPrefs.SetInt("pops_kuang4",0);
						break;
				}
				// An empty slot holds no child with DragControl, and then there is nothing to destroy.
				DragControl equippedItem = listGrid[i].GetComponentInChildren<DragControl>();
				if(equippedItem != null)
					Destroy(equippedItem.gameObject);
				// After the slot key is cleared, ReadData, PopsControl2.Recover_item and
				// UpDateDragInfo bring the counts, the other panel and the 已装备 labels back in line
				// with PlayerPrefs.
				ReadData();
				PopsControl2.instance.Recover_item();

				UpDateDragInfo();
			}
		}
		// Plays once per click, whether or not the clicked object matched a container.
		MediaPlayer.instance.PlaySound("Complete");
	}
	/// <summary>
	/// 按轮子把道具强制取下来
	/// </summary>
	/// <param name="kuang">Kuang.</param>
	public void DelItem(int kuang)
	{
		// Same slot-to-key mapping as in OnClickContainer. This method does not reload data or
		// refresh the equip labels afterwards.
		switch(kuang)
		{
			case 0:
				PlayerPrefs.SetInt("pops_kuang1",0);
				break;
			case 1:
				PlayerPrefs.SetInt("pops_kuang2",0);
				break;
			case 2:
				PlayerPrefs.SetInt("pops_kuang3",0);
				break;
			case 3:
				PlayerPrefs.SetInt("pops_kuang4",0);
				break;
		}
		// The result of GetComponentInChildren is used without a null check, so the slot must hold
		// a DragControl object when this is called.
		Destroy(listGrid[kuang].GetComponentInChildren<DragControl>().gameObject);
		MediaPlayer.instance.PlaySound("Complete");
	}
	/// <summary>
	/// 往道具栏里添加物体
	/// </summary>
	/// <param name="kuang">Kuang.</param>
	/// <param name="index">Index.</param>
	public void AddItem(int kuang,int index)
	{
		NGUITools.AddChild(listGrid[kuang].gameObject, itemPrefab[index]);
		MediaPlayer.instance.PlaySound("Complete");
	}
	//点击绿色确定按钮
	private void OnClickButton(GameObject go)
	{
		if(go == button_makesure)
		{
			// All ten cases run the same steps and differ only in the count key,
			// pops_(pops_index+1).
			switch(pops_index)
			{
				case 0:
					temp = PlayerPrefs.GetInt("gold",0);
					// A purchase needs gold of at least the total price and more than 1. With 2500
					// gold and a 2000 price, for example, gold becomes 500 and the item count
					// rises by the quantity shown in label_count.
					if(temp >= price && temp > 1)
					{
						temp-=price;
						PlayerPrefs.SetInt("gold",temp);
						temp = PlayerPrefs.GetInt("pops_1",0);
						temp+=int.Parse(label_count.text);
						PlayerPrefs.SetInt("pops_1",temp);
						PopsControl2.instance.IsNone();
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "购买成功";
						// Hide is called by name through Invoke, so renaming that method breaks
						// the three-second dismissal of the prompt.
						Invoke("Hide", 3);
						});

						// ReadData reloads the new count into PlayerData and the labels.
						// MainControl.ReadUserData then refreshes that class from the updated
						// save.
						ReadData();
						PopsControl2.instance.IsNone ();
						MainControl.instance.ReadUserData();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else
					{
						// When gold is short, nothing is saved. Only the prompt is shown, and the
						// confirm panel stays open.
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "金币不够";
						Invoke("Hide", 3);
						});

					}
					break;
				case 1:
					temp = PlayerPrefs.GetInt("gold",0);
					if(temp >= price && temp > 1)
					{
						temp-=price;
						PlayerPrefs.SetInt("gold",temp);
						temp = PlayerPrefs.GetInt("pops_2",0);
						temp+=int.Parse(label_count.text);
						PlayerPrefs.SetInt("pops_2",temp);
						PopsControl2.instance.IsNone();
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "购买成功";
						Invoke("Hide", 3);
						});

						ReadData();
						PopsControl2.instance.IsNone ();
						MainControl.instance.ReadUserData();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else
					{
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "金币不够";
						Invoke("Hide", 3);
						});

					}
					break;
			case 2:
					temp = PlayerPrefs.GetInt("gold",0);
					if(temp >= price && temp > 1)
					{
						temp-=price;
						PlayerPrefs.SetInt("gold",temp);
						temp = PlayerPrefs.GetInt("pops_3",0);
						temp+=int.Parse(label_count.text);
						PlayerPrefs.SetInt("pops_3",temp);
						PopsControl2.instance.IsNone();
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "购买成功";
						Invoke("Hide", 3);
						});

						ReadData();
						PopsControl2.instance.IsNone ();
						MainControl.instance.ReadUserData();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else
					{
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "金币不够";
						Invoke("Hide", 3);
						});

					}
					break;
			case 3:
					temp = PlayerPrefs.GetInt("gold",0);
					if(temp >= price && temp > 1)
					{
						temp-=price;
						PlayerPrefs.SetInt("gold",temp);
						temp = PlayerPrefs.GetInt("pops_4",0);
						temp+=int.Parse(label_count.text);
						PlayerPrefs.SetInt("pops_4",temp);
						PopsControl2.instance.IsNone();
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "购买成功";
						Invoke("Hide", 3);
						});
						ReadData();
						PopsControl2.instance.IsNone ();
						MainControl.instance.ReadUserData();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else
					{
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "金币不够";
						Invoke("Hide", 3);
						});

					}
					break;
			case 4:
					temp = PlayerPrefs.GetInt("gold",0);
					if(temp >= price && temp > 1)
					{
						temp-=price;
						PlayerPrefs.SetInt("gold",temp);
						temp = PlayerPrefs.GetInt("pops_5",0);
						temp+=int.Parse(label_count.text);
						PlayerPrefs.SetInt("pops_5",temp);
						PopsControl2.instance.IsNone();
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "购买成功";
						Invoke("Hide", 3);
						});

						ReadData();
						PopsControl2.instance.IsNone ();
						MainControl.instance.ReadUserData();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else
					{
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "金币不够";
						Invoke("Hide", 3);
						});

					}
					break;
				case 5:
					temp = PlayerPrefs.GetInt("gold",0);
					if(temp >= price && temp > 1)
					{
						temp-=price;
						PlayerPrefs.SetInt("gold",temp);
						temp = PlayerPrefs.GetInt("pops_6",0);
						temp+=int.Parse(label_count.text);
						PlayerPrefs.SetInt("pops_6",temp);
						PopsControl2.instance.IsNone();
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "购买成功";
						Invoke("Hide", 3);
						});

						ReadData();
						PopsControl2.instance.IsNone ();
						MainControl.instance.ReadUserData();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else
					{
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "金币不够";
						Invoke("Hide", 3);
						});

					}
					break;
			case 6:
					temp = PlayerPrefs.GetInt("gold",0);
					if(temp >= price && temp > 1)
					{
						temp-=price;
						PlayerPrefs.SetInt("gold",temp);
						temp = PlayerPrefs.GetInt("pops_7",0);
						temp+=int.Parse(label_count.text);
						PlayerPrefs.SetInt("pops_7",temp);
						PopsControl2.instance.IsNone();
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "购买成功";
						Invoke("Hide", 3);
						});

						ReadData();
						PopsControl2.instance.IsNone ();
						MainControl.instance.ReadUserData();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else
					{
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "金币不够";
						Invoke("Hide", 3);
						});

					}
					break;
			case 7:
					temp = PlayerPrefs.GetInt("gold",0);
					if(temp >= price && temp > 1)
					{
						temp-=price;
						PlayerPrefs.SetInt("gold",temp);
						temp = PlayerPrefs.GetInt("pops_8",0);
						temp+=int.Parse(label_count.text);
						PlayerPrefs.SetInt("pops_8",temp);
						PopsControl2.instance.IsNone();
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "购买成功";
						Invoke("Hide", 3);
						});

						ReadData();
						PopsControl2.instance.IsNone ();
						MainControl.instance.ReadUserData();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else
					{
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "金币不够";
						Invoke("Hide", 3);
						});

					}
					break;
			case 8:
					temp = PlayerPrefs.GetInt("gold",0);
					if(temp >= price && temp > 1)
					{
						temp-=price;
						PlayerPrefs.SetInt("gold",temp);
						temp = PlayerPrefs.GetInt("pops_9",0);
						temp+=int.Parse(label_count.text);
						PlayerPrefs.SetInt("pops_9",temp);
						PopsControl2.instance.IsNone();
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "购买成功";
						Invoke("Hide", 3);
						});

						ReadData();
						PopsControl2.instance.IsNone ();
						MainControl.instance.ReadUserData();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else
					{
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "金币不够";
						Invoke("Hide", 3);
						});

					}
					break;
			case 9:
					temp = PlayerPrefs.GetInt("gold",0);
					if(temp >= price && temp > 1)
					{
						temp-=price;
						PlayerPrefs.SetInt("gold",temp);
						temp = PlayerPrefs.GetInt("pops_10",0);
						temp+=int.Parse(label_count.text);
						PlayerPrefs.SetInt("pops_10",temp);
						PopsControl2.instance.IsNone();
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "购买成功";
						Invoke("Hide", 3);
						});

						ReadData();
						PopsControl2.instance.IsNone ();
						MainControl.instance.ReadUserData();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else
					{
						Loom.QueueOnMainThread(()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text = "金币不够";
						Invoke("Hide", 3);
						});

					}
					break;
			}

		}
		else if(go == button_cancel)
		{
			// Puts the panel back in its confirm state and clears its texts. The quantity label
			// keeps its value until the next buy click sets it to 1.
			button_makesure.SetActive (true);
			panel_price.SetActive (true);
			panel_makesure.SetActive(false);
			Label.text = "确认购买 ?";
			Label_content.text = string.Empty;
			label_price.text = string.Empty;
		}
		else if(go == button_add)
		{
			// label_count is written only by this class as a whole number, so int.Parse receives
			// digits.
			temp = int.Parse (label_count.text);
			temp++;
			label_count.text = temp.ToString();
			//价格显示
			switch(pops_index)
			{
			case 0:
				// The unit prices in this switch must match price_label. For pops_index 2, for
				// example, raising the quantity to 3 gives 200 × 3 = 600 and the label "600金币".
				price = 3000 * temp;
				label_price.text = price+"金币";
				break;
			case 1:
				price = 3000 * temp;
				label_price.text = price+"金币";
				break;
			case 2:
				price = 200 * temp;
				label_price.text = price+"金币";
				break;
			case 3:
				price = 1000 * temp;
				label_price.text = price+"金币";
				break;
			case 4:
				price = 1000 * temp;
				label_price.text = price+"金币";
				break;
			case 5:
				price = 1000 * temp;
				label_price.text = price+"金币";
				break;
			case 6:
				price = 3000 * temp;
				label_price.text = price+"金币";
				break;
			case 7:
				price = 2000 * temp;
				label_price.text = price+"金币";
				break;
			case 8:
				price = 1000 * temp;
				label_price.text = price+"金币";
				break;
			case 9:
				price = 1000 * temp;
				label_price.text = price+"金币";
				break;
			}
		}
		else if(go == button_decrease)
		{
			temp = int.Parse(label_count.text);
			// The quantity never drops below 1. At 1 the price is recalculated for one item and
			// nothing else changes.
			if(temp > 1)
				temp--;
			label_count.text = temp.ToString();
			//价格显示
			switch(pops_index)
			{
			case 0:
				price = 3000 * temp;
				label_price.text = price+"金币";
				break;
			case 1:
				price = 3000 * temp;
				label_price.text = price+"金币";
				break;
			case 2:
				price = 200 * temp;
				label_price.text = price+"金币";
				break;
			case 3:
				price = 1000 * temp;
				label_price.text = price+"金币";
				break;
			case 4:
				price = 1000 * temp;
				label_price.text = price+"金币";
				break;
			case 5:
				price = 1000 * temp;
				label_price.text = price+"金币";
				break;
			case 6:
				price = 3000 * temp;
				label_price.text = price+"金币";
				break;
			case 7:
				price = 2000 * temp;
				label_price.text = price+"金币";
				break;
			case 8:
				price = 1000 * temp;
				label_price.text = price+"金币";
				break;
			case 9:
				price = 1000 * temp;
				label_price.text = price+"金币";
				break;
			}
		}
	}
	private void Hide()
	{
		// Called only through Invoke three seconds after a purchase prompt. It hides the prompt
		// and clears its text.
		panel_prompt.SetActive (false);
		prompt_lanel.text = string.Empty;
	}
	/// <summary>
	/// 更新背包状态
	/// </summary>
	public void UpDateDragInfo()
	{
			// Reloads only the four slot keys from PlayerPrefs, which is enough to update the
			// equip labels.
			PlayerData.instance.pops_kuang1 = PlayerPrefs.GetInt ("pops_kuang1", 0);
			PlayerData.instance.pops_kuang2 = PlayerPrefs.GetInt ("pops_kuang2", 0);
			PlayerData.instance.pops_kuang3 = PlayerPrefs.GetInt ("pops_kuang3", 0);
			PlayerData.instance.pops_kuang4 = PlayerPrefs.GetInt ("pops_kuang4", 0);
		Loom.QueueOnMainThread(()=>{
		// Each pass resets one label to 装备 and then marks every equipped item again. After all ten
		// passes, exactly the equipped items read 已装备. label_button_equip needs at least ten
		// entries.
		for(int i=0;i<10;i++)
			{
				label_button_equip[i].text = "装备";
				if(PlayerData.instance.pops_kuang1>0)
				{
					label_button_equip[PlayerData.instance.pops_kuang1-1].text="已装备";
				}
			
				if(PlayerData.instance.pops_kuang2>0)
				{
					label_button_equip[PlayerData.instance.pops_kuang2-1].text="已装备";
				}
				if(PlayerData.instance.pops_kuang3>0)
				{
					label_button_equip[PlayerData.instance.pops_kuang3-1].text="已装备";
				}
				if(PlayerData.instance.pops_kuang4>0)
				{
					label_button_equip[PlayerData.instance.pops_kuang4-1].text="已装备";
				}
			}
		});
	}
	void OnDestroy()
	{
		// Clears the static reference so that code using PopsControl.instance sees null once this
		// component has been destroyed.
		instance = null;
	}
}
