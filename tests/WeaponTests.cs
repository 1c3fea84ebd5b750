/*
 * Tests drive the weapon panel of the bag by running Play scripts of tap, type, wait and show
 * commands, then check both the shown labels and sprites and the saved PlayerPrefs values. Each
 * test seeds its prefs through Play.ToBag as key and value pairs. Timed upgrades are checked by
 * writing a start time with Ago, then either reopening through a fresh GameHost on the same prefs
 * path or seeding the time before the bag opens, so each countdown is worked out from that saved
 * start. In these asserts a weapon pref of -1 means unlocked but not bought, 0 means owned, and
 * higher numbers are upgrade levels.
 */
using System;
using UnityEngine;
using Xunit;

// The weapon panel in the bag (unlock, buy, equip, stats, frames; timed upgrades).
public class WeaponTests {

	/// <summary>
	/// Ago gives the local time that many seconds back, in DateTime's default string form for the
	/// current culture; Ago(60) is one minute before now.
	/// </summary>
	static string Ago(double seconds) => DateTime.Now.AddSeconds(-seconds).ToString();  // as Timepiece saves it

	[Fact]
	public void LockedWeaponIsUnlockedBoughtAndEquipped() {
		// Start with 30 gems and 12000 gold. The unlock at 20 gems leaves 30 - 20 = 10, and the
		// 10000 gold purchase leaves 12000 - 10000 = 2000.
		Play play = Play.ToBag(("jewel", 30), ("gold", 12000));
		play.Run("tap weapon_buttons1");
		Assert.Contains("label=\"20\"", play.Run("show weapon_label_makesure6"));
		play.Run("tap weapon_button_unclok");
		Assert.Contains("解锁成功", play.Run("show weapon_prompt_lanel"));
		Assert.Equal(-1, Play.Pref("weapon_2"));
		Assert.Equal(10, Play.Pref("jewel"));
		Assert.Contains("一万金币购买", play.Run("show weapon_label_items1"));

		play.Run("wait 1.5", "tap weapon_buttons1");
		Assert.Contains("label=\"10000\"", play.Run("show weapon_label_makesure6"));
		play.Run("tap weapon_button_buy");
		Assert.Contains("购买成功", play.Run("show weapon_prompt_lanel"));
		Assert.Equal(0, Play.Pref("weapon_2"));
		Assert.Equal(2000, Play.Pref("gold"));
		Assert.Contains("label=\"2000\"", play.Run("show label_gold"));

		play.Run("wait 1.5", "tap weapon_buttons1");
		// A third tap on the now owned weapon equips it, and weapon_equip holds 2, one more than
		// the button index 1.
		Assert.Equal(2, Play.Pref("weapon_equip"));
		Assert.Contains("已装备", play.Run("show weapon_label_items1"));
		Assert.Contains("label=\"装备\"", play.Run("show weapon_label_items0"));
		Assert.Contains("sprite=2转轮枪装置", play.Run("show pops_weapon_equip"));
		Assert.Contains("label=\"8\"", play.Run("show label_atn"));               // the character sheet
		Assert.Contains("label=\"8\"", play.Run("show weapon_label_now0"));
		Assert.Contains("label=\"10\"", play.Run("show weapon_label_next0"));
		Assert.Contains("sprite=品质边框-白", play.Run("show weapon_item_buttons1"));
	}

