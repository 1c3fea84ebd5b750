/*
 * Scene-wide tip banner reached through the static instance. Show plays the tween forward and
 * reverses it two seconds later, and a new Show cancels the pending hide.
 */
using UnityEngine;

public class TipsController : MonoBehaviour
{
	public static TipsController instance;

	public UILabel label;
	public UITweener tw;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public void Show( string text )
	{
		CancelInvoke( "Hide" );
		label.text = text;
		tw.PlayForward();
		Invoke( "Hide", 2 );
	}

	private void Hide()
	{
		tw.PlayReverse();
	}
}
