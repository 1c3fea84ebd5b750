// Replacement for NGUI's UITweener, TweenPosition, TweenAlpha, AnimationOrTween.Direction and
// RealTime: tweens run on real time (unaffected by Time.timeScale) while enabled and fire onFinished.
// Written from this project's callers.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween {
	public enum Direction { Reverse = -1, Forward = 1 }
}

public static class RealTime {
	public static float time { get { return Time.realtimeSinceStartup; } }
}

public abstract class UITweener : MonoBehaviour {
	// The tween whose onFinished is running.
	public static UITweener current;

	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor, mDir = 1f, mLast;
	bool mStarted;

	public AnimationOrTween.Direction direction {
		get { return mDir < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
	}

	protected void OnEnable() {
		mLast = RealTime.time;
	}

	// The first frame after a reset starts the clock; a tween that passes its end stops, then runs
	// onFinished, which may play it again.
	protected void Update() {
		float now = RealTime.time, dt = mStarted ? now - mLast : 0f;
		mStarted = true;
		mLast = now;
		mFactor += mDir * (duration > 0f ? dt / duration : 1f);
		if (duration <= 0f || mFactor > 1f || mFactor < 0f) {
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			enabled = false;
			UITweener before = current;
			current = this;
			EventDelegate.Execute(onFinished);
			current = before;
		} else {
			OnUpdate(mFactor);
		}
	}

	// NGUI's Play steps the tween at once: played from its own onFinished toward the end it stands at,
	// it stops there without finishing again.
	public void Play(bool forward = true) {
		mDir = forward ? 1f : -1f;
		enabled = current != this || mFactor != (forward ? 1f : 0f);
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	// Back to the start of the current direction: from for forward, to for reverse.
	public void ResetToBeginning() {
		mStarted = false;
		mFactor = mDir < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void OnUpdate(float factor) {
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float factor) {
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
	}
}
