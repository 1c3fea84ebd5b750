// Stand-in for the Unity engine (UnityEngine): EngineHost, the one entry beyond Unity's API: the player loop, scenes, prefabs, registries, messages. Written for this project's callers; no renderer, no sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Invocation { public MonoBehaviour owner; public string method; public float due, rate; public int frame; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
		internal static readonly List<WWW> downloads = new List<WWW>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> methodCache = new Dictionary<(Type, string, Type), MethodInfo>();
		internal static int prefabDepth;
		static int deferDepth;
		internal static string pendingLevel;

		public static string PrefsPath { get => PlayerPrefs.path; set => PlayerPrefs.path = value; }
		public static event Action<string> Log;
		public static bool QuitRequested { get; set; }
		public static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.destroyed).ToArray();

		internal static void Write(string line) => Log?.Invoke(line);

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void RegisterResource(string path, Object asset) => resources[path] = asset;
		public static void RegisterBundle(string url, AssetBundle bundle) => bundles[url] = bundle;
		public static void LoadFirstScene(string name) => LoadScene(name);

		// Builds an asset: it and everything made inside build stay out of the loop until instantiated.
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			prefabDepth++;
			try { var go = new GameObject(name); build?.Invoke(go); return go; }
			finally { prefabDepth--; }
		}

		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += deltaTime;
			// Unity also caps Time.deltaTime at Time.maximumDeltaTime after a long frame; here the
			// caller's deltaTime is only scaled, never capped, so a large step moves timers,
			// tweens and physics by the whole amount at once.
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;

			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
			foreach (WWW w in downloads.ToArray()) { downloads.Remove(w); w.Complete(); }
			foreach (AsyncOperation op in operations.ToArray()) op.Tick();
			RunStarts();
			// Physics advances once per step, by the scaled frame time, before Update. Unity
			// instead steps physics at a fixed interval, zero or more times a frame, each time
			// with FixedUpdate. This loop never sends FixedUpdate.
			Collider2D.Simulate(Time.deltaTime);
			CallAll("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.due > Time.time || i.frame >= Time.frameCount) continue;
				if (i.rate < 0) invokes.Remove(i); else { i.due += i.rate; i.frame = Time.frameCount; }
				MethodInfo m = FindMethod(i.owner.GetType(), i.method, null, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.owner, m, null);
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready) c.Advance();
			CallAll("LateUpdate");
			DestroyDue();
		}

		static void DestroyDue()
		{
			while (doomed.Count > 0) { Object o = doomed[0]; doomed.RemoveAt(0); DestroyNow(o); }
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parentT == null) DestroyNow(g);
			Resources.UnloadUnusedAssets();
			objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); operations.Clear(); downloads.Clear();
			scenes.Clear(); resources.Clear(); bundles.Clear(); doomed.Clear(); pending.Clear();
			prefabDepth = deferDepth = 0;
			pendingLevel = null;
			QuitRequested = false;
			Application.loadedLevelName = "";
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Collider2D.Reset();
			PlayerPrefs.Forget();
		}

		internal static void LoadScene(string name)
		{
			string key = scenes.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			if (key == null) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parentT == null && !g.keepOnLoad) DestroyNow(g);
			DestroyDue(); // what the old scene's OnDestroy asked to destroy goes with it
			Application.loadedLevelName = key;
			Time.timeSinceLevelLoad = 0;
			BeginDefer();
			try { scenes[key](); }
			finally { EndDefer(); }
		}

		// Awake/OnEnable wait while a scene or a copy is being built, then run in creation order.
		internal static void BeginDefer() => deferDepth++;
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			MonoBehaviour[] list = pending.ToArray();
			pending.Clear();
			foreach (MonoBehaviour mb in list)
				if (!mb.destroyed && mb.go.activeInHierarchy) Wake(mb);
		}

		internal static void Added(Component c)
		{
			components.Add(c);
			if (c is MonoBehaviour mb && c.go.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken && deferDepth > 0) { if (!pending.Contains(mb)) pending.Add(mb); return; }
			if (!mb.awoken) { mb.awoken = true; CallMessage(mb, "Awake"); }
			if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.go.activeInHierarchy) { mb.enableCalled = true; CallMessage(mb, "OnEnable"); }
		}

		static void Sleep(MonoBehaviour mb)
		{
			mb.StopAllCoroutines();
			if (mb.enableCalled) { mb.enableCalled = false; CallMessage(mb, "OnDisable"); }
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (go.isAsset || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy == active) { if (active) Wake(mb); else Sleep(mb); }
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.selfActive && go.activeInHierarchy == active) ActivationChanged(child.go, active);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.go == null || mb.go.isAsset || mb.destroyed || !mb.awoken || !mb.go.activeInHierarchy) return;
			if (mb.enabled) Wake(mb);
			else if (mb.enableCalled) { mb.enableCalled = false; CallMessage(mb, "OnDisable"); }
		}

		static void RunStarts()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && !mb.started && mb.awoken && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy)
					{
						mb.started = again = true;
						CallMessage(mb, "Start");
					}
			}
		}

		static void CallAll(string method)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb.started && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy)
					CallMessage(mb, method);
		}

		internal static void ScheduleDestroy(Object obj) => doomed.Add(obj);

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead."); return; }
			var dying = new List<Component>();
			if (obj is GameObject go) Collect(go, dying); else if (obj is Component c) dying.Add(c); else obj.destroyed = true;
			foreach (MonoBehaviour mb in dying.OfType<MonoBehaviour>()) if (!mb.go.isAsset) Sleep(mb);
			foreach (MonoBehaviour mb in dying.OfType<MonoBehaviour>()) if (mb.awoken) CallMessage(mb, "OnDestroy");
			foreach (Component c in dying)
			{
				c.go.components.Remove(c);
				if (c is Transform t) { t.parentT?.children.Remove(t); t.go.destroyed = true; }
				c.destroyed = true;
			}
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		static void Collect(GameObject go, List<Component> into)
		{
			if (go.destroyed) return;
			into.AddRange(go.components.Where(c => !(c is Transform)));
			foreach (Transform child in go.transform.children) Collect(child.go, into);
			into.Add(go.transform);
		}

		// Unity's message lookup: the most derived method of that name, any visibility, taking nothing
		// or the one argument.
		internal static MethodInfo FindMethod(Type type, string name, object arg, bool allowArg)
		{
			var key = (type, name, allowArg ? arg?.GetType() ?? typeof(void) : null);
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && !m.IsGenericMethodDefinition)
					.FirstOrDefault(m => m.GetParameters().Length == 0 || (allowArg && m.GetParameters().Length == 1 && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))));
			return methodCache[key] = found;
		}

		static void CallMessage(MonoBehaviour mb, string method)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, null, false);
			if (m != null) Call(mb, m, null);
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				// Any message whose method returns an IEnumerator starts a coroutine here, Update
				// and LateUpdate included. Unity accepts coroutines for Start and event messages,
				// but reports an error for an Update written as one.
				if (m.Invoke(mb, args) is IEnumerator routine && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}

		internal static void Send(GameObject[] targets, string method, object arg)
		{
			foreach (GameObject go in targets)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (mb.destroyed) continue;
					MethodInfo m = FindMethod(mb.GetType(), method, arg, true);
					if (m != null) Call(mb, m, arg);
				}
			}
		}
	}
}