	[Fact]
	public void UpgradeIsPaidCountsDownAndEndsFromTheSavedStart() {
		// Without seeds the purse is the first-start one: 5000 gold and 5 material_1. The upgrade
		// charges 1000 gold and 5 material, leaving 4000 and 0, and 0.5 minutes is the 30 s
		// countdown.
		Play play = Play.ToBag();
		play.Run("tap weapon_item_buttons0", "tap weapon_button_leftbottom");
		Assert.Contains("label=\"1000\"", play.Run("show weapon_label_makesure6"));
		Assert.Contains("label=\"5\"", play.Run("show weapon_label_makesure8"));
		Assert.Contains("0.5分钟", play.Run("show weapon_label_makesure10"));
		play.Run("tap weapon_button_upgrade");
		Assert.Equal(4000, Play.Pref("gold"));
		Assert.Equal(0, Play.Pref("material_1"));
		Assert.Equal(1, Play.Pref("Upgrading_1"));
		Assert.Contains("00:00:30", play.Run("show weapon_label_time0"));
		Assert.Contains("强化中", play.Run("show weapon_label_button_leftbottom"));

		// A start 60 s back is past the 30 s need, so the new host finishes the upgrade as it
		// loads: weapon_1 rises to 1, Upgrading_1 clears and the timer label empties.
		PlayerPrefs.SetString("Upgrading_1_time", Ago(60));                    // the 30 s passed while away
		GameHost again = new GameHost(EngineHost.PrefsPath);
		again.Run("wait 3");
		Assert.Equal(1, Play.Pref("weapon_1"));
		Assert.Equal(0, Play.Pref("Upgrading_1"));
		Assert.Contains("label=\"\"", again.Run("show weapon_label_time0"));
		again.Run("tap Button_bag");
		again.Run("tap weapon_item_buttons0");
		Assert.Contains("label=\"5\"", again.Run("show weapon_label_now0"));
	}

	[Fact]
	public void RanksSetLabelsFramesAndLevelGates() {
		// Player level 20 puts the LV5 and LV20 weapons on sale, while the LV25 one stays locked.
		// weapon_1 at 8 gets the green frame and a stat of 17, and weapon_8 at 20 gets the orange
		// frame and a next value of 225.
		Play play = Play.ToBag(("level", 20), ("weapon_1", 8), ("weapon_8", 20));
		Assert.Equal(-1, Play.Pref("weapon_2"));                               // LV5 and LV20 reached: for sale
		Assert.Equal(-1, Play.Pref("weapon_4"));
		Assert.Contains("五万金币购买", play.Run("show weapon_label_items3"));
		Assert.Contains("LV25解锁", play.Run("show weapon_label_items4"));
		Assert.Contains("首次充值获得", play.Run("show weapon_label_items2"));
		Assert.Contains("inactive", play.Run("show weapon_sprite_tuijian3"));
		play.Run("tap weapon_item_buttons0");
		Assert.Contains("sprite=品质边框-绿", play.Run("show weapon_item_buttons0"));
		Assert.Contains("label=\"17\"", play.Run("show weapon_label_now0"));
		play.Run("tap weapon_item_buttons7");
		Assert.Contains("sprite=品质边框-橙", play.Run("show weapon_item_buttons7"));
		Assert.Contains("sprite=商品底框", play.Run("show weapon_item_buttons0"));
		Assert.Contains("label=\"225\"", play.Run("show weapon_label_next0"));
		play.Run("tap weapon_item_buttons4");                                  // locked: no figures, no upgrade
		Assert.Contains("label=\"-\"", play.Run("show weapon_label_now0"));
		Assert.Contains("inactive", play.Run("show weapon_button_leftbottom"));
	}

	[Fact]
	public void ShortfallsChargeNothing() {
		// 60 gems pay the 50 for weapon_6, leaving 10. That is too few for the 20 gem unlock of
		// weapon_2, which opens the gem shop and writes no weapon_2 key, and 3000 gold falls short
		// of the 50000 asked for weapon_4.
		Play play = Play.ToBag(("jewel", 60), ("gold", 3000), ("weapon_4", -1), ("weapon_6", -1));
		play.Run("tap weapon_buttons5", "tap weapon_button_buy");              // 50 gems
		Assert.Equal(0, Play.Pref("weapon_6"));
		Assert.Equal(10, Play.Pref("jewel"));

		play.Run("wait 1.5", "tap weapon_buttons1", "tap weapon_button_unclok", "wait 1");
		Assert.Contains("at (0.0, 0.0, 0.0)", play.Run("show Panel_jewel+gold"));  // the gem shop slid in
		Assert.False(PlayerPrefs.HasKey("weapon_2"));
		Assert.Equal(10, Play.Pref("jewel"));

		play.Run("wait 1.5", "tap weapon_buttons3", "tap weapon_button_buy");
		Assert.Contains("费用不足,购买失败", play.Run("show weapon_prompt_lanel"));
		Assert.Equal(3000, Play.Pref("gold"));
		Assert.Equal(-1, Play.Pref("weapon_4"));
	}

