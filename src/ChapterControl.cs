/*
 * The stage-selection screen loads saved progress and stamina, unlocks stage buttons from the save
 * string, fills an info panel when a stage is picked, and starts the game or a purchase from its
 * buttons. chapterData holds one digit per unlocked stage, the star count earned there, and
 * InitStage and OnClickStageButton both read it by global stage index. The picked chapter and
 * stage are written to PlayerData before the "Loading" scene takes over.
 */
using UnityEngine;
using System.Text;

public class ChapterControl : MonoBehaviour {

	public GameObject button_back;
	public GameObject button_back2;
	public UITweener info_tweener;
	public UILabel[] label_info;
	public UISprite sprite_loot;
	public UISprite[] sprite_star;
	public GameObject button_startGame;

	public GameObject[] button_stage;
	private int chapter_index;
	private int stage_index;

	public GameObject panel_lock;
	public GameObject button_lock;

	/// <summary>
	/// One entry per global stage index, 60 in all like monster: five chapters of 12.
	/// </summary>
	string[] recommend_Level = { "1","2","3","4","5","6","7","8",
								"10","12","14","17","18","19","20",
								"21","22","23","24","25","27","29","31",
								"34","35","36","37","38","39",
								"40","41","42","44","46","48",
								"51","52","53","54","55","56","57","58","59",
								"61","63","65","68","69",
								"71","73","76","79",
								"82","85","88",
								"91","94",
								"97",
								"100"
								};

	/// <summary>
	/// Each character is a monster code that GetMonsterName turns into a name.
	/// </summary>
	string[] monster     = { "1"      ,"15"     , "126"    ,"123"    ,"1245"   ,"1246"   ,"234"    , "1245"  ,
							"1345"  ,"1246"     , "1346"   , "123456d", "12345" , "123456" , "14567"  ,"1234567",
							"1245689","1345789" , "1489"   , "2345678","34567" , "24589"  , "156789" , "23456789e" , 
				
							"123457", "1234567" , "145678" , "1234567", "12456789", "1345789", "14789"  , "2345678", 
							"345679", "245789"  , "1256789", "23456789f","1234589a", "1234568a", "145678a", "1234567a",
							"1245689a"    ,"1345789a" , "145789a", "123456789a","134569ab", "2345679ab", "156789ab", 
							"123456789ag" ,"1234589ac", "1234568ac", "145678ac", "1234567ac", "1245689ac" ,"1345789ac" ,
							"145789ac"    , "123456789ac", "134569abc" ,"2345679abc" , "156789abc",  
							"123456789ach"};

	string[] loot = {"强化金属","晶合金","秘银","陨铁","巫师之心"};
	
	void Start () {
		MediaPlayer.instance.PlayBGM("Menu");
		// A missing save reads as "0", the fresh-game state that InitStage handles.
		PlayerData.instance.chapterData = PlayerPrefs.GetString("chapterData","0");
		PlayerData.instance.physical = PlayerPrefs.GetInt("physical", 0);

		foreach (GameObject go in button_stage) {
			UIEventListener.Get(go).onClick = OnClickStageButton;
		}

		UIEventListener.Get(button_back).onClick = OnClickButton;
		UIEventListener.Get(button_back2).onClick = OnClickButton;
		UIEventListener.Get(button_startGame).onClick = OnClickButton;
		UIEventListener.Get(button_lock).onClick = OnClickButton;

		InitStage();
	}

	void InitStage(){
		for (int i = 0; i < button_stage.Length; i++) {
			// Every button starts locked, and only stages present in chapterData are enabled
			// below.
			button_stage[i].collider.enabled = false;
		}

		// A fresh save opens just the first stage, and every other button gets the locked sprite.
		if(PlayerData.instance.chapterData == "0"){
			button_stage[0].collider.enabled = true;
			button_stage[0].GetComponent<UISprite>().spriteName = "点2";
			for (int i = 1; i < button_stage.Length; i++) {
				button_stage[i].collider.enabled = false;
				button_stage[i].GetComponent<UISprite>().spriteName = "点3";
			}
		}else{
			// Each digit opens its stage: "320" opens stages 0 to 2, marks 0 and 1 as starred and
			// leaves 2 open but unstarred. Buttons past the string stay unclickable, which the
			// Substring in OnClickStageButton relies on.
			for (int i = 0; i < PlayerData.instance.chapterData.Length; i++) {
				button_stage[i].collider.enabled = true;
				button_stage[i].GetComponent<UISprite>().spriteName = "点2";

				int star_num = int.Parse(PlayerData.instance.chapterData.Substring(i,1));
				if(star_num >0){
					button_stage[i].GetComponent<UISprite>().spriteName = "点1";
				}
			}
		}
	}

