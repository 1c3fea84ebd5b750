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
	}

	// A registered player (as Register leaves the save) with the starting purse.
	public static Play Registered(params (string key, object value)[] saved) =>
		new Play(new (string, object)[] { ("firstrun", 1), ("nickname", "Hero"), ("avatar", 0), ("role_sprite", WWW.EscapeURL("男1")),
			("jewel", 50), ("gold", 5000), ("material_1", 5), ("physical", 50), ("guide", 1) }.Concat(saved).ToArray());

	// A registered player on the main menu, in the bag, on the chapter map.
	public static Play ToMain(params (string key, object value)[] saved) => Registered(saved).Main();

	public static Play ToBag(params (string key, object value)[] saved) {
		Play play = ToMain(saved);
		play.Run("tap Button_bag");
		return play;
	}

	public static Play ToChapters(params (string key, object value)[] saved) => ToMain(saved).Chapters();

	// On into stage n (on its way to Game2D), random numbers seeded with n before the start's
	// loading screen draws from them.
	public static Play ToStage(int n, params (string key, object value)[] saved) {
		Play play = Registered(saved);
		UnityEngine.Random.seed = n;
		play.Main().Chapters().Run("tap Stage_" + n, "wait 1", "tap Button_startGame");
		return play;
	}

	Play Main() {
		Assert.Contains("scene: Main", Run("wait 2"));
		return this;
	}

	Play Chapters() {
		Run("tap button_model2", "wait 3");
		Assert.Equal("Chapters", Application.loadedLevelName);
		return this;
	}

	public string Run(params string[] lines) => string.Concat(lines.Select(Host.Run));

	public bool Shows(string name) => Run("show " + name).Contains(name + " active");

	public void Until(Func<bool> done, string step = "wait 0.04") {
		for (int i = 0; !done(); i++) {
			Assert.True(i < 3000, "timed out");
			Run(step);
		}
	}

	public static int Pref(string key) => PlayerPrefs.GetInt(key, 0);
}
