/*
 * A confirmation popup that pauses the game while open; both buttons close it and unpause, and
 * only Yes starts the rampage bomb.
 */
using UnityEngine;

public class BombControl : MonoBehaviour {
	
	public void Show(){
		gameObject.SetActive(true);
		GameControl.instance.PauseGame(true);
	}

	public void ButtonYes(){
		gameObject.SetActive(false);
		GameControl.instance.PauseGame(false);
		EnergyBar.instance.StartRampageBomb(330);
	}

	public void ButtonNo(){
		gameObject.SetActive(false);
		GameControl.instance.PauseGame(false);
	}

}