	[Fact]
	public void UpgradeCostsFollowTheLevelAndGemsFinishAtOnce() {
		// The level 7 upgrade of weapon_2 takes gems from 50 to 40 and material_2 from 5 to 0, and
		// starts a 30 minute timer.
		Play play = Play.ToBag(("weapon_2", 7), ("jewel", 50), ("material_2", 5), ("weapon_1", 3), ("gold", 9000));
		play.Run("tap weapon_item_buttons1", "tap weapon_button_leftbottom");
		Assert.Contains("秘银", play.Run("show weapon_label_makesure4"));
		Assert.Contains("label=\"/50\"", play.Run("show weapon_label_makesure7"));
		play.Run("tap weapon_button_upgrade");
		Assert.Equal(40, Play.Pref("jewel"));
		Assert.Equal(0, Play.Pref("material_2"));
		Assert.Contains("00:30:00", play.Run("show weapon_label_time1"));

		// weapon_1 lacks its material, so panel_2 opens and no gold is taken. Confirming offers a
		// 20 gem price, which raises weapon_1 to 4 at once and leaves 20 gems, too few for the 30
		// needed to finish weapon_2.
		play.Run("wait 1.5", "tap weapon_item_buttons0", "tap weapon_button_leftbottom");
		Assert.Contains("label=\"/0\"", play.Run("show weapon_label_makesure9"));   // no 晶合金
		play.Run("tap weapon_button_upgrade");
		Assert.Contains(" active", play.Run("show weapon_panel_2"));
		Assert.Equal(9000, Play.Pref("gold"));
		play.Run("tap weapon_button_yes2");
		Assert.Contains("label=\"20\"", play.Run("show weapon_label_makesure6"));
		play.Run("tap weapon_button_upgrade");
		Assert.Equal(4, Play.Pref("weapon_1"));
		Assert.Equal(20, Play.Pref("jewel"));

		play.Run("wait 1.5", "tap weapon_buttons1");                           // running: finish for 30 gems
		Assert.Contains("label=\"30\"", play.Run("show weapon_label_makesure6"));
		play.Run("tap weapon_button_upgrade");
		Assert.Contains("费用不足,强化失败", play.Run("show weapon_prompt_lanel"));
		Assert.Equal(7, Play.Pref("weapon_2"));
		Assert.Equal(1, Play.Pref("Upgrading_2"));
	}

	[Fact]
	public void SavedCountdownsResumeFromTheirStartTime() {
		// weapon_3 is saved as active with a 600 s need started 10 s ago. weapon_2 is active with
		// a 60 s need started two days ago. weapon_4 has a time and a need but no Upgrading flags.
		Play play = Play.ToBag(("weapon_3", 0), ("Upgrading_3", 1), ("Upgrading_3_Actived", 1), ("Upgrading_3_NeedTime", "600"),
			("Upgrading_3_time", Ago(10)), ("weapon_2", 5), ("Upgrading_2", 1), ("Upgrading_2_Actived", 1),
			("Upgrading_2_NeedTime", "60"), ("Upgrading_2_time", Ago(2 * 86400)), ("weapon_4", 0),
			("Upgrading_4_NeedTime", "30"), ("Upgrading_4_time", Ago(60)));
		Assert.Matches("00:09:(4|5)[0-9]", play.Run("show weapon_label_time2"));   // 600 s less the 10 gone
		Assert.Equal(0, Play.Pref("weapon_3"));
		Assert.Equal(6, Play.Pref("weapon_2"));                                // a day or more: done
		Assert.Equal(0, Play.Pref("Upgrading_2"));
		Assert.Equal(0, Play.Pref("weapon_4"));                                // not saved active: ignored
	}
}
