/*
 * Runs a weapon screen. Clicks on weapon cells and weapon buttons set the shared index, and each
 * click picks one path from the weapon's stored state: unlock, buy, continue an upgrade, or equip.
 * Levels come from PlayerData (weapon 1 from PlayerPrefs), and "Upgrading_N" flags in PlayerPrefs
 * mark a running upgrade. The bottom-left upgrade button and the second confirm button act on
 * whatever index the last click stored, so a weapon must be clicked first. Other scripts reach
 * this script through the static instance to open the confirm panels or report success or lack of
 * funds, and Hide resets every panel.
 */
using UnityEngine;

public class WeaponControl : MonoBehaviour {
	
	/// <summary>
	/// A cell's position in this array is its weapon index, so the scene order decides which weapon
	/// a cell stands for; clicks are matched by reference against these entries.
	/// </summary>
	public GameObject[] item_buttons;//注意场景中的顺序

	/// <summary>
	/// Array position is the weapon index and also indexes kuang_spritename, which holds 10 names,
	/// so no more than 10 entries can be used.
	/// </summary>
	public GameObject[] buttons;//注意场景中的顺序

	/// <summary>
	/// Only OnClickitem_buttons turns this on, when the weapon is owned, below its level cap and
	/// not upgrading; Hide, NoEnough and Succeed all turn it off.
	/// </summary>
	public GameObject button_leftbottom;//强化按钮
	
	public UILabel label_button_leftbottom;//按钮 名称label

	//下面是确认面板（显示消耗量等）的部件
	public GameObject panel_makesure;
	public GameObject button_no;//按钮：取消
	public GameObject button_unclok;//按钮：解锁
	public GameObject button_buy;//按钮：购买
	public GameObject button_upgrade;//按钮：强化
	/// <summary>
	/// ShowPanel_Makesure fills these from a string array in the same order, and Hide empties them.
	/// </summary>
	public UILabel[] label_makesure;//第0个是武器名称，后面的是消耗量

	public UISprite sprite_weapon;

	/// <summary>
	/// This state is shared across handlers: OnClickButton_leftbottom and OnClickButton_yes2 have
	/// no sender index of their own and use the value stored by the last cell or button click.
	/// </summary>
	private int index;//被点击的武器的相应i=0，1，2，3，4，5，6，7，8，即点击的武器格子 的i，对应的武器。

	/// <summary>
	/// Indexed directly by index, so an index of 10 or more would throw when the frame sprite is
	/// set.
	/// </summary>
	private string[] kuang_spritename = new string[10]{
		"1步枪装置","2转轮枪装置","3连弩装置","4冲锋枪装置","5散弹装置","6喷火装置","7榴弹装置",
		"8重机枪装置","9光线枪装置","10激光装置"};

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other scripts see null once this object is gone.
	/// </summary>
	public static WeaponControl instance;

	//直接输出文字的窗口，指示金钱不足之类
	public GameObject panel_prompt;

	public UILabel prompt_lanel;

	public GameObject panel_2;
	public GameObject button_yes2;
	
	void Awake(){
		// Setting this in Awake rather than Start lets other scripts' Start methods already reach
		// the instance.
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
	
		//各个武器格子 监听
		foreach (GameObject item_button in item_buttons) {
			// Every cell shares one handler, which finds the clicked weapon by searching the
			// array.
			UIEventListener.Get(item_button).onClick = this.OnClickitem_buttons;
		}

		//各个武器按钮 监听
		foreach (GameObject button in buttons) {
			UIEventListener.Get(button).onClick = this.OnClickbuttons;
		}

		//取消按钮 监听
		UIEventListener.Get(button_no).onClick = this.OnClickButton_no;

		//底部左button 监听
		UIEventListener.Get (button_leftbottom).onClick = this.OnClickButton_leftbottom;
		// Second-level confirm button; its handler spends on the upgrade for the stored index.
		UIEventListener.Get (button_yes2).onClick = this.OnClickButton_yes2;
	}

