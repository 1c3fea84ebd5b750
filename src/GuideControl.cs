/*
 * Runs the main-menu tutorial as a chain of steps. Each step lifts its target buttons into the
 * step overlay: the original parent goes into tmpParents, the sprite depth becomes 10 and
 * colliders are turned off except for the one the player should press; the matching Remove method
 * restores the parent and depth 2. Clicks on step objects, the bag and close buttons and
 * Button_model2 move the chain on, and completion of the bag tween triggers the next Show. The
 * PlayerPrefs key guide gates it: 0 runs the bag steps, 2 jumps to the reward step, and delete
 * sets 1.
 */
using UnityEngine;
using System.Collections.Generic;


public class GuideControl : MonoBehaviour {
	public GameObject[] step;
	public GameObject[] explain;

	/// <summary>
	/// Targets of the current step, refilled for each step; step 4 uses only slot 0.
	/// </summary>
	private GameObject[] step_obj = new GameObject[6];
	
	/// <summary>
	/// Original parent of each lifted object; Dictionary.Add throws on a key already present, so a
	/// Show must be undone by its Remove before the same object is lifted again.
	/// </summary>
	private Dictionary<GameObject, Transform> tmpParents = new Dictionary<GameObject, Transform>();
	
	private GameObject button_bag;
	private UITweener Tweener_bag;
	private GameObject button_close;
	private GameObject button_model2;
	private GameObject uiroot;
	private UITweener tweener_shop;
	private GameObject panel_main;
	void Start () {
		
		// Value 2 is written by GuideControl3 when the in-game guide ends; here the guide skips to
		// step[4] and waits for explain[8] to be clicked for the reward.
		if(PlayerPrefs.GetInt("guide", 0) == 2)
		{
			step[0].SetActive(false);
			step[4].SetActive(true);
			UIEventListener.Get(explain[8]).onClick += OnClickW6;
		}
		
		GetGuideData();
		
		for(int i=0;i<step.Length;i++)
		{
			UIEventListener.Get(step[i]).onClick = OnClickButton;
		}
		
		UIEventListener.Get(button_bag).onClick = OnClickButton;
		UIEventListener.Get(button_close).onClick = OnClickButton;
		// Added with += so the handler can later remove itself with -= without dropping other
		// listeners.
		UIEventListener.Get(button_model2).onClick += OnClickButton;
	}
	
	private void GetGuideData()
	{
		// Objects are found by scene name; a renamed or inactive object makes Find return null and
		// the calls below then fail.
		button_bag = GameObject.Find("Button_bag");
		Tweener_bag = GameObject.Find("panel_bag").GetComponent<UITweener>();
		button_close = GameObject.Find("Button_close_");
		button_model2 = GameObject.Find("Button_model2");
		uiroot = GameObject.Find("UI Root");
		tweener_shop = GameObject.Find("Panel_jewel+gold").GetComponent<UITweener>();
		panel_main = GameObject.Find("panel_bottom");
		// Kept unclickable until OnClickW4 enables it.
		explain[6].collider.enabled = false;
	}
	
	private void OnClickButton(GameObject go)
	{
		if(go == step[0])
		{
			step[0].SetActive(false);
			ShowStep_2();
		}
		else if(go == step[1])
		{
			explain[0].SetActive(false);
			explain[1].SetActive(true);
			// Only the bag button is made clickable, so the player can leave this step only
			// through it.
			step_obj[0].collider.enabled = true;
		}
		else if(go == button_bag)
		{
			if(PlayerPrefs.GetInt("guide", 0) == 0)
			{
				RemoveStep_2();
				// ShowStep_3 runs when the bag panel tween reports finished, not on the click
				// itself.
				EventDelegate.Add(Tweener_bag.onFinished, ShowStep_3);
			}
		}
		else if(go == button_close)
		{
			if(PlayerPrefs.GetInt("guide", 0) == 0)
			{
				RemoveStep_3();
				EventDelegate.Add(Tweener_bag.onFinished, ShowStep_4);
			}
		}
		else if(go == button_model2)
		{
			if(PlayerPrefs.GetInt("guide", 0) == 0)
			{
				RemoveStep_4();
			}
			UIEventListener.Get(button_model2).onClick -= OnClickButton;
		}
	}
	
