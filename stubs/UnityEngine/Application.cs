// Stand-in for the Unity engine (UnityEngine): Application (scene loading, Quit), AsyncOperation, Debug. Written for this project's callers; no renderer, no sound output.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
		public static void LoadLevel(string name) => EngineHost.pendingLevel = name;
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation { scene = levelName };
			EngineHost.operations.Add(op);
			return op;
		}
		public static void Quit() => EngineHost.QuitRequested = true;
	}

	// A level load rises to 0.9 over frames and waits there until allowSceneActivation; any other
	// operation is done at the next frame.
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		public bool allowSceneActivation { get; set; } = true;

		internal void Tick()
		{
			if (scene != null && progress < 0.9f) { progress = Math.Min(0.9f, progress + 0.3f); return; }
			if (scene != null && !allowSceneActivation) return;
			EngineHost.operations.Remove(this);
			if (scene != null) EngineHost.LoadScene(scene);
			progress = 1f;
			isDone = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => EngineHost.Write(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => EngineHost.Write("Warning: " + (message ?? "Null"));
		public static void LogError(object message) => EngineHost.Write("Error: " + (message ?? "Null"));
		public static void LogException(Exception exception) => EngineHost.Write("Exception: " + exception);
	}
}
