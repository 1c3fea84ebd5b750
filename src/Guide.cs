/*
 * Adds the guide prefab under the UI Root object unless the PlayerPrefs key guide is 1.
 */
using UnityEngine;

public class Guide : MonoBehaviour {
	private GameObject uiRoot;
	public GameObject prefabs_guide;
	void Start () {	
		if(PlayerPrefs.GetInt("guide", 0) != 1)
		{
			uiRoot = GameObject.Find("UI Root");
			NGUITools.AddChild(uiRoot, prefabs_guide);
		}
	}
}
