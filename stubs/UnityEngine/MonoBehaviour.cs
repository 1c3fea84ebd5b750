// Stand-in for the Unity engine (UnityEngine): MonoBehaviour with Invoke by name and coroutines on game time. Written for this project's callers; no renderer, no sound output.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, enableCalled;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate, frame = Time.frameCount });
		public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.owner == (object)this);
		public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
		public bool IsInvoking() => EngineHost.invokes.Any(i => i.owner == (object)this);
		public bool IsInvoking(string methodName) => EngineHost.invokes.Any(i => i.owner == (object)this && i.method == methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName, value, true);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Begin((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
		}
		internal Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!go.activeInHierarchy || go.isAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine, method = methodName };
			EngineHost.coroutines.Add(co);
			co.Advance();
			return co;
		}
		public void StopCoroutine(string methodName) => Stop(c => c.method == methodName);
		public void StopCoroutine(IEnumerator routine) => Stop(c => c.routine == routine);
		public void StopCoroutine(Coroutine routine) => Stop(c => c == routine);
		public void StopAllCoroutines() => Stop(c => true);
		void Stop(Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in EngineHost.coroutines.Where(c => c.owner == (object)this && which(c)).ToArray()) c.Finish();
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		object wait;
		float waitUntil;
		int frame;

		internal bool Ready => wait switch
		{
			WaitForSeconds _ => Time.frameCount > frame && Time.time >= waitUntil,
			AsyncOperation op => op.isDone,
			WWW www => www.isDone,
			Coroutine c => c.done,
			_ => Time.frameCount > frame,
		};

		internal void Advance()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { Finish(); return; }
			object y = routine.Current;
			frame = Time.frameCount;
			if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
			if (y is IEnumerator nested) y = owner.Begin(nested, null);
			wait = y;
		}

		internal void Finish()
		{
			done = true;
			EngineHost.coroutines.Remove(this);
		}
	}
}