	/// <summary>
	/// Called from Succeed("Upgrade") to put the idle caption back.
	/// </summary>
	private void RenewLabel_button_leftbottom(){

		label_button_leftbottom.text = "强化";
		
	}

	/// <summary>
	/// Called from Succeed("Upgrading") to show that an upgrade is running.
	/// </summary>
	private void ChanegeLabel_button_leftbottom(){
		
		label_button_leftbottom.text = "强化中";
		
	}

	//武器5+例子 监听
	private void OnClickitem_buttons(GameObject go){

		// Hidden first so that any branch that does not turn it back on leaves it hidden; for
		// example, a weapon that is upgrading gets the "running" caption but no visible button.
		button_leftbottom.SetActive (false);

		for (int i=0; i<item_buttons.Length; i++) {
			
			if(go == item_buttons[i]){
				
				index = i; //保持住被点击的武器相应的i
				
				//显示相应格子的数据
				switch(index){//index对应武器号-1
				// Weapon 1 reads its level from PlayerPrefs "weapon_1" and has no lower-bound
				// check, unlike the other weapons, which read PlayerData.
				case 0: //武器1

						//正在强化状态，显示文字
						if(PlayerPrefs.GetInt("Upgrading_1",0)==1){
							
							label_button_leftbottom.text = "强化中";
							
						}
						else{
							label_button_leftbottom.text = "强化";

							// Example: level 14 shows the button, while level 15 leaves it hidden.
							if(PlayerPrefs.GetInt("weapon_1")<15)//未达到最大等级时，才显示强化按钮
									button_leftbottom.SetActive(true);

						}
					
					break;

				case 1:

					// Negative values (-1 or -2, not bought or locked) and levels of 15 or more
					// skip the whole block, so the button stays hidden.
					if(PlayerData.instance.weapon_2>=0 && PlayerData.instance.weapon_2<15){//未达到最大等级时，才显示强化按钮
						
						if(PlayerPrefs.GetInt("Upgrading_2",0)==1){
							
							label_button_leftbottom.text = "强化中";
							
						}
						else{
							label_button_leftbottom.text = "强化";
							button_leftbottom.SetActive(true);
						}
					}

					break;
					
				case 2:

					// Weapons 3 to 7 share a cap of 19: level 18 shows the button and level 19
					// does not.
					if(PlayerData.instance.weapon_3 >=0 && PlayerData.instance.weapon_3<19){//未达到最大等级时，才显示强化按钮
						
						if(PlayerPrefs.GetInt("Upgrading_3",0)==1){
							
							label_button_leftbottom.text = "强化中";
							
						}
						else{
							label_button_leftbottom.text = "强化";
							button_leftbottom.SetActive(true);
						}
					}
					
					break;
					
				case 3:

					if(PlayerData.instance.weapon_4 >=0 && PlayerData.instance.weapon_4<19){//未达到最大等级时，才显示强化按钮
						
						if(PlayerPrefs.GetInt("Upgrading_4",0)==1){
							
							label_button_leftbottom.text = "强化中";
							
						}
						else{
							label_button_leftbottom.text = "强化";
							button_leftbottom.SetActive(true);
						}
					}
					
					break;
					
				case 4:

					if(PlayerData.instance.weapon_5>=0 && PlayerData.instance.weapon_5<19){//未达到最大等级时，才显示强化按钮
						
						if(PlayerPrefs.GetInt("Upgrading_5",0)==1){
							
							label_button_leftbottom.text = "强化中";
							
						}
						else{
							label_button_leftbottom.text = "强化";
							button_leftbottom.SetActive(true);
						}
					}
					
					break;
					
				case 5:

					if(PlayerData.instance.weapon_6>=0 && PlayerData.instance.weapon_6<19){//未达到最大等级时，才显示强化按钮
						
						if(PlayerPrefs.GetInt("Upgrading_6",0)==1){
							
							label_button_leftbottom.text = "强化中";
							
						}
						else{
							label_button_leftbottom.text = "强化";
							button_leftbottom.SetActive(true);
						}
					}
					
					break;
					
				case 6:

					if(PlayerData.instance.weapon_7>=0 && PlayerData.instance.weapon_7<19){//未达到最大等级时，才显示强化按钮
						
						if(PlayerPrefs.GetInt("Upgrading_7",0)==1){
							
							label_button_leftbottom.text = "强化中";
							
						}
						else{
							label_button_leftbottom.text = "强化";
							button_leftbottom.SetActive(true);
						}
					}
					
					break;
					
				case 7:

					// Weapons 8 and 9 allow levels up to 23 before the button is hidden.
					if(PlayerData.instance.weapon_8>=0 && PlayerData.instance.weapon_8<24){//未达到最大等级时，才显示强化按钮
						
						if(PlayerPrefs.GetInt("Upgrading_8",0)==1){
							
							label_button_leftbottom.text = "强化中";
							
						}
						else{
							label_button_leftbottom.text = "强化";
							button_leftbottom.SetActive(true);
						}
					}
					
					break;

				case 8:

					if(PlayerData.instance.weapon_9>=0 && PlayerData.instance.weapon_9<24){//未达到最大等级时，才显示强化按钮
						
						if(PlayerPrefs.GetInt("Upgrading_9",0)==1){
							
							label_button_leftbottom.text = "强化中";
							
						}
						else{
							label_button_leftbottom.text = "强化";
							button_leftbottom.SetActive(true);
						}
					}
					
					break;
					
				}//end switch

				//反复调用，但UpdataLabel(int)不会重复装配
				WeaponDataControl.instance.UpdataLabel(index);

			}//end if

		}//end for
				
	}//end void