	void OnClickButton(GameObject go){
		if (go == button_back) {
			Constants.targetSence = "main";
			Application.LoadLevel ("Loading");

		}else if(go == button_back2){

			info_tweener.PlayReverse();
			Invoke("Hide",0.4f);

		}else if(go == button_startGame){

			// Entering costs 2 stamina, which is deducted from the stored value, not from
			// PlayerData.
			if(PlayerData.instance.physical >=2){
				PlayerPrefs.SetInt("physical", PlayerPrefs.GetInt("physical",0)-2);
				Constants.targetSence = "Game2D";
				Application.LoadLevel ("Loading");
				MediaPlayer.instance.PlaySound("Complete");
			}else{
				// When stamina is short, a message shows and Hide clears it after 1.5 s.
				label_info[4].text = "体力不足,无法进入游戏 %>_<% ";
				Invoke("Hide",1.5f);
			}
			
		}else if(go == button_lock){
				// PaySuccess stores the unlock.
				MMBillingAndroid.shopChoose = 1;
				MMBillingAndroid.Instance.Pay(0);
		}

	}

	void OnClickStageButton(GameObject go){
		for (int i = 0; i < button_stage.Length; i++) {
			if(go == button_stage[i]){
				// The star icons are greyed first so that the stars of a previously picked stage
				// do not linger.
				for (int j = 0; j < 3; j++) {
					sprite_star[j].spriteName = "星星灰";
				}

				// With i = 13 the chapter is 1 and the shown stage is 13 % 12 + 1 = 2, while
				// stage_index keeps the global index 13.
				chapter_index = (i/12) % 12;
				stage_index = i;
				PlayerData.instance.chapter_index = chapter_index;
				PlayerData.instance.stage_index = stage_index;

				Lock(i);

				label_info[0].text = (i/12) % 12 + 1 + string.Empty;
				label_info[1].text = i % 12 + 1 + string.Empty;
				label_info[2].text = recommend_Level[i];
				GetMonsterName(i);
				sprite_loot.spriteName = loot[(i/12) % 12];
				label_info[5].text = loot[(i/12) % 12];

				// Digit i is the star count; it always exists here because InitStage enables only
				// buttons that have a digit.
				int star_num = int.Parse(PlayerData.instance.chapterData.Substring(i,1));
				for (int j = 0; j < star_num; j++) {
					sprite_star[j].spriteName = "星星";
				}
			}
		}
	}

	/// <summary>
	/// Maps each code character to a name followed by a space and skips characters with no mapping;
	/// "15" gives two names.
	/// </summary>
	void GetMonsterName(int index){

		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < monster[index].Length; i++) {
			string code = monster[index].Substring(i,1);
			

			if(code == "1"){
				sb.Append("哥布林 ");
			}else if(code == "2"){
				sb.Append("冰冻哥布林 ");
			}else if(code == "3"){
				sb.Append("火焰哥布林 ");
			}else if(code == "4"){
				sb.Append("精英哥布林 ");
			}else if(code == "5"){
				sb.Append("鬼狼 ");
			}else if(code == "6"){
				sb.Append("乌鸦 ");
			}else if(code == "7"){
				sb.Append("毒蜘蛛 ");
			}else if(code == "8"){
				sb.Append("骨刀骷髅 ");
			}else if(code == "9"){
				sb.Append("自爆骷髅 ");
			}else if(code == "a"){
				sb.Append("石头人 ");
			}else if(code == "b"){
				sb.Append("小石头人 ");
			}else if(code == "c"){
				sb.Append("死灵法师 "); 
			}else if(code == "d"){
				sb.Append("Boss哥布林 ");
			}else if(code == "e"){
				sb.Append("Boss鬼狼 ");
			}else if(code == "f"){
				sb.Append("Boss毒蜘蛛 ");
			}else if(code == "g"){
				sb.Append("Boss石头人 ");
			}else if(code == "h"){
				sb.Append("Boss死灵法师 ");
			}

		}

		label_info[3].text = sb.ToString();
	}

	void Hide(){
		label_info[4].text = string.Empty;
	}

	/// <summary>
	/// Only stage index 4 is gated: until ChapterLock is stored as 1, the purchase panel opens
	/// instead of the info panel.
	/// </summary>
	void Lock(int index){
		if(index == 4){
			if(PlayerPrefs.GetInt("ChapterLock",0) == 0){
				panel_lock.SetActive(true);
			}else{
				info_tweener.PlayForward();
			}
		}else{
			info_tweener.PlayForward();
		}


	}

	public void PayFail(){

	}

	/// <summary>
	/// The info panel is not opened here; the next click on that stage passes Lock and opens it.
	/// </summary>
	public void PaySuccess(){
		PlayerPrefs.SetInt("ChapterLock",1);
		panel_lock.SetActive(false);
	}

}
