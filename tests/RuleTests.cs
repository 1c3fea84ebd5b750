/*
 * Sets PlayerData and GameData fields directly after a fresh Play, then checks the figures that
 * WeaponData.GetData, InitGameData and InitEndlessGameData give. These cover weapon stats by id
 * and level, and difficulty by level gap, stage and endless time.
 */
using UnityEngine;
using Xunit;

// The battle's figures: weapon stats by id and level, and the stage and endless difficulty.
public class RuleTests {

	[Fact]
	public void WeaponStatsFollowTheLevelTables() {
		// A fresh Play resets the engine and the save, and the fields below are set on it
		// directly.
		new Play();
		PlayerData.instance.weapon_1 = 30;
		PlayerData.instance.weapon_2 = 13;
		PlayerData.instance.weapon_6 = 19;
		PlayerData.instance.weapon_5 = -1;
		PlayerData.instance.weapon_3 = 0;
		Assert.Equal(42, WeaponData.GetData(1).damage);          // clamped to the table's end
		Assert.Equal(0.05f, WeaponData.GetData(1).speedOff, 3);  // tier 3 of the clamped level 15
		Assert.Equal(1f, WeaponData.GetData(2).reloadTime);      // levels 12..15 reload in 1
		Assert.Equal(20f, WeaponData.GetData(3).speedOff * 100, 3);  // level 0 slows by 20%
		Assert.Equal(40, WeaponData.GetData(6).reloadSpeed);
		WeaponData broken = WeaponData.GetData(5);               // a save error falls back to weapon 1
		Assert.Equal(42, broken.damage);
		Assert.Equal(20, broken.limitBullet);
		// Weapon 12 is not in the tables: it gives zero damage, but still a range of 15.
		WeaponData unknown = WeaponData.GetData(12);
		Assert.Equal(0, unknown.damage);
		Assert.Equal(15f, unknown.bulletDistance);
	}

	[Fact]
	public void StageDifficultyFollowsTheLevelGapAndTheStage() {
		new Play();
		PlayerData.instance.level = 36;
		// Level 36 against stage 34 is a gap of 2.
		GameData.instance.InitGameData(34);
		Assert.Equal(0.3f, GameData.instance.deltaDamagefactor, 3);
		Assert.Equal(17, GameData.instance.k1);
		Assert.Equal(5, GameData.instance.k2);
		// Level 1 against stage 10 is a gap of -9.
		PlayerData.instance.level = 1;
		GameData.instance.InitGameData(10);
		Assert.Equal(-0.5f, GameData.instance.deltaDamagefactor, 3);  // the gap is clamped at -4
		Assert.Equal(1, GameData.instance.k1);
		PlayerData.instance.level = 10;
		GameData.instance.InitGameData(10);
		Assert.Equal(0f, GameData.instance.deltaDamagefactor);
	}

	[Fact]
	public void EndlessDifficultyStepsUpEveryThreeMinutes() {
		new Play();
		// 179 seconds is still within the first three minutes; 360 is two steps up.
		GameData.instance.InitEndlessGameData(179);
		Assert.Equal(1, GameData.instance.k1);
		Assert.Equal(1, GameData.instance.k2);
		GameData.instance.InitEndlessGameData(360);
		Assert.Equal(17, GameData.instance.k1);
		Assert.Equal(4, GameData.instance.k2);
	}

	[Fact]
	public void TalentsSetTheRampageFigures() {
		// The talents are in the save before the host starts, so no field needs to be set.
		new Play(("intensify_1", 5), ("intensify_2", 2), ("intensify_3", 4));
		Assert.Equal(16, GameData.instance.rampageAddAmount);
		Assert.Equal(4f, GameData.instance.rampageDuration);
		Assert.Equal(0.7f, GameData.instance.deltaRampageSpeed, 3);
		Assert.Equal(1.3f, GameData.instance.rampageDamageAddition, 3);
	}
}
