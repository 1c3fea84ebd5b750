/*
 * Turns joystick input into rigidbody velocity, plus a walk or idle animation with one of eight
 * facings. While a target is locked and a shot is in progress, the facing set by the gun is kept
 * instead of following the stick.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

	public float speed;
	public float force;
	public int direction;
	public float eulerAngles;
	public DirAnimator animator;
	
	public bool shooting = false;
	public bool lockedTarget = false;
	
	void Start () {
	
		EasyJoystick.On_JoystickMove += HandleOn_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += HandleOn_JoystickMoveEnd;
	}

	void OnDestroy()
	{
		EasyJoystick.On_JoystickMove -= HandleOn_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= HandleOn_JoystickMoveEnd;
	}

	void HandleOn_JoystickMoveEnd (MovingJoystick move)
	{
		rigidbody2D.velocity = Vector2.zero;
		animator.SetAnim(0);
		animator.SetDirection(direction);
	}
	
	void HandleOn_JoystickMove (MovingJoystick move)
	{
		float joystickAxisX = move.joystickAxis.x;
		float joystickAxisY = move.joystickAxis.y;
		eulerAngles = move.Axis2Angle(false);
		
		
		if(joystickAxisX != 0 || joystickAxisY != 0)
		{
			animator.SetAnim(1);
			// The angle is used as radians, measured clockwise from up: sin feeds x and cos feeds
			// y.
			rigidbody2D.velocity = new Vector2(Mathf.Sin(eulerAngles), Mathf.Cos(eulerAngles)) * speed;
			// Ties z to y so that draw depth follows height on screen.
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y/100);
		
			
			// Uses the same eight sectors as FireGun. An angle of 0 gives (π + π/8)·4/π = 4.5, so
			// 4.
			direction = (int)((eulerAngles + Mathf.PI + Mathf.PI/8)/Mathf.PI*4) % 8;
			if(lockedTarget && shooting)
			{
				animator.SetDirection(animator.direction);
			}
			else
			{
				animator.SetDirection(direction);
			}
		}
	}
	
}
