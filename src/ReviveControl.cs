using UnityEngine;

/// <summary>
/// Opened by GameControl.GameEnd while the game is paused: revive at full health for gems, or give
/// up (as too few gems do) and see the results.
/// </summary>
public class ReviveControl : MonoBehaviour {

	public GameObject btRevive;
	public GameObject btGiveUp;
	public UILabel label;

	private int cost = 20;

	void Start(){
		UIEventListener.Get(btRevive).onClick = OnClickButton;
		UIEventListener.Get(btGiveUp).onClick = OnClickButton;
	}

	public void Show(){
		gameObject.SetActive(true);
		label.text = "花费" + cost + "宝石复活？（拥有" + PlayerPrefs.GetInt("jewel", 0) + "）";
	}

	void OnClickButton(GameObject go){
		GameControl gc = GameControl.instance;
		int jewel = PlayerPrefs.GetInt("jewel", 0);
		gameObject.SetActive(false);
		if(go == btRevive && jewel >= cost){
			PlayerPrefs.SetInt("jewel", jewel - cost);
			PlayerData.instance.jewel = jewel - cost;
			gc.eButton.SetActive(true);
			gc.nguiJoystick.SetActive(true);
			gc.rControl.pauseButton.SetActive(true);
			gc.PauseGame(false);
			PlayerManager.instance.health.GetMedicine();
			// A few seconds to get away from the monsters around.
			PlayerManager.instance.SetInvincible();
		}else{
			// Time runs again for the result screen and the scenes after it; only the input stays off.
			gc.PauseGame(false);
			gc.eJoystick.enable = false;
			gc.StopGame();
			PlayerManager.instance.Dead();
			gc.rControl.Show(false);
		}
	}
}
