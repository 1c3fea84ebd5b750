using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

// The battle: batches, moving, shooting, monsters, items, energy, bomb, rampage, pause.
public class BattleTests {

	// A registered player (rifle at level 0, all stages open) goes from the menu into stage n.
	static Play Battle(int n, params (string, object)[] saved) {
		Play play = Play.ToStage(n, saved.Prepend(("chapterData", new string('3', 60))).ToArray());
		play.Run("wait 2");
		return play;
	}

	static string F(string format, params object[] a) => string.Format(CultureInfo.InvariantCulture, format, a);

	static Monster Spawn(string name, float x, float y, string pool = "Monster") {
		Transform t = PoolManager.Pools[pool].Spawn(PoolManager.Pools[pool].prefabs[name]);
		t.position = new Vector3(x, y, 0);
		return t.GetComponent<Monster>();
	}

	// A bullet from the pool just below the target's body, flying up.
	static void Fire(string name, Collider2D target, int damage) {
		Transform t = PoolManager.Pools["Bullet"].Spawn(PoolManager.Pools["Bullet"].prefabs[name]);
		t.position = target.transform.position - new Vector3(0, 1, 0);
		t.eulerAngles = Vector3.zero;
		SimpleBullet b = t.GetComponent<SimpleBullet>();
		(b.damage, b.speed, b.distance) = (damage, 30, 15);
	}

	static void Walk(Play play, float x, float y) {
		Vector3 d = new Vector3(x, y, 0) - Hero.transform.position;
		play.Run(F("joystick {0} {1}", d.x / d.magnitude, d.y / d.magnitude), F("wait {0}", d.magnitude / Speed - 0.1f), "joystick end");
	}

	static GameControl Game => GameControl.instance;
	static Monster[] Monsters => Game.list.ToArray();
	static PlayerManager Hero => PlayerManager.instance;
	static float Speed => Hero.movement.speed;
	static int Life => Hero.health.HP;
	static float Bar => Game.selfHP.value;
	static string Gun => Hero.gunTran.GetChild(Hero.gunTran.childCount - 1).name;

	[Fact]
	public void AStagePlaysThroughWithJoystickAndShootButton() {
		Play play = Battle(1);
		Assert.Equal("bg1", MediaPlayer.instance.musicPlayer.clip.name);
		play.Until(() => Monsters.Length > 0); // at the spawn points, with their effect
		Vector3 at = Monsters[0].transform.position;
		Assert.Contains(at, Game.spawnPoints.Select(t => t.position));
		Assert.Contains(F("AppearFx001 active tk2d=AppearFx at ({0:0.0}, {1:0.0}", at.x, at.y), play.Run("show AppearFx001"));

		play.Run("joystick 1 0", "wait 1"); // right, at 5 less the rifle's 20%
		float x = Hero.transform.position.x;
		Assert.InRange(x, 4.2f, 4.5f);
		Assert.Equal(6, Hero.movement.animator.direction);
		Assert.Contains("at (60.0, 0.0", play.Run("show TouchPoint"));
		play.Run("joystick end", "wait 1");
		Assert.Equal(x, Hero.transform.position.x);
		play.Run("joystick 0 -1", "wait 0.1", "joystick end"); // straight down: slot 0 of 0-7
		Assert.Equal(0, Hero.movement.direction);

		play.Until(() => Bar < 1); // a goblin comes and bites
		play.Run("wait 0.2");
		Assert.True(Game.warning.sprite.alpha > 0);

		play.Run("press ShootButton"); // 20 rounds at 2 a second, 2 s to reload
		float start = Time.time;
		play.Until(() => HeadTips.instance.label.enabled);
		Assert.InRange(Time.time - start, 9.5f, 10.2f); // a frame's wait may follow a shot
		play.Until(() => Game.rControl.gameObject.activeSelf, "wait 1");
		Assert.Contains("label=\"7\"", play.Run("show Label_kill"));
	}

