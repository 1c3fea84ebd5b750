// Replacement for 2D Toolkit's tk2dSprite, tk2dClippedSprite and tk2dSpriteAnimator: sprite state only,
// no rendering; clips are a frame count and a rate that play out on game time. Written from this
// project's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = Color.white;
	// No sprite collection here: a sprite is known by its name.
	public string spriteName = "";

	public void SetSprite(string name) {
		spriteName = name;
	}
}

public class tk2dSprite : tk2dBaseSprite {
}

// Shows the part of the sprite between clipBottomLeft and clipTopRight (0-1 of its size).
public class tk2dClippedSprite : tk2dBaseSprite {
	public Vector2 clipBottomLeft = new Vector2(0f, 0f);
	public Vector2 clipTopRight = new Vector2(1f, 1f);

	public Rect ClipRect {
		set {
			clipBottomLeft = new Vector2(value.x, value.y);
			clipTopRight = new Vector2(value.x + value.width, value.y + value.height);
		}
	}
}

[Serializable]
public class tk2dSpriteAnimationClip {
	public enum WrapMode { Loop, Once }

	public string name = "";
	public int frameCount = 10;
	public float fps = 20f;
	public WrapMode wrapMode = WrapMode.Once;
}

// The clips an animator can play; the host fills them in like the inspector.
[Serializable]
public class tk2dSpriteAnimation {
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();

	// A clip the host did not describe gets the defaults: 10 frames at 20 fps, played once (0.5 s).
	public tk2dSpriteAnimationClip GetClipByName(string name) {
		tk2dSpriteAnimationClip clip = clips.Find(c => c.name == name);
		if (clip == null) {
			clip = new tk2dSpriteAnimationClip { name = name };
			clips.Add(clip);
		}
		return clip;
	}
}

// Plays one clip at a time on game time; a Once clip stops on its last frame.
public class tk2dSpriteAnimator : MonoBehaviour {
	public tk2dSpriteAnimation Library = new tk2dSpriteAnimation();

	tk2dSpriteAnimationClip mClip;
	float mTime;
	bool mPlaying;

	// The library's first clip.
	tk2dSpriteAnimationClip DefaultClip {
		get { return Library.clips.Count > 0 ? Library.clips[0] : Library.GetClipByName("default"); }
	}

	bool IsPlaying(string name) {
		return mPlaying && mClip.name == name;
	}

	// Goes on with the clip if it is already playing.
	public void Play(string name) {
		if (!IsPlaying(name)) PlayFrom(Library.GetClipByName(name), 0f);
	}

	// The current clip (else the default one), from the start unless it is playing.
	public void Play() {
		if (!mPlaying) PlayFrom(0f);
	}

	public void PlayFrom(float clipStartTime) {
		PlayFrom(mClip ?? DefaultClip, clipStartTime);
	}

	public void PlayFromFrame(int frame) {
		tk2dSpriteAnimationClip clip = mClip ?? DefaultClip;
		PlayFrom(clip, frame / clip.fps);
	}

	void PlayFrom(tk2dSpriteAnimationClip clip, float time) {
		mClip = clip;
		mTime = time;
		mPlaying = true;
	}

	public void Stop() {
		mPlaying = false;
	}

	public void StopAndResetFrame() {
		mPlaying = false;
		mTime = 0f;
	}

	void Update() {
		if (!mPlaying) return;
		mTime += Time.deltaTime;
		if (mClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && mTime * mClip.fps >= mClip.frameCount) {
			mTime = mClip.frameCount / mClip.fps;
			mPlaying = false;
		}
	}
}
