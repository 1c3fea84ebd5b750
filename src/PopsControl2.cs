/*
 * Runs the item panel for ten items: pressing an item button shows that item's title and
 * description, and holding it for one second swaps its sprite for a drag item. Clicking an equip
 * button writes the item into a numbered slot key; how many slots exist depends on the saved
 * "level". OnPress sets the shared fields isPress, pressTime and pressedIndex, and Update reads
 * them each frame to time the hold. IsNone copies item counts from PlayerPrefs into PlayerData and
 * greys out items with no stock; Start calls it before attaching the listeners.
 */
using UnityEngine;

public class PopsControl2 : MonoBehaviour {
	/// <summary>
	/// title and text are parallel per-item tables: entry i describes the item whose buttons sit at
	/// index i in the arrays below.
	/// </summary>
	private string[] title=new string[]{"医疗包","超级弹夹","磁铁","时间装置","超级速度","超级炮塔","强化子弹","护罩","地雷","替身标靶"};
	
	private string[] text=new string[]{"恢复满生命","10S内武器攻击不消耗子弹","10S内自动收集全屏所有金币,材料以及道具","10S内减慢怪物的速度50%","10S内增加人物速度",
		"建造一个固定的炮台,炮台持续10S,炮台攻击力30,自动攻击","金光闪闪的子弹增加伤害,攻击力增加50%","5S内无敌","怪物路过会触发爆炸造成伤害","吸引怪物的攻击"};
	
	/// <summary>
	/// item_button, button_equip, drag_item and item_sprite are parallel, entry i of each belonging
	/// to one item; IsNone addresses entries 0 to 9 directly, so each needs at least ten entries.
	/// </summary>
	public GameObject[] item_button;//道具按钮
	public GameObject[] button_equip;//道具装备按钮
	
	public GameObject[] drag_item;//拖拽显示道具
	public GameObject[] item_sprite;//按钮显示
	
	public UILabel label_title;
	public UILabel label_text;

	/// <summary>
	/// Set by OnPress and read by Update, so the hold timer always acts on the most recently
	/// pressed item.
	/// </summary>
	private int pressedIndex;
	
	public static PopsControl2 instance;

	/// <summary>
	/// isPress and pressTime form the hold timer: OnPress restarts it and Update advances it.
	/// </summary>
	private bool isPress;
	private float pressTime=0;
	
	public GameObject[] dragItemTweeen;
	
	void Awake(){
		// Other scripts reach this panel through the static instance; the most recent Awake wins.
		instance=this;	
	}
	
	// Use this for initialization
	void Start () {
		// Stock state and colliders are set before the listeners are attached, so the first input
		// already sees the current counts.
		IsNone ();
		foreach(GameObject itemButton in item_button){
			UIEventListener.Get(itemButton).onPress=OnPress;
		}

		foreach(GameObject equipButton in button_equip){
			UIEventListener.Get(equipButton).onClick=onClick;
		}
	}
	//测试按钮有没有被长按
	void OnPress(GameObject go,bool state){
		// onPress fires with true on press and false on release; release clears isPress so Update
		// stops counting, and pressTime restarts at zero for every press.
		isPress=state;
		pressTime=0;
		
		for(int i=0;i<item_button.Length;i++){
			if(go==item_button[i])
			{
				// pressedIndex remembers the last pressed item for Update. Every other item is forced out
				// of drag mode, so only one drag item is ever shown.
				pressedIndex=i;
				//显示描述文本
				label_text.text=text[i];
				label_title.text=title[i];
			}else{
				drag_item[i].SetActive(false);
				item_sprite[i].SetActive(true);
			}
		}
	}
	
	void Update () {
		if(isPress)
		{
			// At 60 frames per second deltaTime is about 0.0167, so the hold needs roughly 60
			// frames; a release before that leaves the plain sprite showing through the branch
			// below.
			pressTime+=Time.deltaTime;
			//1秒长按
			if(pressTime>=1f)
			{	
				drag_item[pressedIndex].SetActive(true);
				item_sprite[pressedIndex].SetActive(false);//隐藏显示
				// Clearing isPress once the drag item is shown stops Update from touching this
				// item again, so the drag item stays visible after release.
				isPress=false;
				pressTime=0;
			}else if(pressTime<1f){
				drag_item[pressedIndex].SetActive(false);
				item_sprite[pressedIndex].SetActive(true);
			}
		}
	}
	