	[Fact]
	public void QuickSlotsActOnceEachAFullEnergyBarOffersBombAndRampagePauseStopsTime() {
		Play play = Battle(2, ("level", 10), ("addition_1", 2), ("intensify_1", 7), ("pops_kuang1", 1), ("pops_1", 1),
			("pops_kuang2", 2), ("pops_2", 1), ("pops_kuang3", 5), ("pops_5", 1), ("pops_kuang4", 8), ("pops_8", 1));
		play.Until(() => Bar < 1);
		Assert.Contains("使用：医疗包", play.Run("tap Item1", "show Label_tips"));
		Assert.Equal((1f, 0), (Bar, Play.Pref("pops_1")));
		play.Until(() => Bar < 1);
		Assert.Contains("label=\"0\"", play.Run("tap Item1", "show Item1/Label_count")); // none left
		Assert.True(Bar < 1);

		play.Run("tap Item4"); // the shield: five seconds unhurt
		int life = Life;
		Assert.Contains("InvincibleFx", play.Run("wait 4.8", "list PlayerBoy(Clone)"));
		Assert.Equal(life, Life);
		play.Run("tap Item3"); // speed: 5 less the rifle's 20%, plus 20%
		Assert.Equal(5f, Speed);
		play.Run("wait 5");
		Assert.Equal((4f, false), (Speed, Hero.invincible));
		play.Run("tap Item2", "press ShootButton", "wait 9.8"); // the super clip: no reload for 10 s
		Assert.False(HeadTips.instance.label.enabled);
		Assert.Equal(0, Play.Pref("pops_2") + Play.Pref("pops_5") + Play.Pref("pops_8"));

		EnergyBar energy = EnergyBar.instance;
		play.Run("release ShootButton", "tap EnergyBar"); // not full: no bomb
		Assert.Contains("Panel_bomb inactive", play.Run("show Panel_bomb"));
		play.Run("press ShootButton");
		play.Until(() => energy.slider.value == 1);
		play.Run("release ShootButton");
		play.Until(() => Monsters.Length > 1);
		float now = Time.time; // the prompt pauses the battle
		Assert.Contains("Panel_bomb active", play.Run("tap EnergyBar", "wait 2", "show Panel_bomb"));
		Assert.InRange(Time.time - now, 0, 0.04f);
		play.Run("tap Button_bombNo", "wait 0.5");
		Assert.True(Time.time > now + 0.4f);
		Monster[] hit = Monsters;
		play.Run("tap EnergyBar", "tap Button_bombYes"); // 330 to each, then rampage, its notice pausing
		Assert.Empty(hit.Intersect(Monsters));
		now = Time.time;
		Assert.Contains("进入暴走模式", play.Run("wait 1", "show Label_batch"));
		Assert.Equal(now, Time.time);
		Assert.Equal((true, 6.5f), (Hero.rampage, Speed)); // plus half the base speed
		play.Until(() => !Hero.rampage); // for GameData's 3 s
		Assert.InRange(Time.time - now, 2.95f, 3.05f);
		Assert.Equal((4f, 0f), (Speed, energy.slider.value));

		play.Run("tap Button_pause", "wait 1");
		Assert.True(play.Shows("Panel_pause") && Time.timeScale == 0);
		play.Run("tap Button_resume");
		Assert.Equal((false, 1f), (play.Shows("Panel_pause"), Time.timeScale));
	}

	[Fact]
	public void MonstersShootExplodeSplitBossesUseTheBossBar() {
		Play play = Battle(48, ("level", 60), ("addition_1", 20));
		Game.StopGame();
		int life = Life;
		Monster bomb = Spawn("Skeleton_Bomb", 20, 0);
		play.Until(() => !bomb.gameObject.activeSelf);
		Assert.Equal(life - bomb.ATK, Life);
		Assert.Contains("ExplodeBulletFx", play.Run("list FX"));

		Monster spider = Spawn("Spider", 0, 25); // keeps 12 away and spits venom
		play.Until(() => Life < life - bomb.ATK);
		Assert.Equal(12, Vector3.Distance(spider.transform.position, Hero.transform.position), 0);
		Assert.Contains("ToxicFx", play.Run("list Fx"));
		spider.health.GetDamage(100000);

		Monster rock = Spawn("Rock", 0, -25);
		play.Until(() => play.Run("list Bullet").Contains("Bullet_Rock001 active"));
		rock.health.GetDamage(100000); // breaks into three small ones
		Assert.Equal(3, Monsters.Count(m => Vector3.Distance(m.transform.position, rock.transform.position) < 3.1f));

		Monster boss = Spawn("Rock_Boss", 0, 22, "Boss");
		play.Run("wait 0.1");
		boss.health.GetDamage(1000);
		HealthBar bar = Game.bossHP;
		Assert.Equal((true, (float)boss.health.HP / boss.health.maxHP), (bar.gameObject.activeSelf, bar.value));
		Assert.Equal(3, Game.rControl.killCount);
	}

