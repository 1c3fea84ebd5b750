// Replacement for NGUI's EventDelegate, UIButton, UIEventListener and UICamera's input state: no
// cameras or raycasts; the host delivers OnPress/OnClick/OnDrag... messages, as host/GameHost.cs does.
// Written from this project's callers.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// A callback, or a target behaviour and the name of one of its methods without parameters.
[Serializable]
public class EventDelegate {
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	Callback mCallback;

	EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) {
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute() {
		if (mCallback != null) {
			mCallback();
		} else if (target != null && !string.IsNullOrEmpty(methodName)) {
			MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
			else m.Invoke(target, null);
		}
	}

	// Runs a copy of the list, so callbacks may add to it.
	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}

	// The same callback is added only once.
	public static void Add(List<EventDelegate> list, Callback callback) {
		if (list.Exists(d => d.mCallback == callback)) return;
		list.Add(new EventDelegate(callback));
	}
}

public class UIButton : MonoBehaviour {
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// A disabled button also turns its collider off, so it takes no taps.
	public bool isEnabled {
		get {
			Collider c = GetComponent<Collider>();
			return enabled && (c == null || c.enabled);
		}
		set {
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else enabled = value;
		}
	}

	void OnClick() {
		if (!isEnabled) return;
		UIButton before = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = before;
	}
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() {
		if (onClick != null) onClick(gameObject);
	}

	void OnPress(bool isPressed) {
		if (onPress != null) onPress(gameObject, isPressed);
	}

	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

// The touch state NGUI's event system keeps; set by the host while it delivers a drag.
public static class UICamera {
	// The object under the finger: a drag ends over it.
	public static GameObject hoveredObject;
	// The object receiving the drag messages; a cloneOnDrag item replaces itself with its clone.
	public static GameObject draggedObject;
}
