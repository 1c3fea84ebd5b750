/*
 * Shows a direction arrow while the EasyJoystick is moved and hides the sprite when the move ends.
 * During a move it rotates this transform about z to the negated joystick angle.
 */
using UnityEngine;

public class DirPointer : MonoBehaviour
{
	public UISprite sprite;

	Transform tran;

	void Start()
	{
		tran = transform;
		EasyJoystick.On_JoystickMove += HandleEasyJoystickOn_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += HandleEasyJoystickOn_JoystickMoveEnd;
	}

	/// <summary>
	/// The joystick events are static, so these handlers must be removed here or the events keep
	/// holding this destroyed object.
	/// </summary>
	void OnDestroy()
	{
		EasyJoystick.On_JoystickMove -= HandleEasyJoystickOn_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= HandleEasyJoystickOn_JoystickMoveEnd;
	}

	private void HandleEasyJoystickOn_JoystickMove( MovingJoystick move )
	{
		sprite.enabled = true;
		tran.localEulerAngles = new Vector3( 0, 0, -move.Axis2Angle( true ) );
	}

	private void HandleEasyJoystickOn_JoystickMoveEnd( MovingJoystick move )
	{
		sprite.enabled = false;
	}
}