	[Fact]
	public void DamageGrowsWithLevelGapAndRampageKillsDropTheHeroTakesItAsGiven() {
		Play play = Battle(1, ("level", 3)); // 2 above the stage: +30%
		Monster first = Spawn("Goblin_Purple", 30, 0), second = Spawn("Goblin_Purple", -30, 0);
		play.Run("wait 0.1");
		first.health.GetDamage(10);
		Assert.Equal(7, first.health.HP);
		Assert.Contains("tk2d=r3", play.Run("list Numbers001"));
		Hero.SetRampage();
		second.health.GetDamage(10);
		Assert.Equal(5, second.health.HP); // 10 * 1.3 * 1.1 = 14.3, rounded up

		GameData.instance.pGold = GameData.instance.pJewel = GameData.instance.pStuff = 1;
		float energy = EnergyBar.instance.slider.value;
		second.health.GetDamage(10);
		ResultControl result = Game.rControl;
		Assert.Equal((10, 1, 1, energy + 0.1f), (DataManager.instance.gold, result.jewelCount, result.stuffCount, EnergyBar.instance.slider.value));
		Assert.Contains("label=\"10\"", play.Run("show Label_gold"));

		int life = Life;
		Hero.health.GetDamage(7);
		Hero.SetInvincible();
		Hero.health.GetDamage(7);
		Assert.Equal(life - 7, Life);
		Hero.SetInvincible(); // again while on, and speed twice: each effect goes when its 5 s are up
		Hero.ItemSpeedUp(0.2f);
		Hero.ItemSpeedUp(0.2f);
		string hero = play.Run("wait 5.1", "list PlayerBoy(Clone)");
		Assert.DoesNotContain("InvincibleFx", hero);
		Assert.DoesNotContain("SuperSpeedFx", hero);
	}

	[Fact]
	public void BulletsSlowPushBurnVenomPoisonsSpeedSlotsAddUp() {
		Play play = Battle(1); // level 1 in stage 1: damage as given
		Game.StopGame();
		Monster slowed = Spawn("Goblin_Purple", 0, 20), pushed = Spawn("Goblin_Purple", 20, 0), burnt = Spawn("Goblin_Purple", -20, 0);
		play.Run("wait 0.1");
		Fire("Bullet_Arrow", slowed.body, 1);
		Fire("Bullet_Pellet", pushed.body, 1);
		Fire("Bullet_Fire", burnt.body, 5);
		float y = pushed.transform.position.y;
		Assert.Contains("FrozenFx", play.Run("wait 0.04", "list " + slowed.name));
		Assert.Equal(2.7f, slowed.GetComponent<DistanceAI>().speed, 3);
		Assert.InRange(pushed.transform.position.y - y, 0.9f, 1.01f);
		Assert.Equal(15, burnt.health.HP);
		play.Run("wait 2.5");
		Assert.Equal(13, burnt.health.HP); // a fifth of 5, at least 1, each second
		play.Run("wait 3");
		Assert.Equal((3f, 10), (slowed.GetComponent<DistanceAI>().speed, burnt.health.HP)); // 5 s, then no more
		Fire("Bullet_Arrow", pushed.body, 1); // the frost effect taken back goes to another, then this one is slowed again
		play.Run("wait 0.04");
		Fire("Bullet_Arrow", slowed.body, 1);
		Assert.Contains("FrozenFx", play.Run("wait 0.04", "list " + slowed.name));
		foreach (Monster m in Monsters) m.health.GetDamage(100);

		int life = Life; // venom: 1 a second and 10% slower for 5 s
		Fire("Bullet_Spider", Hero.body, 4);
		Assert.Contains("ToxicFx", play.Run("wait 0.04", "list Fx"));
		Assert.Equal((life - 4, 4 - 0.5f), (Life, Speed)); // 5 less the rifle's 20%
		Hero.ItemSpeedUp(0.2f); // each speed slot adds on its own
		Hero.SetRampage();
		Assert.Equal(3.5f + 1 + 2.5f, Speed);
		Hero.OnFrozen(2); // frost takes venom's slot, its end clears it
		Assert.Equal(7 - 0.5f, Speed);
		play.Run("wait 2.1");
		Assert.Equal(7.5f, Speed);
		play.Run("wait 3.4");
		Assert.Equal((life - 9, 6.5f), (Life, Speed));
		Assert.DoesNotContain("ToxicFx", play.Run("list Fx"));
		Hero.SetRampageFalse();
		Assert.Equal(4f, Speed);
		Hero.OnFrozen(2); // frozen again before the end: the later end counts
		play.Run("wait 1");
		Hero.OnFrozen(2);
		play.Run("wait 1.5");
		Assert.Equal(3f, Speed);
		play.Run("wait 0.6");
		Assert.Equal(4f, Speed);
	}

