/*
 * Moves a joystick knob graphic. While the EasyJoystick moves, the local position is the joystick
 * axis scaled by radius; on move end the knob snaps back to the local origin.
 */
using UnityEngine;

public class TouchPoint : MonoBehaviour
{
	public float radius;

	Transform tran;

	void Start()
	{
		tran = transform;
		EasyJoystick.On_JoystickMove += HandleEasyJoystickOn_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += HandleEasyJoystickOn_JoystickMoveEnd;
	}

	/// <summary>
	/// The joystick events are static, so the handlers are removed when this object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		EasyJoystick.On_JoystickMove -= HandleEasyJoystickOn_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= HandleEasyJoystickOn_JoystickMoveEnd;
	}

	private void HandleEasyJoystickOn_JoystickMoveEnd( MovingJoystick move )
	{
		tran.localPosition = Vector3.zero;
	}

	private void HandleEasyJoystickOn_JoystickMove( MovingJoystick move )
	{
		// Example: axis (0.5, -1) with radius 40 places the knob at (20, -40).
		tran.localPosition = new Vector3( move.joystickAxis.x, move.joystickAxis.y, 0f ) * radius;
	}
}
