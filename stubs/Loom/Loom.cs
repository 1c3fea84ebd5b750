// Replacement for Loom (main-thread dispatcher): actions queued from any thread run in the next
// Update of the one Loom object, which lives across scenes. Written from this project's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Loom : MonoBehaviour {
	static readonly List<Action> queued = new List<Action>();
	static Loom current;

	// Without a Loom placed in a scene, the first call makes one: as in Unity, only on the main thread.
	public static void QueueOnMainThread(Action action) {
		lock (queued) queued.Add(action);
		if (current == null) new GameObject("Loom").AddComponent<Loom>();
	}

	void Awake() {
		if (current != null) {
			Destroy(gameObject);
			return;
		}
		current = this;
		DontDestroyOnLoad(gameObject);
	}

	// Only the end of everything (EngineHost.Reset) destroys it: what was queued goes with it.
	void OnDestroy() {
		if (ReferenceEquals(current, this)) lock (queued) queued.Clear();
	}

	void Update() {
		Action[] run;
		lock (queued) {
			run = queued.ToArray();
			queued.Clear();
		}
		foreach (Action action in run) action();
	}
}
