/*
 * Pulsing warning overlay. Each time the alpha tween finishes, from and to are swapped and it
 * replays. It stops only when cancelable is set and the tween ends at alpha 0.
 */
using UnityEngine;

public class WarningControl : MonoBehaviour
{
	public UISprite sprite;
	public TweenAlpha tw;

	private bool cancelable;

	private void Start()
	{
		EventDelegate.Add( tw.onFinished, OnTweenFinished );
	}

	public void Show()
	{
		// Repeated Show calls restart the one-second minimum before Hide or the timer can stop the
		// pulsing.
		CancelInvoke( "ResetCancel" );
		cancelable = false;
		tw.PlayForward();
		Invoke( "ResetCancel", 1f );
	}

	public void Hide()
	{
		ResetCancel();
	}

	private void ResetCancel()
	{
		cancelable = true;
	}

	private void OnTweenFinished()
	{
		if( cancelable && tw.to == 0f )
		{
			tw.ResetToBeginning();
			sprite.alpha = 0f;
		}
		else
		{
			float temp = tw.to;
			tw.to = tw.from;
			tw.from = temp;
			tw.ResetToBeginning();
			tw.PlayForward();
		}

	}
}
