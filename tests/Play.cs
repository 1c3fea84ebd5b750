using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host, as the start command does, on a save of its own; the saved keys
// given are written before the start, as a phone's earlier play would have left them.
public sealed class Play {

	public readonly GameHost Host;
	public readonly string Startup;

	public Play(params (string key, object value)[] saved) : this(null, saved) { }

	// server: the game server's "HOST:PORT", as the host's --server option.
	public Play(string server, params (string key, object value)[] saved) {
		string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		EngineHost.Reset();
		EngineHost.PrefsPath = prefs;
		foreach (var (key, value) in saved) {
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else if (value is float f) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, (string)value);
		}
		Host = new GameHost(prefs, server);
		Startup = Host.Startup;
	}

	// A registered player (as Register leaves the save) with the starting purse.
	public static Play Registered(params (string key, object value)[] saved) =>
		new Play(new (string, object)[] { ("firstrun", 1), ("nickname", "Hero"), ("avatar", 0), ("role_sprite", WWW.EscapeURL("男1")),
			("jewel", 50), ("gold", 5000), ("material_1", 5), ("physical", 50), ("guide", 1) }.Concat(saved).ToArray());

	public string Run(params string[] lines) => string.Concat(lines.Select(Host.Run));

	public static int Pref(string key) => PlayerPrefs.GetInt(key, 0);
}
