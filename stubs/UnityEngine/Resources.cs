// Stand-in for the Unity engine (UnityEngine): Resources, TextAsset, AssetBundle and WWW (bundles from the host's registry, URL coding). Written for this project's callers; no renderer, no sound output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv" };
		static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (EngineHost.resources.TryGetValue(path, out Object asset) && asset && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string file = textExtensions.Select(e => Path.Combine(folder, path + e)).FirstOrDefault(File.Exists);
			if (file == null) return null;
			if (!texts.TryGetValue(file, out TextAsset text) || !text)
				texts[file] = text = new TextAsset(File.ReadAllText(file, Encoding.UTF8)) { name = Path.GetFileName(path) };
			return text;
		}
		public static AsyncOperation UnloadUnusedAssets()
		{
			texts.Clear();
			var op = new AsyncOperation();
			EngineHost.operations.Add(op);
			return op;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	// Holds named assets; the host builds one and registers it under its URL.
	public class AssetBundle : Object
	{
		internal readonly List<Object> assets;
		bool unloaded;
		public AssetBundle(params Object[] assets) { this.assets = assets.ToList(); }
		public Object Load(string name)
		{
			if (unloaded) { Debug.LogError("AssetBundle was unloaded: can't load " + name); return null; }
			return assets.FirstOrDefault(a => a && a.name == name);
		}
		public void Unload(bool unloadAllLoadedObjects)
		{
			unloaded = true;
			if (unloadAllLoadedObjects) foreach (Object a in assets) if (a) EngineHost.DestroyNow(a);
		}
	}

	// The download finishes at the next frame: a copy of the bundle registered under the URL (or, failing
	// that, under the same file name), else no bundle.
	public class WWW
	{
		readonly string url;
		public bool isDone { get; private set; }
		public AssetBundle assetBundle { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			EngineHost.downloads.Add(this);
		}

		internal void Complete()
		{
			string file = url.Substring(url.LastIndexOf('/') + 1);
			assetBundle = EngineHost.bundles.TryGetValue(url, out AssetBundle b) ? b
				: EngineHost.bundles.Where(p => p.Key.Substring(p.Key.LastIndexOf('/') + 1) == file).Select(p => p.Value).FirstOrDefault();
			if (assetBundle != null) assetBundle = new AssetBundle(assetBundle.assets.ToArray()); // each download is its own bundle
			isDone = true;
		}

		public static string EscapeURL(string s)
		{
			if (s == null) return null;
			var sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if (c == ' ') sb.Append('+');
				else if (b > 32 && b < 127 && "@&;:<>=?\"'/\\!#%+$,{}|^[]`".IndexOf(c) < 0) sb.Append(c);
				else sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
		public static string UnEscapeURL(string s)
		{
			if (s == null) return null;
			var bytes = new List<byte>();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '+') bytes.Add((byte)' ');
				else if (s[i] == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2])) { bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16)); i += 2; }
				else bytes.AddRange(Encoding.UTF8.GetBytes(s[i].ToString()));
			}
			return Encoding.UTF8.GetString(bytes.ToArray());
		}
	}
}
