/*
 * Drives a three-tab friends panel and a delete mode. Clicking a tab gives it the sprite at
 * buttonSpriteNames[0], gives every other tab the sprite at [1], and sets the shared background to
 * the sprite for that tab's index. The main delete and back buttons swap each entry in gameobject
 * with its partner in button_delete, and leave visible only the main button that was not pressed.
 */
using UnityEngine;

public class FriendControl : MonoBehaviour {
	public UISprite backgroud;
	public UISprite[] sprite_tab;
	public GameObject[] tab_buttons;
	
	/// <summary>
	/// Index 0 is the look of the chosen tab and index 1 the look of the rest.
	/// </summary>
	private string[] buttonSpriteNames = {"好友申请_顶栏有色", "好友申请_顶栏灰色"};
	private string[] backgroundSpriteNames = {"好友列表.好友删除", "添加好友", "好友申请框"};
	
	private int tab_index;
	
	public GameObject button_mainDelete;
	public GameObject button_mainBack;
	public GameObject[] gameobject;
	public GameObject[] button_delete;

	void Start () {
		// Start matches tab 0, but only tab 0's sprite is set here, so the other tabs keep their
		// editor sprites until the first tab click.
		backgroud.spriteName = backgroundSpriteNames[0];
		sprite_tab[0].spriteName = buttonSpriteNames[0];
		
		foreach (GameObject go in tab_buttons) {
			UIEventListener.Get(go).onClick = OnClickTabButton;
		}
		
		UIEventListener.Get(button_mainDelete).onClick = onClickButton;
		UIEventListener.Get(button_mainBack).onClick = onClickButton;
	}
	
	void onClickButton(GameObject go)
	{
		if(go == button_mainDelete)
		{
			for(int i = 0; i < button_delete.Length; i ++)
			{
				gameobject[i].SetActive(false);
				button_delete[i].SetActive(true);
			}
			button_mainDelete.SetActive(false);
			button_mainBack.SetActive(true);
		}
		else if(go == button_mainBack)
		{
			for(int i = 0; i < gameobject.Length; i ++)
			{
				gameobject[i].SetActive(true);
				button_delete[i].SetActive(false);
			}
			button_mainDelete.SetActive(true);
			button_mainBack.SetActive(false);
		}
	}

	void OnClickTabButton (GameObject go)
	{
		for (int i = 0; i < tab_buttons.Length; i++) {
			if (go == tab_buttons[i]) {
				tab_index = i;
				sprite_tab[i].spriteName = buttonSpriteNames[0];
				// Only indices 0 to 2 have a case, so a fourth tab would keep the previous
				// background.
				switch(tab_index)
				{
				case 0:
					backgroud.spriteName = backgroundSpriteNames[0];
					break;
				case 1:
					backgroud.spriteName = backgroundSpriteNames[1];
					break;
				case 2:
					backgroud.spriteName = backgroundSpriteNames[2];
					break;				
					
				}
			} else {
				sprite_tab[i].spriteName = buttonSpriteNames[1];
			}
		}
	}

}
