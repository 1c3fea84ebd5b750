// Stand-in for the Unity engine (UnityEngine): Component and Behaviour (enabled), with the Unity 4 shortcut property rigidbody2D. Written for this project's callers; no renderer, no sound output.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		internal override string GetName() => go.name;
		internal override void SetName(string value) => go.name = value;

		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
		public Rigidbody2D rigidbody2D => go.rigidbody2D;
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour mb) EngineHost.EnabledChanged(mb); }
		}
	}
}
