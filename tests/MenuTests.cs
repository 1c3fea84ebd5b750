/*
 * Checks the main menu by driving it with Play's commands. It covers the player's figures and
 * look, sound and exit, the endless mode's stamina cost, the character sheet, gift packs, server
 * notices, and the bag and friend tabs. Each test writes its save first, then compares what show
 * and list print, the saved prefs, and engine state such as AudioListener.volume. Payment goes
 * through BillingService.PayForTests, which is set only inside try blocks and reset in finally so
 * later tests stay unpaid. The notices test starts its own GameServer and stops it in finally.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using PathologicalGames;
using UnityEngine;
using Xunit;

// The main menu, its mode buttons, character sheet, tabs, gift packs, notices.
public class MenuTests {

	/// <summary>
	/// The look is saved URL-escaped, so it is unescaped before being compared with plain names.
	/// </summary>
	static string Look() => WWW.UnEscapeURL(PlayerPrefs.GetString("role_sprite"));

	[Fact]
	public void MainMenuShowsThePlayerAndSwitchesLookSoundAndExit() {
		// Level 3 needs 100 + 3 * 20 = 160 experience, as ResultTests.Rise reckons it, so 40 gives
		// the 0.25 on the bar.
		Play play = Play.ToMain(("level", 3), ("exp", 40), ("avatar", 1), ("role_sprite", WWW.EscapeURL("女1")), ("gold", 900));
		string shown = play.Run("show label_level", "show label_gold", "show sprite_head_main", "show slider_lv", "show sprite_person");
		foreach (string s in new[] { "label=\"3\"", "label=\"900\"", "sprite=女头像", "slider=0.25", "sprite=女1" }) Assert.Contains(s, shown);
		// The waits add up, so the button is checked at about 0.5, 2.5 and 7 seconds in: it is
		// tweened at the first and last, and still in between.
		Assert.Contains("alpha=", play.Run("wait 0.5", "show button_gift"));       // the gift button pulses
		Assert.DoesNotContain("alpha=", play.Run("wait 2", "show button_gift"));
		Assert.Contains("alpha=", play.Run("wait 4.5", "show button_gift"));

		Assert.Contains("sprite=女2", play.Run("tap button_person", "show sprite_person"));
		Assert.Equal("女2", Look());
		// Two more taps run the look past 3 and back round to 1.
		play.Run("tap button_person", "tap button_person");
		Assert.Equal("女1", Look());

		// Turning the sound off saves volume 0 and mutes the listener at once.
		Assert.Contains("声音：关闭", play.Run("tap Button_setting", "wait 0.5", "tap button_music", "show label_music"));
		Assert.Equal(0, Play.Pref("volume"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("quit: Application.Quit", play.Run("tap button_exit"));
		Assert.True(play.Host.Quit);

		GameHost again = new GameHost(EngineHost.PrefsPath);            // the sound stays off after a restart
		Assert.Contains("声音：关闭", again.Run("wait 2") + again.Run("show label_music"));
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void LookCyclesWithinTheSavedGender() {
		Play play = Play.ToMain(("role_sprite", WWW.EscapeURL("男3")));
		// The third look wraps round to the first.
		play.Run("tap button_person");
		Assert.Equal("男1", Look());
		play.Run("pref role_sprite \"%e5%a5%b32\"", "tap button_person");    // a girl's look on a boy: left as it is
		Assert.Equal("女2", Look());
	}

	[Fact]
	public void EndlessModeTakesFourSavedStaminaAndLoadsItsFirstBatchAndTheChapterMapOpens() {
		Play play = new Play();
		// With no save, the nickname dialog comes first and must be filled in before the menu
		// opens.
		play.Run("wait 2", "type Input_nickname Hero", "tap Button_ok", "wait 2");
		Assert.Contains("scene: Loading", play.Run("tap button_model1"));
		// Four taken from the 50 stamina that registering leaves, as Play.Registered saves it.
		Assert.Equal(46, Play.Pref("physical"));
		// Chapter index 5 is the endless mode's map, which loads as Map5.
		Assert.Equal(5, PlayerData.instance.chapter_index);
		Assert.Contains("scene: Game2D", play.Run("wait 5"));
		Assert.NotNull(GameObject.Find("Map5(Clone)"));                         // the endless map and first batch
		Assert.Contains("Goblin_Purple", PoolManager.Pools["Monster"].prefabs.Keys);
		Assert.Contains("Goblin_Blue", PoolManager.Pools["Monster"].prefabs.Keys);

		Play.ToChapters();                                                      // asserts the map is reached
	}

	[Fact]
	public void TooLittleStaminaShowsThePromptAndStays() {
		// Three is short of the four stamina the mode takes.
		Play play = Play.ToMain(("physical", 3));
		Assert.Contains("体力不足", play.Run("tap button_model1", "show prompt_lanel"));
		Assert.Equal(3, Play.Pref("physical"));
		// The prompt is gone after about three seconds, and the menu stays.
		Assert.Contains("inactive", play.Run("wait 3.1", "show panel_prompt"));
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void CharacterSheetShowsHpAndTheEquippedWeapon() {
		// Level 5 with one HP boost, and weapon 2 equipped at level 5.
		Play play = Play.ToMain(("level", 5), ("addition_1", 1), ("weapon_equip", 2), ("weapon_2", 5));
		string sheet = play.Run("tap Button_characters", "list panel_characters");
		foreach (string s in new[] { "label_hp active label=\"240\"", "label_atn active label=\"18\"", "label_attack_s active label=\"1hit/s\"",
			"label_harm_s active label=\"18\"", "label_spd active label=\"10.2\"" }) Assert.Contains(s, sheet);
		sheet = Play.ToMain(("weapon_equip", 4), ("weapon_4", 17)).Run("tap Button_characters", "show label_spd");
		Assert.Contains("label=\"10.8\"", sheet);                            // the fifth tier of slowing, from level 16
	}

	[Fact]
	public void GiftPackUnpaidFailsAndPaidIsSaved() {
		Play play = Play.ToMain();
		play.Run("tap button_gift");
		string shown = play.Run("tap button_gift3", "list panel_gift");
		foreach (string s in new[] { "至尊无双包", "180宝石、10000金币", "价格: 15 RMB", "sprite=lph3" }) Assert.Contains(s, shown);
		Assert.Contains("购买失败!", play.Run("tap button_buy", "show label_tips"));
		Assert.Equal(5000, Play.Pref("gold"));
		Assert.Contains("panel_gift inactive", play.Run("wait 1.5", "show panel_gift"));

		BillingService.PayForTests = true;                                  // the test's own call: paid
		try {
			Assert.Contains("购买成功!", play.Run("tap button_gift3", "tap button_buy", "show label_tips"));
			// The gift pref keeps one character per pack, and only the third is set.
			Assert.Equal("0010", PlayerPrefs.GetString("gift"));
			Assert.Contains("button_gift3 inactive", play.Run("list panel_giftpack"));
			Assert.Contains(" active", play.Run("show Anchor_top/button_gift"));
			// The 1.5-second waits let the gift panel close before the next pack is bought.
			play.Run("wait 1.5", "tap button_gift1", "tap button_buy", "wait 1.5", "tap button_gift2", "tap button_buy");
		} finally { BillingService.PayForTests = false; }
		// From the starting 5000 gold and 50 gems, the three packs bought bring 15000 gold and 300
		// gems.
		Assert.Equal(20000, Play.Pref("gold"));
		Assert.Equal(350, Play.Pref("jewel"));
		Assert.Equal("1110", PlayerPrefs.GetString("gift"));
		Assert.Contains("label=\"20000\"", play.Run("show label_gold"));
		// With these three packs bought, the menu's gift button is hidden.
		Assert.Contains("inactive", play.Run("show Anchor_top/button_gift"));
	}

	[Fact]
	public void NoticesFromTheGameServerFillTheList() {
		// Binds port 0 to be given a free port and closes it at once, so nothing listens there
		// until GameServer starts.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string server = "127.0.0.1:" + port, file = Path.GetTempFileName();
		// The notices the server hands out; the second one is checked against the list below.
		File.WriteAllText(file, "{\"notices\":[{\"title\":\"维护\",\"content\":\"22点停服\"},{\"title\":\"新枪\",\"content\":\"激光枪上线\"}]}");

		Play play = new Play(server, ("firstrun", 1));                       // no server listening: the menu still works
		Assert.Contains("SocketConnection: " + server, play.Run("wait 2"));
		Assert.Contains("(nothing)", play.Run("tap Button_notice", "list Grid"));

		GameServer game = new GameServer();
		game.Start(port, file);
		try {
			// A new Play restarts the game so that it connects to the server now running.
			play = new Play(server, ("firstrun", 1));
			play.Run("wait 2", "tap Button_notice");
			Transform[] items = GameObject.Find("Grid").transform.Cast<Transform>().ToArray();
			Assert.Equal(2, items.Length);
			Assert.Equal("新枪", items[1].GetComponent<NoticeItem>().label_title.text);
			Assert.Equal("激光枪上线", items[1].GetComponent<NoticeItem>().label_content.text);
			// The second item is laid out 120 below the first.
			Assert.Equal(-120f, items[1].localPosition.y);
		} finally { game.Stop(); }
	}

	[Fact]
	public void BagAndFriendTabsAndFriendDeleteMode() {
		Play play = Play.ToMain();
		// The selected tab has the coloured sprite, and the others have the grey one.
		Assert.Contains("Button_weapon active collider sprite=好友申请_顶栏有色", play.Run("tap Button_bag", "list panel_bag"));
		string bag = play.Run("tap Button_pops", "list panel_bag");
		Assert.Contains("Button_pops active collider sprite=好友申请_顶栏有色", bag);
		Assert.Contains("Button_weapon active collider sprite=好友申请_顶栏灰色", bag);

		string friends = play.Run("tap Button_friend", "tap tab_button3", "list panel_friend");
		Assert.Contains("backgroud active sprite=好友申请框", friends);
		Assert.Contains("tab_button1 active collider sprite=好友申请_顶栏灰色", friends);
		// Delete mode swaps each friend's info for a delete button, and back undoes it.
		Assert.Contains("button_delete active", play.Run("tap button_mainDelete", "list friend1"));
		Assert.Contains("button_mainBack active", play.Run("show button_mainBack"));
		string back = play.Run("tap button_mainBack", "list friend1");
		Assert.Contains("info active", back);
		Assert.Contains("button_delete inactive", back);
	}
}
