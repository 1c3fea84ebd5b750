/*
 * These tests drive the chapter map through Play's scripted commands. Each one starts from saved
 * preferences given as key and value pairs, then asserts on the text that Run returns, on saved
 * preferences and on the scene reached. The last test skips the UI and checks the Stages JSON
 * against ChapterControl's private tables.
 */
using System;
using System.Linq;
using System.Reflection;
using LitJson;
using PathologicalGames;
using UnityEngine;
using Xunit;

// The chapter map, and loading a stage into battle.
public class ChapterTests {

	[Fact]
	public void ChapterMapShowsAClearedStageAndStartsItForTwoStamina() {
		// With the progress string "3210", the test expects stage 5, one past the four saved
		// digits, to have no tappable collider.
		Play play = Play.ToChapters(("chapterData", "3210"), ("physical", 3));
		Assert.Contains("sprite=星星 at", play.Run("show Stage_2/star2"));
		Assert.Contains("sprite=星星灰", play.Run("show Stage_2/star3"));
		Assert.Contains("has no enabled collider", play.Run("tap Stage_5"));

		// Opening stage 2 brings the info panel to the origin and fills it from that stage's data:
		// its number, a space-ended list of monsters, its loot sprite and its stars.
		play.Run("tap Stage_2", "wait 1");
		Assert.Contains("at (0.0, 0.0, 0.0)", play.Run("show Panel_info"));
		Assert.Contains("label=\"2\"", play.Run("show Label_stageNo"));
		Assert.Contains("label=\"哥布林 鬼狼 \"", play.Run("show Label_monsters"));
		Assert.Contains("sprite=强化金属", play.Run("show Sprite_loot"));
		Assert.Contains("sprite=星星 at", play.Run("show Sprite_star2"));
		Assert.Contains("sprite=星星灰", play.Run("show Sprite_star3"));

		Assert.Contains("scene: Loading", play.Run("tap Button_startGame"));
		// Stamina drops from 3 to 1 as soon as Start is tapped, while the Loading scene still
		// stands before Game2D.
		Assert.Equal(1, Play.Pref("physical"));
		Assert.Contains("scene: Game2D", play.Run("wait 3"));
	}

	[Fact]
	public void ABossStageLoadsItsDataMapAndPoolsIntoBattle() {
		Play play = Play.ToStage(12, ("chapterData", "333333333330"));
		Assert.NotNull(ResCache.instance);
		Assert.Contains("scene: Game2D", play.Run("wait 3"));
		Assert.True(ResCache.instance == null);                  // StageLoader took it over
		Assert.NotNull(GameObject.Find("Map0(Clone)"));
		Assert.Equal(950, GameData.instance.levelGold);
		string[] monsters = { "Goblin_Purple", "Goblin_Blue", "Goblin_Red", "Goblin_Gray", "Wolf", "Crow" };
		// Both key lists are sorted, so only the set of monster names counts, not the order in
		// which the pool received them.
		Assert.Equal(monsters.OrderBy(n => n), PoolManager.Pools["Monster"].prefabs.Keys.OrderBy(n => n));
		Assert.Equal(new[] { "Goblin_Boss" }, PoolManager.Pools["Boss"].prefabs.Keys);
	}

	[Fact]
	public void NewProgressOpensOnlyStageOneAndTheMapPages() {
		Play play = Play.ToChapters();
		Assert.Contains("collider sprite=点2", play.Run("show Stage_1"));
		Assert.Contains("collider-off sprite=点3", play.Run("show Stage_2"));
		Assert.Contains("is not active", play.Run("tap Button_left"));
		play.Run("tap Button_right", "wait 1");
		Assert.Contains("label=\"鬼狼区域\"", play.Run("show Label_chapter"));
		play.Run("drag Drag Stage_5", "wait 1");                   // past the threshold: one page on
		Assert.Contains("at (-1200.0, 0.0, 0.0)", play.Run("show Stages"));
		Assert.Contains("label=\"毒蜘蛛区域\"", play.Run("show Label_chapter"));
		play.Run("drag Drag Stage_26", "wait 1");                  // 70 off: snaps back
		Assert.Contains("at (-1200.0, 0.0, 0.0)", play.Run("show Stages"));
	}

	[Fact]
	public void StageFiveIsLockedUntilPaidAndStartNeedsStamina() {
		// One stamina is less than the two a start costs, which the tip checked at the end relies
		// on. Five digits of progress put stage 5 in reach, but behind the lock panel.
		Play play = Play.ToChapters(("chapterData", "33330"), ("physical", 1));
		play.Run("tap Stage_5", "wait 1");
		Assert.Contains(" active", play.Run("show Panel_lock"));
		Assert.Contains("at (0.0, -720.0, 0.0)", play.Run("show Panel_info"));
		Assert.Contains("Billing: 1-0 unpaid", play.Run("tap Button_lock", "wait 1"));
		Assert.Equal(0, Play.Pref("ChapterLock"));
		Assert.Contains(" active", play.Run("show Panel_lock"));

		BillingService.PayForTests = true;                         // the test's own call: paid
		// The finally resets PayForTests even if the tap throws, so a failure here cannot leave
		// later tests paid automatically.
		try { play.Run("tap Button_lock", "wait 1"); } finally { BillingService.PayForTests = false; }
		Assert.Equal(1, Play.Pref("ChapterLock"));
		Assert.Contains("inactive", play.Run("show Panel_lock"));
		play.Run("tap Stage_5", "wait 1", "tap Button_startGame");
		Assert.Contains("inactive", play.Run("show Panel_lock"));
		Assert.Contains("体力不足", play.Run("show Label_tip"));
		Assert.Equal(1, Play.Pref("physical"));
		Assert.Contains("scene: Main", play.Run("wait 2", "tap Button_back", "wait 3"));
	}

	[Fact]
	public void EveryStageDataFollowsTheChapterTables() {
		new Play();
		ChapterControl c = new GameObject().AddComponent<ChapterControl>();
		// This reads ChapterControl's private string-array instance fields by name, so renaming
		// one of them fails here at run time, not at compile time.
		Func<string, string[]> table = f => (string[])typeof(ChapterControl).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
		JsonData data = JsonMapper.ToObject(((TextAsset)Resources.Load("Stages")).text);
		Assert.Equal(60, data["stages"].Count);
		for (int i = 0; i < 60; i++) {
			JsonData stage = data["stages"][i];
			Assert.Equal(table("recommend_Level")[i], stage["lvstage"].ToString());
			var ids = Enumerable.Range(0, stage["batches"].Count).SelectMany(b => Enumerable.Range(0, stage["batches"][b]["monsters"].Count)
				.Select(m => (int)stage["batches"][b]["monsters"][m]["id"])).Distinct().OrderBy(id => id);
			// Each character of a monster-table entry is an id from 0-9 then a-h, so "0a" means
			// ids 0 and 10. The JSON ids are deduplicated and both sides sorted, so a repeated
			// character in the table would fail the check.
			Assert.Equal(table("monster")[i].Select(ch => "0123456789abcdefgh".IndexOf(ch)).OrderBy(id => id), ids);
		}
		Assert.True(data["endless"].Count > 0);
	}
}
