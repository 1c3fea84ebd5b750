using UnityEngine;

/// <summary>
/// A health bar: the player's and the boss's on the screen, or a monster's own over its head.
/// </summary>
public class HealthBar : MonoBehaviour {

	public UISlider slider;

	/// <summary>
	/// 0 to 1; an overkill below 0 shows as empty.
	/// </summary>
	public float value{
		get{ return slider.value; }
		set{ slider.value = Mathf.Clamp01(value); }
	}

	public void Show(){
		gameObject.SetActive(true);
	}
}