	private void ShowStep_2()
	{
		
		step[1].SetActive(true);
		step_obj[0] = GameObject.Find("Button_bag");
		step_obj[1] = GameObject.Find("Button_characters");
		step_obj[2] = GameObject.Find("Button_setting");
		step_obj[3] = GameObject.Find("Button_jewel");
		step_obj[4] = GameObject.Find("Button_gold");
		step_obj[5] = GameObject.Find("Button_physical");
		for(int i=0; i<6; i++)
		{
			tmpParents.Add(step_obj[i], step_obj[i].transform.parent);
			step_obj[i].transform.parent = step[1].transform;
			// Depth 10 draws the button above the overlay; RemoveStep_2 sets it back to 2.
			UIWidget ui = step_obj[i].GetComponentInChildren<UISprite>();
			ui.depth = 10;
			ui.ParentHasChanged();

			step_obj[i].collider.enabled = false;
		}
		
		for (int i = 3; i < 6; i++)
		{
			UIWidget[] uiWidgets = step_obj[i].GetComponentsInChildren<UIWidget>();
			for (int j = 0; j < uiWidgets.Length ; j++)
			{
				uiWidgets[j].ParentHasChanged();
			}
		}
	}
	
	private void RemoveStep_2()
	{
		step[1].SetActive(false);
		
		for(int i=0; i<6; i++)
		{
			step_obj[i].collider.enabled = true;
			step_obj[i].transform.parent = tmpParents[step_obj[i]];
			UIWidget ui = step_obj[i].GetComponentInChildren<UISprite>();
			ui.depth = 2;
			ui.ParentHasChanged();
			tmpParents.Remove(step_obj[i]);
		}
	}
	
	private void ShowStep_3()
	{
		step[2].SetActive(true);
		step_obj[0] = GameObject.Find("Button_weapon");
		step_obj[1] = GameObject.Find("Button_intensify");
		step_obj[2] = GameObject.Find("Button_pops");
		step_obj[3] = GameObject.Find("Button_material");
		step_obj[4] = GameObject.Find("Button_addition");
		step_obj[5] = GameObject.Find("Button_close_");
		for(int i=0; i<6; i++)
		{
			
			tmpParents.Add(step_obj[i], step_obj[i].transform.parent);
			step_obj[i].transform.parent = step[2].transform;
			UIWidget ui = step_obj[i].GetComponentInChildren<UISprite>();
			ui.depth = 10;
			ui.ParentHasChanged();
			step_obj[i].collider.enabled = false;
			
			step_obj[1].collider.enabled = true;
			UIEventListener.Get(step_obj[1]).onClick += OnClickW1;
		}
		
		for (int i = 0; i < 6; i++)
		{
			UIWidget[] uiWidgets = step_obj[i].GetComponentsInChildren<UIWidget>();
			for (int j = 0; j < uiWidgets.Length ; j++)
			{
				uiWidgets[j].ParentHasChanged();
			}
		}
	}
	
	
	/// <summary>
	/// OnClickW1 to OnClickW5 pass the single clickable target along the bag buttons: each hides
	/// one explain panel, shows the next and moves collider and handler one slot on, and W5 ends by
	/// enabling the close button.
	/// </summary>
	private void OnClickW1(GameObject go)
	{
		explain[2].SetActive(false);
		explain[3].SetActive(true);
		step_obj[1].collider.enabled = false;
		step_obj[2].collider.enabled = true;
		UIEventListener.Get(step_obj[1]).onClick -= OnClickW1;
		UIEventListener.Get(step_obj[2]).onClick += OnClickW2;
	}
	