	//武器10大格 监听
	private void OnClickbuttons(GameObject go){
		
		// The matched position becomes the weapon index; a click from an object not in the array
		// changes nothing.
		for (int i=0; i<buttons.Length; i++) {
			
			if(go == buttons[i]){
				
				index = i; //保持住被点击的武器相应的i
				
				// Set before the switch, so the frame changes even when the click leads to
				// unlocking or buying.
				sprite_weapon.spriteName = kuang_spritename[index];//更新 大框图片名称
				
				//点击某个武器时，产生的不同效果
				switch(index){//index对应武器号-1
				// Weapon 1 has no locked or unbought state, so a click either continues a running
				// upgrade or equips it.
				case 0: //武器1

					//点击时正在强化的状态
					if(PlayerPrefs.GetInt("Upgrading_1",0)==1){
						//直接强化
						WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_1);

					}
					else{


						//没有强化的状态，该装配
						PlayerPrefs.SetInt("weapon_equip",index+1);//用信息用

						// Runs after "weapon_equip" has been written with the 1-based weapon
						// number (index 0 writes 1), followed by the character refresh.
						WeaponDataControl.instance.GetWeaponData();//反复执行脚本，但微动态装配函数在被点击时才激活
						CharactersContorl.instance.GetData();

						// The equip sprite refresh runs only when a PopsControl instance exists;
						// otherwise it is skipped.
						if(PopsControl.instance!=null)//从局中进武器时的菜单就不刷新 call
						NewPopsControl.instance.Sprite_weapon_equip();
					}



					break;
					
				case 1:
					
					// Weapon state encoding: -2 means locked, -1 means not bought, and 0 or more
					// is the level. These are checked in that order, so locked wins over unbought.
					if(PlayerData.instance.weapon_2==-2){//数据为-2，该武器未解锁
						
						WeaponUnclok.instance.Unclok (index);
						
					}
					else{
						
						if(PlayerData.instance.weapon_2==-1){//数据为-1，该武器未购买
							
							WeaponBuy.instance.Buy (index);
							
						}
						else{//否则装配
							
							// An owned weapon with a running upgrade sends the click to
							// SpendUpgrade with its current level instead of equipping it.
							if(PlayerPrefs.GetInt("Upgrading_2",0)==1){
								
								WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_2);
								
							}
							else{
								
								PlayerPrefs.SetInt("weapon_equip",index+1);//用信息用
								//装配武器
								WeaponDataControl.instance.GetWeaponData();//反复执行脚本，但装配武器会只被执行一次

								CharactersContorl.instance.GetData();

								if(PopsControl.instance!=null)//从局中进武器时的菜单就不刷新 call
								NewPopsControl.instance.Sprite_weapon_equip();
							}

						}
						
					}
					
					break;
					
				case 2:
					
					// Weapon 3 skips the unlock and buy paths; a negative value does nothing here,
					// and only the labels below are refreshed.
					if(PlayerData.instance.weapon_3 >=0){//在公测阶段，这个武器不需要通过解锁-购买 来装配，只需1次
						
						if(PlayerPrefs.GetInt("Upgrading_3",0)==1){
							
							WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_3);
							
						}
						else{
							PlayerPrefs.SetInt("weapon_equip",index+1);//用信息用
							//装配武器
							WeaponDataControl.instance.GetWeaponData();//反复执行脚本，但微动态装配函数在被点击时才激活

							CharactersContorl.instance.GetData();

							if(PopsControl.instance!=null)//从局中进武器时的菜单就不刷新 call
							NewPopsControl.instance.Sprite_weapon_equip();
						}



					}
					
					break;
					
				case 3:
					
					if(PlayerData.instance.weapon_4==-2){//数据为-2，该武器未解锁
						
						WeaponUnclok.instance.Unclok (index);
						
					}
					else{
						
						if(PlayerData.instance.weapon_4==-1){//数据为-1，该武器未购买
							
							WeaponBuy.instance.Buy (index);
							
						}
						else{//否则装配
							
							if(PlayerPrefs.GetInt("Upgrading_4",0)==1){
								
								WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_4);
								
							}
							else{
								
								PlayerPrefs.SetInt("weapon_equip",index+1);//用信息用
								//装配武器
								WeaponDataControl.instance.GetWeaponData();//反复执行脚本，但微动态装配函数在被点击时才激活

								CharactersContorl.instance.GetData();

								if(PopsControl.instance!=null)//从局中进武器时的菜单就不刷新 call
								NewPopsControl.instance.Sprite_weapon_equip();
							}



							
						}
						
					}
					
