/*
 * Turns presses on this button into three static events: onShootStart on press, onShoot every
 * frame while held, and onShootEnd on release or on disable. None of them fire while
 * Time.timeScale is 0, so a release during a pause sends no end event.
 */
using UnityEngine;

public class ShootButton : MonoBehaviour
{
	public delegate void ShootEvent();

	public static ShootEvent onShoot;

	public static ShootEvent onShootEnd;

	public static ShootEvent onShootStart;

	private bool isPress;

	private void OnDestroy()
	{
		// Statics outlive the scene, so clearing them drops handlers of destroyed objects.
		onShoot = null;
		onShootEnd = null;
		onShootStart = null;
	}

	private void OnDisable()
	{
		// OnDisable runs before OnDestroy, so listeners get an end event before the delegates are
		// cleared.
		isPress = false;
		OnShootEndEvent();
	}

	private void OnPress( bool isPress )
	{
		this.isPress = isPress;
		if( isPress )
		{
			OnShootStartEvent();
		}
		else
		{
			OnShootEndEvent();
		}
	}

	private void Update()
	{
		if( isPress )
		{
			OnShootEvent();
		}
	}

	private void OnShootEvent()
	{
		if( Time.timeScale == 0f )
			return;
		if( onShoot != null )
		{
			onShoot();
		}
	}

	private void OnShootEndEvent()
	{
		if( Time.timeScale == 0f )
			return;
		if( onShootEnd != null )
		{
			onShootEnd();
		}
	}

	private void OnShootStartEvent()
	{
		if( Time.timeScale == 0f )
			return;
		if( onShootStart != null )
		{
			onShootStart();
		}
	}
}
