using UnityEngine;
using System.Collections;

/// <summary>
/// The gold picked up in this battle, shown on goldLabel; the result screen counts its own gold
/// label up through SetGoldLabel2 and PlayAddGold.
/// </summary>
public class DataManager : MonoBehaviour {

	public static DataManager instance;

	public UILabel goldLabel;
	public int gold;

	private UILabel goldLabel2;

	void Awake(){
		instance = this;
	}

	void OnDestroy(){
		instance = null;
	}

	public void AddGold(int amount){
		gold += amount;
		goldLabel.text = gold.ToString();
	}

	public void SetGoldLabel2(UILabel label){
		goldLabel2 = label;
	}

	public void PlayAddGold(int amount){
		StartCoroutine(AddGoldCoroutine(amount));
	}

	/// <summary>
	/// Counts from 0 to amount in one second of real time, so it runs while the game is paused.
	/// </summary>
	IEnumerator AddGoldCoroutine(int amount){
		float start = RealTime.time;
		float t = 0;
		while(t < 1){
			goldLabel2.text = ((int)(amount * t)).ToString();
			yield return null;
			t = Mathf.Clamp01(RealTime.time - start);
		}
		goldLabel2.text = amount.ToString();
	}
}
