// Stand-in for the Unity engine (UnityEngine): MonoBehaviour with Invoke by name and coroutines on game time. Written for this project's callers; no renderer, no sound output.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, enableCalled;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate, frame = Time.frameCount });
		public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!go.activeInHierarchy || go.isAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine };
			EngineHost.coroutines.Add(co);
			co.Advance();
			return co;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineHost.coroutines.Where(c => c.owner == (object)this).ToArray()) c.Finish();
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
			if (y is IEnumerator nested) y = owner.StartCoroutine(nested);
			wait = y;
		}

		internal void Finish()
		{
			done = true;
			EngineHost.coroutines.Remove(this);
		}
	}
}
