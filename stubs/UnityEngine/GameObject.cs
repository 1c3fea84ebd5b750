// Stand-in for the Unity engine (UnityEngine): GameObject (activation, components, messages, Find by name and tag). Written for this project's callers; no renderer, no sound output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset, selfActive = true, keepOnLoad;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, EngineHost.prefabDepth > 0) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			if (!asset) EngineHost.objects.Add(this);
			transform = new Transform();
			Attach(transform);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
		/// is assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == selfActive) return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) EngineHost.ActivationChanged(this, !was);
		}

		void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (!isAsset) EngineHost.Added(c);
		}

		internal Component AttachNew(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AttachNew(typeof(T));
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault(c => !c.destroyed);

		IEnumerable<GameObject> Tree()
		{
			if (!activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree()) yield return g;
		}
		public T GetComponentInChildren<T>() where T : Component => Tree().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		public T[] GetComponentsInChildren<T>() where T : Component => Tree().SelectMany(g => g.components.OfType<T>().Where(c => !c.destroyed)).ToArray();

		// The game always sends with DontRequireReceiver: a message nobody takes is no error.
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => EngineHost.Send(new[] { this }, methodName, value);

		public Collider collider => GetComponent<Collider>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			bool rooted = name.StartsWith("/");
			return EngineHost.objects.FirstOrDefault(g => g.activeInHierarchy && Matches(g.transform, path, path.Length - 1, rooted));
		}
		static bool Matches(Transform t, string[] path, int i, bool rooted)
		{
			if (t.name != path[i]) return false;
			if (i == 0 || (i == 1 && rooted)) return !rooted || t.parentT == null;
			return t.parentT != null && Matches(t.parentT, path, i - 1, rooted);
		}
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws an
		/// exception for a tag missing from its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}
}