	void onClick(GameObject go){
		for(int i=0;i<button_equip.Length;i++){
			if(go==button_equip[i])
			{
				
                // The description labels follow the equip click as well as the press.
                label_text.text=text[i];
				label_title.text=title[i];
				
                #region
				// Slots by level: below 5 no branch runs, 5 to 9 gives one slot, 10 to 14 two, 15
				// to 19 three, 20 and above four. A slot key stores item index plus one, so 0
				// means the slot is empty.
				if(PlayerPrefs.GetInt("level",0)>=5&&PlayerPrefs.GetInt("level",0)<10)
				{
					if(PlayerPrefs.GetInt("pops_kuang1")!=0)
					{
						// An occupied slot has its item removed through DelItem before AddItem
						// places the new one, and then the key is overwritten.
						PopsControl.instance.DelItem(0);
					}

					PopsControl.instance.AddItem(0,i);
					// Example: at level 7, clicking button 2 stores 3 in pops_kuang1; PlayerData
					// re-reads the key so it mirrors the stored value.
					PlayerPrefs.SetInt("pops_kuang1",i+1);
					PlayerData.instance.pops_kuang1=PlayerPrefs.GetInt("pops_kuang1",0);
				}else if(PlayerPrefs.GetInt("level",0)>=10 &&PlayerPrefs.GetInt("level",0)<15){

                    Debug.Log(">=10");
					// With two slots, the first is filled while it is empty; after that every
					// click replaces the second slot. Example: level 12, pops_kuang1=3,
					// pops_kuang2=0, button 4: DelItem is skipped, AddItem(1,4) runs, and
					// pops_kuang2 becomes 5.
					if(PlayerPrefs.GetInt("pops_kuang1")==0)
					{
						PopsControl.instance.AddItem(0,i);
						PlayerPrefs.SetInt("pops_kuang1",i+1);
						PlayerData.instance.pops_kuang1=PlayerPrefs.GetInt("pops_kuang1",0);
					}else{
						if(PlayerPrefs.GetInt("pops_kuang2")!=0)
						{
							PopsControl.instance.DelItem(1);
						}

						PopsControl.instance.AddItem(1,i);
						PlayerPrefs.SetInt("pops_kuang2",i+1);
						PlayerData.instance.pops_kuang2=PlayerPrefs.GetInt("pops_kuang2",0);
					}
				}else if(PlayerPrefs.GetInt("level",0)>=15 &&PlayerPrefs.GetInt("level",0)<20){
					// With three slots, the first empty one of slots 1 and 2 is filled; once both
					// hold items, slot 3 is replaced.
					if(PlayerPrefs.GetInt("pops_kuang1")==0)
					{
						PopsControl.instance.AddItem(0,i);
						PlayerPrefs.SetInt("pops_kuang1",i+1);
						PlayerData.instance.pops_kuang1=PlayerPrefs.GetInt("pops_kuang1",0);
					}else if(PlayerPrefs.GetInt("pops_kuang2")==0){
						PopsControl.instance.AddItem(1,i);
						PlayerPrefs.SetInt("pops_kuang2",i+1);
						PlayerData.instance.pops_kuang2=PlayerPrefs.GetInt("pops_kuang2",0);
					}else{
						if(PlayerPrefs.GetInt("pops_kuang3")!=0)
						{
							PopsControl.instance.DelItem(2);
						}
						
						PopsControl.instance.AddItem(2,i);
						PlayerPrefs.SetInt("pops_kuang3",i+1);
						PlayerData.instance.pops_kuang3=PlayerPrefs.GetInt("pops_kuang3",0);
					}
				}else if(PlayerPrefs.GetInt("level",0)>=20)
				{
					
					// With four slots, slots 1 to 3 are filled in order, and slot 4 is replaced
					// once all three hold items.
					if(PlayerPrefs.GetInt("pops_kuang1")==0)
					{
						PopsControl.instance.AddItem(0,i);
						PlayerPrefs.SetInt("pops_kuang1",i+1);
						PlayerData.instance.pops_kuang1=PlayerPrefs.GetInt("pops_kuang1",0);
					}else if(PlayerPrefs.GetInt("pops_kuang2")==0){
						PopsControl.instance.AddItem(1,i);
						PlayerPrefs.SetInt("pops_kuang2",i+1);
						PlayerData.instance.pops_kuang2=PlayerPrefs.GetInt("pops_kuang2",0);
					}else if(PlayerPrefs.GetInt("pops_kuang3")==0){
						PopsControl.instance.AddItem(2,i);
						PlayerPrefs.SetInt("pops_kuang3",i+1);
						PlayerData.instance.pops_kuang3=PlayerPrefs.GetInt("pops_kuang3",0);
						
					}else{
						if(PlayerPrefs.GetInt("pops_kuang4")!=0)
						{
							PopsControl.instance.DelItem(3);
						}
						PopsControl.instance.AddItem(3,i);
						PlayerPrefs.SetInt("pops_kuang4",i+1);
						PlayerData.instance.pops_kuang4=PlayerPrefs.GetInt("pops_kuang4",0);
					}
				}
                        #endregion
			}

			
		}
		//更新UI面板的拖拽信息
		PopsControl.instance.UpDateDragInfo();
        // The refresh, sound and log run after the loop on every click, including clicks below
        // level 5 where no slot changed.
        MediaPlayer.instance.PlaySound("Complete");
		Debug.Log("kuang1 is "+PlayerData.instance.pops_kuang1+" |kuang2 is "+PlayerData.instance.pops_kuang2+" |kuang3 is "+
		          PlayerData.instance.pops_kuang3+" |kuang4 is "+PlayerData.instance.pops_kuang4);
	}
	//看看有没有道具，没有的就隐藏
	public void IsNone(){
		//数据更新
		PlayerData.instance.pops_1=PlayerPrefs.GetInt("pops_1",0);
		// Key pops_n drives array index n-1, from pops_1 for index 0 to pops_10 for index 9.
		PlayerData.instance.pops_2=PlayerPrefs.GetInt("pops_2",0);
		PlayerData.instance.pops_3=PlayerPrefs.GetInt("pops_3",0);
		PlayerData.instance.pops_4=PlayerPrefs.GetInt("pops_4",0);
		PlayerData.instance.pops_5=PlayerPrefs.GetInt("pops_5",0);
		PlayerData.instance.pops_6=PlayerPrefs.GetInt("pops_6",0);
		PlayerData.instance.pops_7=PlayerPrefs.GetInt("pops_7",0);
		PlayerData.instance.pops_8=PlayerPrefs.GetInt("pops_8",0);
		PlayerData.instance.pops_9=PlayerPrefs.GetInt("pops_9",0);
		PlayerData.instance.pops_10=PlayerPrefs.GetInt("pops_10",0);
        
		// Every item is reset to white and enabled first, so an item whose count has risen since
		// the last call becomes usable again.
		for (int i = 0; i < item_button.Length; i++) {
			item_sprite[i].GetComponent<UISprite>().color=Color.white;
			button_equip[i].collider.enabled=true;
			button_equip[i].GetComponent<UISprite>().color=Color.white;
			item_button[i].collider.enabled=true;
		}

		// A count of 0 or less greys the sprite and equip button and disables both colliders.
		// Example: pops_3 of 0 affects item_sprite[2], button_equip[2] and item_button[2].
		if(PlayerData.instance.pops_1<=0){
				item_sprite[0].GetComponent<UISprite>().color=Color.gray;
				
				button_equip[0].collider.enabled=false;
				button_equip[0].GetComponent<UISprite>().color=Color.gray;
				
				item_button[0].collider.enabled=false;
			}

		if(PlayerData.instance.pops_2<=0){
			item_sprite[1].GetComponent<UISprite>().color=Color.gray;
			
			button_equip[1].collider.enabled=false;
			button_equip[1].GetComponent<UISprite>().color=Color.gray;
			
			item_button[1].collider.enabled=false;
		}

		if(PlayerData.instance.pops_3<=0){
			item_sprite[2].GetComponent<UISprite>().color=Color.gray;
			
			button_equip[2].collider.enabled=false;
			button_equip[2].GetComponent<UISprite>().color=Color.gray;
			
			item_button[2].collider.enabled=false;
		}

		if(PlayerData.instance.pops_4<=0){
			item_sprite[3].GetComponent<UISprite>().color=Color.gray;
			
			button_equip[3].collider.enabled=false;
			button_equip[3].GetComponent<UISprite>().color=Color.gray;
			
			item_button[3].collider.enabled=false;
		}

		if(PlayerData.instance.pops_5<=0){
			item_sprite[4].GetComponent<UISprite>().color=Color.gray;
			
			button_equip[4].collider.enabled=false;
			button_equip[4].GetComponent<UISprite>().color=Color.gray;
			
			item_button[4].collider.enabled=false;
		}

		if(PlayerData.instance.pops_6<=0){
			item_sprite[5].GetComponent<UISprite>().color=Color.gray;
			
			button_equip[5].collider.enabled=false;
			button_equip[5].GetComponent<UISprite>().color=Color.gray;
			
			item_button[5].collider.enabled=false;
		}

		if(PlayerData.instance.pops_7<=0){
			item_sprite[6].GetComponent<UISprite>().color=Color.gray;
			
			button_equip[6].collider.enabled=false;
			button_equip[6].GetComponent<UISprite>().color=Color.gray;
			
			item_button[6].collider.enabled=false;
		}

		if(PlayerData.instance.pops_8<=0){
			item_sprite[7].GetComponent<UISprite>().color=Color.gray;
			
			button_equip[7].collider.enabled=false;
			button_equip[7].GetComponent<UISprite>().color=Color.gray;
			
			item_button[7].collider.enabled=false;
		}

		if(PlayerData.instance.pops_9<=0){
			item_sprite[8].GetComponent<UISprite>().color=Color.gray;
			
			button_equip[8].collider.enabled=false;
			button_equip[8].GetComponent<UISprite>().color=Color.gray;
			
			item_button[8].collider.enabled=false;
		}

		if(PlayerData.instance.pops_10<=0){
			item_sprite[9].GetComponent<UISprite>().color=Color.gray;
			
			button_equip[9].collider.enabled=false;
			button_equip[9].GetComponent<UISprite>().color=Color.gray;
			
			item_button[9].collider.enabled=false;
		}

        
	}

	//UI关闭时关闭拖拽
	public void Recover_item(){
		// Returns every item to sprite view, undoing a completed long press.
		for(int i=0;i<item_button.Length;i++){
			drag_item[i].SetActive(false);
			item_sprite[i].SetActive(true);
		}
	}

	void OnDestroy(){
		// Clearing the static stops instance from pointing at a destroyed component.
		instance=null;
	}
}
