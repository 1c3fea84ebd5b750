// Replacement for NGUI's UIWidget, UILabel, UISprite, UISpriteAnimation, UISlider, UIInput and UIPopupList:
// state only, no rendering. Written from this project's callers.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int depth;
	[SerializeField] Transform mAnchor;
	[SerializeField] Vector3 mAnchorOffset;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	// No atlas here: pixel-perfect means whole-pixel positions.
	public void MakePixelPerfect() {
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}

	// Follows the target every frame, centred in the given edge offsets.
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top) {
		mAnchor = go == null ? null : go.transform;
		mAnchorOffset = new Vector3((left + right) * 0.5f, (bottom + top) * 0.5f, 0f);
		UpdateAnchor();
	}

	// No panels to re-register with; an anchored widget re-places itself under its new parent.
	public void ParentHasChanged() {
		UpdateAnchor();
	}

	void UpdateAnchor() {
		if (mAnchor == null) return;
		transform.position = mAnchor.position;
		transform.localPosition += mAnchorOffset;
	}

	void Update() {
		UpdateAnchor();
	}
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName = "";
}

// Flips the UISprite beside it through the frame names (there is no atlas to search by prefix),
// on real time while enabled; without loop it stays on the last frame.
public class UISpriteAnimation : MonoBehaviour {
	public int framesPerSecond = 30;
	public bool loop = true;
	public string[] frames = new string[0];
	int mIndex;
	float mNext;

	void Update() {
		if (frames.Length == 0 || framesPerSecond <= 0 || RealTime.time < mNext) return;
		if (mIndex >= frames.Length) {
			if (!loop) { enabled = false; return; }
			mIndex = 0;
		}
		GetComponent<UISprite>().spriteName = frames[mIndex++];
		mNext = RealTime.time + 1f / framesPerSecond;
	}
}

public class UISlider : MonoBehaviour {
	[SerializeField] float mValue;

	public float value {
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIInput : MonoBehaviour {
	public UILabel label;
	[SerializeField] string mValue = "";

	public string value {
		get { return mValue; }
		set {
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}

// No scene here holds a popup list, so current (the list whose choice is being handled) stays null.
public class UIPopupList : MonoBehaviour {
	public static UIPopupList current;
	public string value;
}
