/*
 * Runs the stage-select part of the guide: Stage_1 is lifted into the step_5 overlay at start, and
 * clicking it restores it, hides step_5 and after 0.45 seconds lifts Button_startGame into step_6;
 * clicking that restores it and hides step_6. Lifting stores the original parent in tmpParents and
 * sets sprite depth 10, and restoring puts back the parent and depth 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideControl2 : MonoBehaviour {
	public GameObject step_5;
	private GameObject stage_1;
	public GameObject step_6;
	private GameObject button_start;
	private Dictionary<GameObject, Transform> tmpParents = new Dictionary<GameObject, Transform>();

	private UITweener tweener_info;

	void Start () {
		stage_1 = GameObject.Find("Stage_1");
		button_start = GameObject.Find("Button_startGame");
		tweener_info = GameObject.Find("Panel_info").GetComponent<UITweener>();
		
		ShowStep_5();
		
		UIEventListener.Get(stage_1).onClick += OnClickButton;
		UIEventListener.Get(button_start).onClick += OnClickButton;
	}
	
	private void OnClickButton(GameObject go)
	{
		if(go == stage_1)
		{
			RemoveStep_5();
			step_5.SetActive(false);
			// Each handler removes itself, so a second click on the same object does nothing here.
			UIEventListener.Get(stage_1).onClick -= OnClickButton;
			
			// Invoke finds ShowStep_6 by name, so this string must match that method's name.
			Invoke("ShowStep_6", 0.45f);
		}
		else if(go == button_start)
		{
			RemoveStep_6();
			step_6.SetActive(false);
			UIEventListener.Get(button_start).onClick -= OnClickButton;
		}
	}
	
	private void ShowStep_5()
	{
		
		tmpParents.Add(stage_1, stage_1.transform.parent);
		stage_1.transform.parent = step_5.transform;
		UIWidget ui = stage_1.GetComponentInChildren<UISprite>();
		ui.depth = 10;
		ui.ParentHasChanged();
		
	}
	
	private void RemoveStep_5()
	{
		
		stage_1.transform.parent = tmpParents[stage_1];
		UIWidget ui = stage_1.GetComponentInChildren<UISprite>();
		ui.depth = 2;
		ui.ParentHasChanged();
		tmpParents.Remove(stage_1);
	}
	
	private void ShowStep_6()
	{
		step_6.SetActive(true);
		tmpParents.Add(button_start, button_start.transform.parent);
		button_start.transform.parent = step_6.transform;
		UIWidget ui = button_start.GetComponentInChildren<UISprite>();
		ui.depth = 10;
		ui.ParentHasChanged();
		// Every child widget of the start button is refreshed, not only the one sprite whose depth
		// changed.
		UIWidget[] uiWidgets = button_start.GetComponentsInChildren<UIWidget>();
		for (int j = 0; j < uiWidgets.Length ; j++)
		{
			uiWidgets[j].ParentHasChanged();
		}
	}
	
	private void RemoveStep_6()
	{
		button_start.transform.parent = tmpParents[button_start];
		UIWidget ui = button_start.GetComponentInChildren<UISprite>();
		ui.depth = 2;
		ui.ParentHasChanged();
		tmpParents.Remove(button_start);
	}
}
