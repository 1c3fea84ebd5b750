/*
 * Restarts the attached tween from its beginning each time the pool reuses this object.
 */
using UnityEngine;

public class ResetAlpha : MonoBehaviour {

	UITweener _tw;
	UITweener tw
	{
		get
		{
			if(!_tw)
				_tw = GetComponent<UITweener>();
			return _tw;
		}
	}
	void OnSpawned()
	{
		tw.ResetToBeginning();
		tw.PlayForward();
	}
}