	private void OnClickW2(GameObject go)
	{
		explain[3].SetActive(false);
		explain[4].SetActive(true);
		step_obj[2].collider.enabled = false;
		step_obj[3].collider.enabled = true;
		UIEventListener.Get(step_obj[2]).onClick -= OnClickW2;
		UIEventListener.Get(step_obj[3]).onClick += OnClickW3;
	}
	
	private void OnClickW3(GameObject go)
	{
		explain[4].SetActive(false);
		explain[5].SetActive(true);
		step_obj[3].collider.enabled = false;
		step_obj[4].collider.enabled = true;
		UIEventListener.Get(step_obj[3]).onClick -= OnClickW3;
		UIEventListener.Get(step_obj[4]).onClick += OnClickW4;
	}
	
	private void OnClickW4(GameObject go)
	{
		explain[5].SetActive(false);
		explain[6].SetActive(true);
		step_obj[4].collider.enabled = false;
		UIEventListener.Get(step_obj[4]).onClick -= OnClickW4;
		// explain[6] itself becomes the button for the next step.
		explain[6].collider.enabled = true;
		UIEventListener.Get(explain[6]).onClick += OnClickW5;
	}
	
	private void OnClickW5(GameObject go)
	{
		explain[6].SetActive(false);
		explain[7].SetActive(true);
		step_obj[5].collider.enabled = true;
		UIEventListener.Get(explain[6]).onClick -= OnClickW5;
		explain[6].collider.enabled = false;
	}
	
	private void RemoveStep_3()
	{
		step[2].SetActive(false);
		for(int i=0; i<6; i++)
		{
			step_obj[i].collider.enabled = true;
			step_obj[i].transform.parent = tmpParents[step_obj[i]];
			UIWidget ui = step_obj[i].GetComponentInChildren<UISprite>();
			ui.depth = 2;
			ui.ParentHasChanged();
			tmpParents.Remove(step_obj[i]);
		}
	}
	
	private void ShowStep_4()
	{
		RemoveStep_3();
		step[3].SetActive(true);
		step_obj[0] = GameObject.Find("Button_model2");
		tmpParents.Add(step_obj[0], step_obj[0].transform.parent);
		step_obj[0].transform.parent = step[3].transform;
		UIWidget ui = step_obj[0].GetComponentInChildren<UISprite>();
		ui.depth = 10;
		ui.ParentHasChanged();

		UIWidget[] uiWidgets = step_obj[0].GetComponentsInChildren<UIWidget>();
		for (int j = 0; j < uiWidgets.Length ; j++)
		{
			uiWidgets[j].ParentHasChanged();
		}
	}
	
	private void RemoveStep_4()
	{
		step[3].SetActive(false);
		
		step_obj[0].transform.parent = tmpParents[step_obj[0]];
		UIWidget ui = step_obj[0].GetComponentInChildren<UISprite>();
		ui.depth = 2;
		ui.ParentHasChanged();
		tmpParents.Remove(step_obj[0]);
	}
	
	private void OnClickW6(GameObject go)
	{
		explain[8].SetActive(false);
		explain[9].SetActive(true);
		UIEventListener.Get(explain[8]).onClick -= OnClickW6;
		// Reward of 50 jewels and 1000 gold, given once per Start because the handler is removed
		// above; ReadUserData reloads the values.
		PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) + 50);
		PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) + 1000);
		MainControl.instance.ReadUserData();
	}
	
	public void delete()
	{
		// Setting guide to 1 keeps Guide from adding the prefab again.
		PlayerPrefs.SetInt("guide", 1);
		
		// Destroys the object of the first GuideControl found under UI Root.
		GameObject guideControl = uiroot.GetComponentInChildren<GuideControl>().gameObject;
		Destroy(guideControl);
		tweener_shop.PlayForward();
		panel_main.SetActive(false);
	}
}
