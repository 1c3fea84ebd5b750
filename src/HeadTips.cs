/*
 * Anchors a label around the player, shows it, and hides it again three seconds later.
 */
using UnityEngine;


public class HeadTips : MonoBehaviour {
	public static HeadTips instance;
	public UILabel label;

	void Awake () {
		instance = this;
	}
	
	void OnDestroy () {
		instance = null;
	}

	public void Show(){
		label.SetAnchor(PlayerManager.instance.gameObject, -140, 140, 140, 180);
		label.enabled = true;
		Invoke("Hide", 3);
	}
	
	public void Hide(){
		label.enabled = false;
	}
}
