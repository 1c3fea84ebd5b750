/*
 * Highlights the clicked top tab by giving its sprite the first name and greys every other tab
 * with the second; the first tab starts highlighted.
 */
using UnityEngine;
using LitJson;

//背包控制类
public class BagControl : MonoBehaviour {
	
	/// <summary>
	/// 武器强化，宝石镶嵌，属性提升界面
	/// </summary>
	//tab     优先级：左->右
	public GameObject[] tab_buttons;
	public UISprite[] sprite_tab;
	string[] buttonSpriteNames = new string[]{"好友申请_顶栏有色","好友申请_顶栏灰色"};

	void Start () {
		sprite_tab [0].spriteName = buttonSpriteNames [0];
		foreach (GameObject go in tab_buttons) { //tab button event
			UIEventListener.Get(go).onClick = OnClickTabButton;
		}
	}

	void OnClickTabButton(GameObject go) //顶栏菜单
	{
		// Relies on sprite_tab being index-aligned with tab_buttons.
		for (int i = 0; i < tab_buttons.Length; i++) {
			if(go == tab_buttons[i]){
				sprite_tab[i].spriteName = buttonSpriteNames[0];
			}else{
				sprite_tab[i].spriteName = buttonSpriteNames[1];
			}
		}
	}
	
}
