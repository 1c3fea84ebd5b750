// Replacement for EasyTouch's EasyJoystick and MovingJoystick: no touch screen; the host holds the
// stick with Simulate(axis) and lets go with SimulateEnd() (host/GameHost.cs). Written from this
// project's callers.
using UnityEngine;

public class MovingJoystick {
	// -1..1 on each axis; up is +y.
	public Vector2 joystickAxis;

	// The stick's direction clockwise from up: radians, or degrees.
	public float Axis2Angle(bool inDegree) {
		float angle = Mathf.Atan2(joystickAxis.x, joystickAxis.y);
		return inDegree ? angle * Mathf.Rad2Deg : angle;
	}
}

// While held and enabled, fires On_JoystickMove every frame; letting go fires On_JoystickMoveEnd.
public class EasyJoystick : MonoBehaviour {
	public delegate void JoystickMoveHandler(MovingJoystick move);

	public static event JoystickMoveHandler On_JoystickMove, On_JoystickMoveEnd;

	[SerializeField] bool mEnable = true;
	bool mHeld;
	Vector2 mAxis;

	// Switching the stick off lets go of it.
	public bool enable {
		get { return mEnable; }
		set {
			mEnable = value;
			if (!value) SimulateEnd();
		}
	}

	// Host entry: the finger holds the stick at axis (longer than 1 is cut to 1); ignored while off.
	public void Simulate(Vector2 axis) {
		if (!mEnable) return;
		mHeld = true;
		mAxis = axis.magnitude > 1f ? axis.normalized : axis;
	}

	// Host entry: the finger leaves the stick.
	public void SimulateEnd() {
		if (!mHeld) return;
		mHeld = false;
		mAxis = Vector2.zero;
		if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(Move());
	}

	void Update() {
		if (mHeld && mEnable && On_JoystickMove != null) On_JoystickMove(Move());
	}

	MovingJoystick Move() {
		return new MovingJoystick { joystickAxis = mAxis };
	}
}
