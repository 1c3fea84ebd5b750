/*
 * Plays battles to their end and checks the result panel and what it saves. It covers a won stage,
 * a lost one with a paid revive, endless rounds, stars by health, and boosts. Stage goes in
 * through Play.ToStage with a level 10 rifle and holds fire. Label and Stars read the text that
 * show and list print, Rise reckons level and experience, and Die empties the hero's health.
 * Figures that depend on the run, such as the gold picked up or the health left, are read from the
 * game, and the expected values are built from them.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The battle's end: a won stage's results and save, a loss with and without reviving,
// the endless mode's repeating rounds and time-based rewards.
public class ResultTests {

	// A registered player with a level 10 rifle goes from the menu into stage n and holds fire.
	static Play Stage(int n, params (string, object)[] saved) {
		// Prepend writes weapon_1 first, so a weapon_1 in the caller's list is written later and
		// wins.
		Play play = Play.ToStage(n, saved.Prepend(("weapon_1", 10)).ToArray());
		// The wait lets Game2D load before the fire button is pressed and held.
		play.Run("wait 4", "press ShootButton");
		return play;
	}

	/// <summary>
	/// An unmatched label gives an empty string, as a failed Regex group does.
	/// </summary>
	static string Label(Play play, string name) => Regex.Match(play.Run("show " + name), "label=\"(.*?)\"").Groups[1].Value;

	static int Stars(Play play) => Regex.Matches(play.Run("list Panel_result"), @"Star\d active").Count;

	// Level and experience after exp more, as the experience bar raises them.
	static (int, int) Rise(int level, int exp) {
		// Level n needs 100 + n * 20 to rise. For example, Rise(4, 180) takes 180 off to give (5,
		// 0).
		for (; exp >= 100 + level * 20; level++) exp -= 100 + level * 20;
		return (level, exp);
	}

	static void Die(Play play) {
		PlayerManager.instance.health.GetDamegeWithoutBlood(PlayerManager.instance.health.HP);
		play.Run("wait 1");
	}

	[Fact]
	public void WinningStage4ShowsAndSavesTheResultsThenTheNextStageIsPaid() {
		Play play = Stage(4, ("chapterData", "3330"), ("level", 4), ("addition_1", 3));
		play.Until(() => play.Shows("Panel_result"), "wait 1");
		Assert.Contains("Fireworks", play.Run("wait 0.5", "list Panel_result"));
		play.Run("wait 3");
		ResultControl result = GameControl.instance.rControl;
		// The gold picked up in battle plus the stage's 300.
		int gold = DataManager.instance.gold + 300;
		float hp = GameControl.instance.selfHP.value;
		// The same thresholds WinAt checks: 90% and up is 3 stars, 50% and up is 2, and anything
		// less is 1.
		int stars = hp >= 0.9f ? 3 : hp >= 0.5f ? 2 : 1;
		Assert.Contains("sprite=闯关胜利", play.Run("show Sprite_title"));
		Assert.Equal(new[] { "17", gold.ToString(), "x" + result.stuffCount, "x" + result.jewelCount, "180", "Lv.5" },
			new[] { "Label_kill", "Panel_result/Label_gold", "Label_stuff", "Label_jewel", "Label_exp", "Label_level" }.Select(n => Label(play, n)));
		Assert.Equal(stars, Stars(play));
		// chapterData keeps one digit per stage. Stage 4's digit becomes its stars, and because
		// stage 4 was the frontier, a 0 is added for stage 5.
		Assert.Equal("333" + stars + "0", PlayerPrefs.GetString("chapterData"));
		Assert.Equal((5000 + gold, 50 + result.jewelCount, 5 + result.stuffCount), (Play.Pref("gold"), Play.Pref("jewel"), Play.Pref("material_1")));
		Assert.Equal((5, 0), (Play.Pref("level"), Play.Pref("exp")));   // 180 fills level 4

		play.Run("tap Button_next");                                    // stage 5 is paid for: unpaid, the lock stays
		Assert.Contains("unpaid", play.Run("tap Button_unlock"));
		Assert.True(play.Shows("Panel_lock") && Application.loadedLevelName == "Game2D");
		BillingService.PayForTests = true;
		try {
			play.Run("tap Button_unlock", "wait 4");
		} finally {
			BillingService.PayForTests = false;
		}
		// Once paid, the lock is saved as 1 and Game2D loads again with stage index 4.
		Assert.Equal((1, 4, "Game2D"), (Play.Pref("ChapterLock"), PlayerData.instance.stage_index, Application.loadedLevelName));
	}

	[Fact]
	public void ALostStageRevivesForGemsThenTooFewGemsEndItWithNothingSaved() {
		// 30 gems pay for one 20-gem revive, but not a second.
		Play play = Stage(4, ("chapterData", "3330"), ("jewel", 30));
		play.Run("wait 3");
		Die(play);
		Assert.Equal("花费20宝石复活？（拥有30）", Label(play, "Label_revive"));
		Assert.Equal(0f, Time.timeScale);
		Health hero = PlayerManager.instance.health;
		play.Run("tap Button_revive", "wait 2");
		Assert.False(play.Shows("Panel_revive"));
		// 30 gems less 20, time back at 1, and the hero at full health.
		Assert.Equal((10, 1f, hero.maxHP), (Play.Pref("jewel"), Time.timeScale, hero.HP));
		Assert.True(play.Shows("ShootButton"));
		Assert.DoesNotMatch(@"\d active", play.Run("wait 2.5", "list Bullet")); // held when it went: no fire till pressed again

		play.Run("wait 5");
		Die(play);
		play.Run("tap Button_revive", "wait 2");                        // 10 gems: the battle is lost
		Assert.False(hero.gameObject.activeSelf);
		Assert.Contains("PlayerBoy_Dead(Clone) active", play.Run("list"));
		Assert.Contains("sprite=闯关失败", play.Run("show Sprite_title"));
		// A loss pays nothing and saves no stars, gold or level; only the revive's gems were
		// spent.
		Assert.Equal(("0", "0"), (Label(play, "Panel_result/Label_gold"), Label(play, "Label_exp")));
		Assert.False(GameControl.instance.rControl.resultlabels[4].enabled);
		Assert.False(play.Shows("Button_next"));
		Assert.Equal(("3330", 5000, 10, 0), (PlayerPrefs.GetString("chapterData"), Play.Pref("gold"), Play.Pref("jewel"), Play.Pref("level")));
	}

	[Fact]
	public void EndlessRoundsRepeatHarderAndGivingUpPaysByTime() {
		// Endless mode is entered from the menu rather than through ToStage, so the seed is set
		// here.
		Play play = Play.Registered(("weapon_1", 15), ("addition_1", 10), ("level", 30), ("addition_2", 1), ("addition_3", 1), ("addition_3time", 1));
		UnityEngine.Random.seed = 21;
		play.Run("wait 3", "tap button_model1", "wait 4", "press ShootButton");
		Assert.Equal(46, Play.Pref("physical"));
		int rounds = 0, told = 0, k1 = 0;
		bool telling = false;
		play.Until(() => {
			// told counts each time the batch warning comes up, not every poll it stays up for.
			bool now = play.Run("show Label_batch").Contains(" active label=\"一大波怪物即将来袭");
			told += now && !telling ? 1 : 0;
			telling = now;
			// Each End in the log closes a round, and k1 is read as the first round closes.
			if (play.Run("wait 0.5").Contains("log: End") && ++rounds == 1) k1 = GameData.instance.k1;
			return rounds == 2;
		}, "wait 0");
		Assert.True(k1 == 1 && GameData.instance.k1 > 1);               // round 2 ends after 3 minutes: more monsters
		Assert.True(told >= 7, "batches announced: " + told);

		// Waits until play runs and no batch tip shows before killing the hero.
		play.Until(() => Time.timeScale == 1 && !BatchTips.instance.isShow, "wait 0.1");
		Die(play);
		play.Run("tap Button_giveup", "wait 3");
		// Worked through for t = 30: t / 3 = 10 and 10 * 10 / 10 = 10, so exp is 1 + 60 + 10 = 71.
		// The gold part is 1 + 60 + 100 / 20 = 66, plus the gold picked up.
		int t = int.Parse(Label(play, "Label_time")), exp = 1 + 2 * t + t / 3 * (t / 3) / 10;
		int gold = DataManager.instance.gold + 1 + 2 * t + t / 3 * (t / 3) / 20;
		Assert.Equal((exp.ToString(), gold.ToString()), (Label(play, "Label_exp"), Label(play, "Panel_result/Label_gold")));
		Assert.Equal(5000 + gold + gold / 2, Play.Pref("gold"));             // the gold boost's last battle
		Assert.Equal("", Label(play, "Label_expBonus"));                     // an experience boost with none left
		// The run's experience is added to level 30, with no experience saved before.
		Assert.Equal(Rise(30, exp), (Play.Pref("level"), Play.Pref("exp")));
		Assert.Equal((0, 0), (Play.Pref("addition_2time"), Play.Pref("addition_3time")));
		Assert.True(play.Shows("Button_back") && !play.Shows("Button_next"));
	}

	// Wins the battle under way with the hero cut to pct% of his health as the results come up.
	static string WinAt(Play play, int pct) {
		play.Until(() => play.Shows("Panel_result"), "wait 0.1");
		Health hero = PlayerManager.instance.health;
		// Takes HP down to pct percent of maxHP.
		hero.GetDamegeWithoutBlood(hero.HP - hero.maxHP * pct / 100);
		play.Run("wait 3");
		Assert.Equal(pct >= 90 ? 3 : pct >= 50 ? 2 : 1, Stars(play));
		return PlayerPrefs.GetString("chapterData");
	}

	[Fact]
	public void StarsFollowTheHerosHealthAndOnlyTheFrontierStageOpensTheNext() {
		Play play = Stage(1, ("chapterData", "20"));
		// Stage 1 had 2 stars; won at 49%, it drops to 1.
		Assert.Equal("10", WinAt(play, 49));                        // a replay rewrites its stars
		play.Run("tap Button_restart", "wait 4", "press ShootButton");
		Assert.Equal("20", WinAt(play, 50));
		play.Run("tap Button_next", "wait 4", "press ShootButton");
		// Stage 2 won at 90% gets 3 stars and, as the frontier stage, adds a 0 for stage 3.
		Assert.Equal("230", WinAt(play, 90));
	}

	[Fact]
	public void BoostsAddHalfWhileTheyHaveBattlesLeft() {
		Play play = Stage(1, ("addition_2", 1), ("addition_2time", 1), ("addition_3", 1), ("addition_3time", 2));
		play.Until(() => play.Shows("Panel_result"), "wait 1");
		play.Run("wait 3");
		int gold = DataManager.instance.gold + 150;                   // picked up and the stage's
		Assert.Equal(5000 + gold + gold / 2, Play.Pref("gold"));
		Assert.Equal(("(+" + gold / 2 + ")", "(+60)"), (Label(play, "Label_goldBonus"), Label(play, "Label_expBonus")));
		Assert.Equal((2, 0 + 60), (Play.Pref("level"), Play.Pref("exp")));   // 120 on the bar, half again saved
		// Each boost with battles left spends one.
		Assert.Equal((0, 1), (Play.Pref("addition_2time"), Play.Pref("addition_3time")));
	}
}