					break;
					
				case 4:
					
					if(PlayerData.instance.weapon_5==-2){//数据为-2，该武器未解锁
						
						WeaponUnclok.instance.Unclok (index);
						
					}
					else{
						
						if(PlayerData.instance.weapon_5==-1){//数据为-1，该武器未购买
							
							WeaponBuy.instance.Buy (index);
							
						}
						else{//否则装配
							
							if(PlayerPrefs.GetInt("Upgrading_5",0)==1){
								
								WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_5);
								
							}
							else{
								
								PlayerPrefs.SetInt("weapon_equip",index+1);//用信息用
								//装配武器
								WeaponDataControl.instance.GetWeaponData();//反复执行脚本，但微动态装配函数在被点击时才激活

								CharactersContorl.instance.GetData();

								if(PopsControl.instance!=null)//从局中进武器时的菜单就不刷新 call
									NewPopsControl.instance.Sprite_weapon_equip();
							}



							
						}
						
					}
					
					break;
					
				case 5:
					
					if(PlayerData.instance.weapon_6==-2){//数据为-2，该武器未解锁
						
						WeaponUnclok.instance.Unclok (index);
						
					}
					else{

						if(PlayerData.instance.weapon_6==-1){//数据为-1，该武器未购买
							
							WeaponBuy.instance.Buy (index);
							
						}
						else{//否则装配

							if(PlayerPrefs.GetInt("Upgrading_6",0)==1){
								
								WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_6);
								
							}
							else{
								
								PlayerPrefs.SetInt("weapon_equip",index+1);//用信息用
								//装配武器
								WeaponDataControl.instance.GetWeaponData();//反复执行脚本，但微动态装配函数在被点击时才激活

								CharactersContorl.instance.GetData();

								if(PopsControl.instance!=null)//从局中进武器时的菜单就不刷新 call
									NewPopsControl.instance.Sprite_weapon_equip();
							}



							
						}
						
					}
					
					break;
					
				case 6:
					
					if(PlayerData.instance.weapon_7==-2){//数据为-2，该武器未解锁
						
						WeaponUnclok.instance.Unclok (index);
						
					}
					else{
						
						if(PlayerData.instance.weapon_7==-1){//数据为-1，该武器未购买
							
							WeaponBuy.instance.Buy (index);
							
						}
						else{//否则装配
							
							if(PlayerPrefs.GetInt("Upgrading_7",0)==1){
								
								WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_7);
								
							}
							else{
								
								PlayerPrefs.SetInt("weapon_equip",index+1);//用信息用
								//装配武器
								WeaponDataControl.instance.GetWeaponData();//反复执行脚本，但微动态装配函数在被点击时才激活

								CharactersContorl.instance.GetData();

								if(PopsControl.instance!=null)//从局中进武器时的菜单就不刷新 call
									NewPopsControl.instance.Sprite_weapon_equip();
							}



							
						}
						
					}
					
					break;
					
				case 7:
					
					if(PlayerData.instance.weapon_8==-2){//数据为-2，该武器未解锁
						
						WeaponUnclok.instance.Unclok (index);
						
					}
					else{
						
						if(PlayerData.instance.weapon_8==-1){//数据为-1，该武器未购买
							
							WeaponBuy.instance.Buy (index);
							
						}
						else{//否则装配
							
							if(PlayerPrefs.GetInt("Upgrading_8",0)==1){
								
								WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_8);
								
							}
							else{
								
								PlayerPrefs.SetInt("weapon_equip",index+1);//用信息用
								//装配武器
								WeaponDataControl.instance.GetWeaponData();//反复执行脚本，但微动态装配函数在被点击时才激活

								CharactersContorl.instance.GetData();
								
								if(PopsControl.instance!=null)//从局中进武器时的菜单就不刷新 call
								NewPopsControl.instance.Sprite_weapon_equip();
							}



							
						}
						
					}
					
					break;
					
				case 8:
					
					if(PlayerData.instance.weapon_9==-2){//数据为-2，该武器未解锁
						
						WeaponUnclok.instance.Unclok (index);
						
					}
					else{
						
						if(PlayerData.instance.weapon_9==-1){//数据为-1，该武器未购买
							
							WeaponBuy.instance.Buy (index);
							
						}
						else{//否则装配
							
							if(PlayerPrefs.GetInt("Upgrading_9",0)==1){
								
								WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_9);
								
							}
							else{
								
								PlayerPrefs.SetInt("weapon_equip",index+1);//用信息用
								//装配武器
								WeaponDataControl.instance.GetWeaponData();//反复执行脚本，但微动态装配函数在被点击时才激活

								CharactersContorl.instance.GetData();

								if(PopsControl.instance!=null)//从局中进武器时的菜单就不刷新 call
									NewPopsControl.instance.Sprite_weapon_equip();
							}



							
						}
						
					}
					
					break;
					
				}//end switch
					
					//每当点击时更新，让未购买的数据显示
					WeaponDataControl.instance.UpdataLabel(index);
				
			}
		}
		
	}

	//武器强化按钮 消耗 监听
	private void OnClickButton_leftbottom(GameObject go){
		
		// The frame is refreshed from the stored index, so it shows the weapon chosen by the last
		// cell or button click.
		sprite_weapon.spriteName = kuang_spritename[index];//更新大图片
		
		switch(index){//index对应武器号-1
		case 0: //武器1
			
			// While an upgrade is running the branch is empty, and only SwitchTimer below runs for
			// this weapon.
			if(PlayerPrefs.GetInt("Upgrading_1",0)==1){
				
			}
			else{
				
				// Starts an upgrade, passing the weapon index and its current level from
				// PlayerData.
				WeaponUpgrade.instance.Upgrade(index,PlayerData.instance.weapon_1);//不是自动强化时才显示
				
			}
			
			break;
			
		case 1:
			
			if(PlayerPrefs.GetInt("Upgrading_2",0)==1){
				
			}
			else{
				
				WeaponUpgrade.instance.Upgrade(index,PlayerData.instance.weapon_2);//不是自动强化时才显示
				
			}
			
			break;
			
		case 2:
			
			if(PlayerPrefs.GetInt("Upgrading_3",0)==1){
				
			}
			else{
				
				WeaponUpgrade.instance.Upgrade(index,PlayerData.instance.weapon_3);//不是自动强化时才显示
				
			}
			
			break;
		
		case 3:
			
			if(PlayerPrefs.GetInt("Upgrading_4",0)==1){
				
			}
			else{
				
				WeaponUpgrade.instance.Upgrade(index,PlayerData.instance.weapon_4);//不是自动强化时才显示
				
			}
			

			break;
		
		case 4:

			if(PlayerPrefs.GetInt("Upgrading_5",0)==1){
				
			}
			else{
				
				WeaponUpgrade.instance.Upgrade(index,PlayerData.instance.weapon_5);//不是自动强化时才显示
				
			}
			
			break;
		
		case 5:

			if(PlayerPrefs.GetInt("Upgrading_6",0)==1){
				
			}
			else{
				
				WeaponUpgrade.instance.Upgrade(index,PlayerData.instance.weapon_6);//不是自动强化时才显示
				
			}
				
			break;
		
		case 6:
			
			if(PlayerPrefs.GetInt("Upgrading_7",0)==1){
				
			}
			else{
				
				WeaponUpgrade.instance.Upgrade(index,PlayerData.instance.weapon_7);//不是自动强化时才显示
				
			}
			
			break;
		
		case 7:

			if(PlayerPrefs.GetInt("Upgrading_8",0)==1){
				
			}
			else{
				
				WeaponUpgrade.instance.Upgrade(index,PlayerData.instance.weapon_8);//不是自动强化时才显示
				
			}
				
			break;
		
		case 8:
				
			if(PlayerPrefs.GetInt("Upgrading_9",0)==1){
				
			}
			else{
				
				WeaponUpgrade.instance.Upgrade(index,PlayerData.instance.weapon_9);//不是自动强化时才显示
				
			}
			
			break;
			
		}//end switch

		// Called on every press, whether an upgrade started or one was already running.
		WeaponUpgrade.instance.SwitchTimer(index);//强化完成后按钮会消失（Active=false），此时，其中的Timer标签不再激活。
												//此时情况：某级强化 失败后终止 这个武器的强化时间，然后，取消强化武器目标，然后在强化这个武器，此时会激活，有点问题。。
												//（ 此性质已处理好 ）

	}//end void

	//武器强化按钮 点击后二级确认 监听
	private void OnClickButton_yes2(GameObject go){

		// The second panel is closed before spending, so it is gone even if SpendUpgrade later
		// reports a lack of funds.
		panel_2.SetActive (false);

		// No upgrading check is made here; the current level for the stored index is passed
		// straight to SpendUpgrade.
		switch(index){//index对应武器号-1
		case 0: //武器1

			WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_1);//不是自动强化时才显示
			
			break;
			
		case 1:

			WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_2);//不是自动强化时才显示
			
			break;
			
		case 2:

			WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_3);//不是自动强化时才显示

			break;

		case 3:

			WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_4);//不是自动强化时才显示

			break;

		case 4:

			WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_5);//不是自动强化时才显示

			break;

		case 5:

			WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_6);//不是自动强化时才显示

			break;

		case 6:

			WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_7);//不是自动强化时才显示

			break;
		
		case 7:

			WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_8);//不是自动强化时才显示

			break;

		case 8:

			WeaponUpgrade.instance.SpendUpgrade(index,PlayerData.instance.weapon_9);//不是自动强化时才显示

			break;
			
		}//end switch
	}
	
	//武器5+例子 一级确认 （显示确认面板）
	public void ShowPanel_Makesure(string[] str){
		
		// Precondition: str must have at least as many entries as label_makesure, or the loop
		// throws; extra entries are ignored.
		panel_makesure.SetActive (true);//显示出确认面板
		
		for(int i=0; i<label_makesure.Length; i++){//武器名称、消耗量1、消耗量2、其他 等
			
			label_makesure[i].text = str[i];
			
		}
		
	}

	//武器取消 监听
	private void OnClickButton_no(GameObject go){
		
		// Cancel simply runs the full reset.
		Hide ();
		
	}

	//显示二级确认面板
	public void ShowPanel_2 () {

		// Only shows the second panel; the actual spend happens in OnClickButton_yes2.
		panel_2.SetActive (true);

	}
	
	//隐藏确认面板
	public void Hide(){
	
		//清空确认面板上的内容
		panel_makesure.SetActive (false);

		//清空二级确认面板上的内容
		panel_2.SetActive (false);
		
		// Labels are emptied so an earlier weapon's name and costs do not show on the next panel.
		for (int i=0; i<label_makesure.Length; i++) {
			
			label_makesure[i].text = string.Empty;
			
		}
		
		sprite_weapon.spriteName = string.Empty;

		//三个button隐藏
		button_unclok.SetActive (false);
		
		button_upgrade.SetActive (false);

		button_buy.SetActive (false);

		//盖面板不显示
		panel_prompt.SetActive(false);
		
		//盖面板内容为空
		prompt_lanel.text = string.Empty;

		// The upgrade button is hidden too, so the player must click a cell again to get it back.
		button_leftbottom.SetActive (false);

	}
	
	//反馈：货币不足
	public void NoEnough (string what) {
		
		// The match is exact and case-sensitive; any other value leaves the prompt text as it was,
		// but the panel still opens.
		if(what=="UnLock"){
			
			prompt_lanel.text = "费用不足,解锁失败";
			
		}
		else{
			if(what=="Buy"){
				
				prompt_lanel.text = "费用不足,购买失败";
				
			}
			else{
				if(what=="Upgrade"){
					
					prompt_lanel.text = "费用不足,强化失败";
					
				}
			}
		}
		
		// Hide is then called by name one second later, which closes this prompt along with every
		// other panel; renaming Hide would break that call without a compile error.
		panel_prompt.SetActive (true);//打开货币不足 盖面板
		
		//倒数1s关闭盖面板
		Invoke ("Hide",1f);

		// Hidden right away rather than waiting for Hide, so it cannot be pressed again during the
		// one-second prompt.
		button_leftbottom.SetActive (false);

	}
	
	//反馈：解锁、购买 成功
	public void Succeed (string what){
		
		// Same string keys as NoEnough plus "Upgrading"; an unknown key shows the panel with the
		// old text but still reloads data and plays the sound.
		if(what == "UnLock"){
			
			prompt_lanel.text = "解锁成功";
			
		}
		else{
			if(what == "Buy"){

				prompt_lanel.text = "购买成功";
				
			}
			else{
				if(what == "Upgrade"){
					
					prompt_lanel.text = "强化成功";
					
					// A finished upgrade puts the idle caption back, and a started one (below)
					// switches it to the running caption.
					RenewLabel_button_leftbottom();
				}
				else{
					if(what == "Upgrading"){

						prompt_lanel.text = "确认强化,强化倒数中";

						ChanegeLabel_button_leftbottom();

					}
				}
			}
		}
		
		panel_prompt.SetActive (true);//打开 盖面板
		
		//倒数1s关闭盖面板
		Invoke ("Hide",1f);

		// User data is reloaded on every success so the screen shows the new currency and weapon
		// state.
		MainControl.instance.ReadUserData();//每次重新读取数据，显示


		button_leftbottom.SetActive (false);

		// The "Complete" sound plays for every success key, including one that is not recognised.
		MediaPlayer.instance.PlaySound ("Complete");

	}

	void OnDestroy(){
		// Clears the static reference so callers can detect that the screen is gone.
		instance = null;
	}
}