	[Fact]
	public void TicksSpawnAtDistinctPointsNextBatchWaitsForTheClear() {
		Play play = Battle(25); // the first batch: 4 + 4 goblins every 2.4 s
		Vector3[] points = Game.spawnPoints.Select(t => t.position).ToArray();
		var seen = new List<Monster>();
		int most = 0;
		play.Until(() => {
			Vector3[] fresh = Monsters.Except(seen).Select(m => m.transform.position).ToArray();
			Assert.Equal(fresh.Length, fresh.Intersect(points).Count());
			most = Math.Max(most, fresh.Length);
			seen.AddRange(Monsters.Except(seen));
			return seen.Count == 8;
		});
		Assert.True(most > 1);
		play.Run("wait 5");
		Assert.Equal(8, Monsters.Length);
		foreach (Monster m in Monsters) m.health.GetDamage(100000);
		play.Run("wait 2.5");
		Assert.NotEmpty(Monsters);
	}

	[Fact]
	public void PickupsActWhenTouchedOneTimeGunLastsAMagazine() {
		Play play = Battle(1);
		UnityEngine.Random.seed = 4; // a medical kit at (11, -2) after 15 s
		play.Until(() => Bar < 1 && play.Shows("Item001"));
		Walk(play, 11, -2);
		Assert.Contains("Item001 inactive", play.Run("show Item001"));
		Assert.Equal(1, Bar);
		Assert.Contains("获得：医疗包", play.Run("show Label_tips"));

		Walk(play, 8, -17); // a shotgun, for its 15 rounds
		Assert.Contains("获得：霰弹枪", play.Run("show Label_tips"));
		Assert.Equal("Gun_5(Clone)", Gun);
		float start = Time.time;
		play.Run("press ShootButton");
		play.Until(() => Gun == "Gun_1(Clone)");
		Assert.InRange(Time.time - start, 14, 15.5f);
		Assert.False(GunSelector.instance.oneTime);
	}

	[Fact]
	public void TheFlamethrowerRefillsTenASecondAfterItRunsDry() {
		Play play = Battle(1, ("weapon_equip", 6), ("weapon_6", 0));
		ParticleSystem flame = Hero.gunTran.GetComponentInChildren<FireGun>().pe;
		play.Run("press ShootButton");
		play.Until(() => flame.enableEmission);
		play.Until(() => !flame.enableEmission); // 100, 10 a shot, a shot a second
		play.Run("wait 0.5", "release ShootButton", "wait 2.5", "press ShootButton"); // held dry, then 2 s of refill
		play.Until(() => flame.enableEmission);
		float start = Time.time;
		play.Until(() => !flame.enableEmission);
		Assert.InRange(Time.time - start, 1.9f, 2.2f);
	}
}
