/*
 * Runs the in-game part of the guide: it lifts Joystick, ShootButton and EnergyBar into the step_7
 * overlay, adds 1000 to the energy bar and pauses the game. Clicking EnergyBar restores the three,
 * destroys the guide object found under UI Root, stores guide as 2 for the menu guide's final step
 * and resumes the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideControl3 : MonoBehaviour {
	public GameObject step_7;
	private GameObject[] step_obj = new GameObject[3];
	private Dictionary<GameObject, Transform> tmpParents = new Dictionary<GameObject, Transform>();
	private GameObject uiroot;
	/// <summary>
	/// Static handle set in Awake and cleared in OnDestroy, so it is null once the guide object is
	/// gone.
	/// </summary>
	public static GuideControl3 instance;
	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	void Start () {
		step_obj[0] = GameObject.Find("Joystick");
		step_obj[1] = GameObject.Find("ShootButton");
		step_obj[2] = GameObject.Find("EnergyBar");
		uiroot = GameObject.Find("UI Root");
		UIEventListener.Get(step_obj[2]).onClick += OnClickButton;
		
		ShowStep_7();
		
		EnergyBar.instance.Add(1000);
		GameControl.instance.PauseGame(true);
	}
	
	private void OnClickButton(GameObject go)
	{
		if(go == step_obj[2])
		{
			RemoveStep_7();
			PlayerPrefs.SetInt("guide", 2);
			UIEventListener.Get(step_obj[2]).onClick -= OnClickButton;
			GameControl.instance.PauseGame(false);
		}
	}
	
	private void ShowStep_7()
	{	
		for(int i = 0; i < 3;i++)
		{
			tmpParents.Add(step_obj[i], step_obj[i].transform.parent);
			step_obj[i].transform.parent = step_7.transform;
			UIWidget ui = step_obj[i].GetComponentInChildren<UISprite>();
			ui.depth = 10;
			ui.ParentHasChanged();
		}
		
		for (int i = 0; i < 3; i++)
		{
			UIWidget[] uiWidgets = step_obj[i].GetComponentsInChildren<UIWidget>();
			for (int j = 0; j < uiWidgets.Length ; j++)
			{
				uiWidgets[j].ParentHasChanged();
			}
		}
	}
	
	private void RemoveStep_7()
	{
		GameObject guideControl = uiroot.GetComponentInChildren<GuideControl3>().gameObject;
		// Destroy takes effect at the end of the frame, so the loop below still runs.
		Destroy(guideControl);
		for (int i = 0; i < 3; i++)
		{
			step_obj[i].transform.parent = tmpParents[step_obj[i]];
			UIWidget ui = step_obj[i].GetComponentInChildren<UISprite>();
			ui.depth = 2;
			ui.ParentHasChanged();
			tmpParents.Remove(step_obj[i]);
		}
	}
}
