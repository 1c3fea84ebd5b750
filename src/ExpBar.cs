using UnityEngine;
using System.Collections;

/// <summary>
/// The result screen's experience bar. PlayAdd fills it over one second of real time, raising
/// PlayerData's exp and level on the way, then sends onFinished.
/// </summary>
public class ExpBar : MonoBehaviour {

	public static ExpBar instance;

	public delegate void ExpEvent();
	public event ExpEvent onFinished;

	public UISlider slider;
	public UILabel label;
	/// <summary>
	/// The experience of the last PlayAdd.
	/// </summary>
	public int value;

	void Awake(){
		instance = this;
	}

	void OnDestroy(){
		instance = null;
	}

	public void PlayAdd(int exp){
		value = exp;
		// The saved figures, which may hold a bonus that PlayerData has not seen.
		PlayerData.instance.level = PlayerPrefs.GetInt("level", 1);
		PlayerData.instance.exp = PlayerPrefs.GetInt("exp", 0);
		UpdateBar();
		StartCoroutine(AddCoroutine(exp));
	}

	/// <summary>
	/// Yields before the first step, so onFinished comes after the caller has subscribed.
	/// </summary>
	IEnumerator AddCoroutine(int exp){
		float start = RealTime.time;
		int added = 0;
		do{
			yield return null;
			int step = (int)(exp * Mathf.Clamp01(RealTime.time - start)) - added;
			added += step;
			PlayerData.instance.exp += step;
			while(PlayerData.instance.exp >= PlayerData.instance.level_max_exp){
				PlayerData.instance.exp -= PlayerData.instance.level_max_exp;
				PlayerData.instance.level++;
			}
			UpdateBar();
		}while(added < exp);

		if(onFinished != null){
			onFinished();
		}
	}

	void UpdateBar(){
		label.text = "Lv." + PlayerData.instance.level;
		slider.value = (float)PlayerData.instance.exp / PlayerData.instance.level_max_exp;
	}
}
