using UnityEngine;
using Xunit;

// The first start seeds the purse and sends a new player through Register to the main menu.
public class StartTests {

	[Fact]
	public void NewPlayerRegistersAndReachesTheMainMenu() {
		Play play = new Play();
		Assert.Contains("scene: Register", play.Run("wait 2"));
		Assert.Equal(50, Play.Pref("jewel"));
		Assert.Equal(5000, Play.Pref("gold"));
		Assert.Equal(5, Play.Pref("material_1"));
		Assert.Equal(50, Play.Pref("physical"));

		play.Run("tap Button_ok");                            // no nickname yet: refused
		Assert.Contains("请输入昵称", play.Run("show Label_tips"));
		Assert.Equal("Register", Application.loadedLevelName);

		play.Run("type Input_nickname 小明 2", "tap Button_girl", "tap Button_ok", "wait 3");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(1, Play.Pref("firstrun"));
		Assert.Equal(1, Play.Pref("avatar"));
		Assert.Equal("女1", WWW.UnEscapeURL(PlayerPrefs.GetString("role_sprite")));
		Assert.Equal("小明 2", WWW.UnEscapeURL(PlayerPrefs.GetString("nickname")));
		Assert.Contains("label=\"小明 2\"", play.Run("show label_nickname"));
		Assert.Contains("label=\"1\"", play.Run("show label_level"));
		Assert.Contains("label=\"50\"", play.Run("show label_jewel"));
		Assert.Contains("label=\"5000\"", play.Run("show label_gold"));

		string prefs = EngineHost.PrefsPath;                  // the next start goes straight to Main
		GameHost again = new GameHost(prefs);
		Assert.Contains("scene: Main", again.Run("wait 3"));
	}
}
