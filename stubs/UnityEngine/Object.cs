// Stand-in for the Unity engine (UnityEngine): Object (null semantics, Destroy, Instantiate with reference remapping), SerializeField, SendMessageOptions. Written for this project's callers; no renderer, no sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => objectName;
		internal virtual void SetName(string value) => objectName = value;

		static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object other) => other == null ? IsNull(this) : other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) { if ((object)obj != null) EngineHost.ScheduleDestroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if ((object)go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type) => EngineHost.objects.Where(g => g.activeInHierarchy)
			.SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(c => type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)).Cast<Object>())
			.ToArray();

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			// Passing a Component throws an InvalidCastException here, while Unity clones that
			// component's whole GameObject and returns the copied component.
			var src = (GameObject)original; // the game copies only GameObjects
			var map = new Dictionary<Object, Object>();
			EngineHost.BeginDefer();
			try
			{
				GameObject root = CopyTree(src, null, map);
				root.name = src.name + "(Clone)";
				root.transform.localPosition = src.transform.position;
				root.transform.localRotation = src.transform.rotation;
				foreach (var pair in map)
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map, 0);
				return root;
			}
			finally { EngineHost.EndDefer(); }
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, EngineHost.prefabDepth > 0) { tag = src.tag };
			go.selfActive = src.selfActive;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform, st = src.transform;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			t.localPos = st.localPos; t.localRot = st.localRot; t.localScl = st.localScl;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = go.AttachNew(c.GetType());
			foreach (Transform child in st.children) CopyTree(child.gameObject, t, map);
			return go;
		}

		// Unity's serialization rules: public or [SerializeField] fields (every field of the engine's own
		// components), no [NonSerialized]; Objects remapped into the copy, arrays, lists and [Serializable]
		// classes copied by value; anything else keeps the new instance's initialiser.
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (; type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Auto-property backing fields are always skipped, even when marked [field:
					// SerializeField], which Unity does serialize.
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) && type.Namespace != "UnityEngine") continue;
					if (TryCopy(f.GetValue(from), f.FieldType, map, depth, out object v)) f.SetValue(to, v);
				}
		}

		static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = value;
			// A null array, list or [Serializable] class field stays null in the copy here, while
			// Unity's serializer gives the copy an empty collection or a new instance.
			if (value == null) return Serializable(type);
			if (value is Object o) { if (map.TryGetValue(o, out Object m)) result = m; return true; }
			if (type.IsValueType || value is string) return true;
			if (depth > 7) return false;
			// Arrays and lists whose elements are themselves arrays or lists are copied here,
			// while Unity's serializer skips such nested collections.
			if (value is Array arr && Serializable(type.GetElementType()))
			{
				Array copy = Array.CreateInstance(type.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) { TryCopy(arr.GetValue(i), type.GetElementType(), map, depth + 1, out object e); copy.SetValue(e, i); }
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Serializable(type.GetGenericArguments()[0]))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)value) { TryCopy(e, type.GetGenericArguments()[0], map, depth + 1, out object c); list.Add(c); }
				result = list;
				return true;
			}
			if (!Serializable(type) || type.IsArray || type.IsGenericType) return false;
			object copyObj = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, copyObj, value.GetType(), map, depth + 1);
			result = copyObj;
			return true;
		}

		static bool Serializable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
			|| (t.IsArray && Serializable(t.GetElementType()))
			|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]))
			|| (t.IsClass && !t.IsGenericType && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public enum SendMessageOptions { DontRequireReceiver }
}
