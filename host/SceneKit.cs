using System;
using UnityEngine;

// Small helpers to build scenes and prefabs in code: objects, NGUI widgets, tappable buttons.
public static class SceneKit {

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component {
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	public static UILabel Label(GameObject parent, string name, string text = "") {
		return Add<UILabel>(Obj(name, parent), l => l.text = text);
	}

	public static UISprite Sprite(GameObject parent, string name, string spriteName = "") {
		return Add<UISprite>(Obj(name, parent), s => s.spriteName = spriteName);
	}

	// A tappable object: sprite, BoxCollider, and a UIButton when asked.
	public static GameObject Button(GameObject parent, string name, string spriteName = "", bool uiButton = false) {
		GameObject go = Sprite(parent, name, spriteName).gameObject;
		Add<BoxCollider>(go);
		if (uiButton) Add<UIButton>(go);
		return go;
	}

	public static UISlider Slider(GameObject parent, string name, float value = 0) {
		return Add<UISlider>(Obj(name, parent), s => s.value = value);
	}

	// Tweens are added disabled (they play when a script starts them) unless play is true.
	public static T Tween<T>(GameObject go, float duration, Action<T> set = null, bool play = false) where T : UITweener {
		T t = Add<T>(go, x => x.duration = duration);
		if (set != null) set(t);
		t.enabled = play;
		return t;
	}

	// A panel parked below the screen and the tween that slides it up into place.
	public static UITweener Slide(GameObject panel, float duration) {
		panel.transform.localPosition = new Vector3(0, -720, 0);
		return Tween<TweenPosition>(panel, duration, t => { t.from = panel.transform.localPosition; t.to = Vector3.zero; });
	}

	public static void OnClick(GameObject button, EventDelegate.Callback call) {
		EventDelegate.Add(button.GetComponent<UIButton>().onClick, call);
	}

	public static T[] Each<T>(int count, Func<int, T> make) {
		T[] a = new T[count];
		for (int i = 0; i < count; i++) a[i] = make(i);
		return a;
	}

	// "a/b/c" below root; null when missing.
	public static GameObject Child(GameObject root, string path) {
		Transform t = root.transform.Find(path);
		return t == null ? null : t.gameObject;
	}

	// An asset GameObject (outside the loop); registered for Resources.Load when a path is given.
	public static GameObject Prefab(string name, Action<GameObject> build, string resourcePath = null) {
		GameObject go = EngineHost.Prefab(name, build);
		if (resourcePath != null) EngineHost.RegisterResource(resourcePath, go);
		return go;
	}
}
