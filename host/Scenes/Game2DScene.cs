/*
 * Registers the battle prefabs, then the Game2D scene builder. Build creates the camera, three
 * spawn pools, eight spawn points, the GameControl object with its loaders and item spawners, and
 * then the NGUI screen. Most screen parts are given to their controllers while being built; panels
 * and effects that appear later are hidden or made transparent after setup. GameControl receives
 * the screen objects only at the end, once they exist.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using static SceneKit;

// The battle: camera, the FX/Bullet/Item pools, spawn points, GameControl with the stage, hero and gun
// loaders, and the NGUI screen (joystick, shoot button, bars, items, bomb, tips, revive, results,
// the battle tutorial). Assets are in Game2DPrefabs.
public static class Game2DScene {

	public static void Register() {
		// Fills the Fx, Bullets, Items and Guns arrays that Build reads, so it has to run first.
		Game2DPrefabs.Register();
		EngineHost.RegisterScene("Game2D", Build);
	}

	/// <summary>
	/// One PrefabPool per prefab with nothing preloaded, so instances are made only when first
	/// spawned.
	/// </summary>
	static void Pool(string name, GameObject[] prefabs) {
		Add<SpawnPool>(Obj(name), p => {
			p.poolName = name;
			foreach (GameObject g in prefabs) p.perPrefabPoolOptions.Add(new PrefabPool(g.transform) { preloadAmount = 0 });
		});
	}

	// A tappable button with its caption as a child label.
	static GameObject TextButton(GameObject parent, string name, string text) {
		GameObject b = Button(parent, name, "按钮");
		Label(b, "Label", text);
		return b;
	}

	static void Build() {
		Add<CameraMove>(Obj("Main Camera"), c => { c.height = 0; c.distance = 10; c.smoothMove = 5; });

		Pool("FX", Game2DPrefabs.Fx);
		Pool("Bullet", Game2DPrefabs.Bullets);
		Pool("Item", Game2DPrefabs.Items);

		// Around the edges of the map; the boss comes in at 7, top centre.
		Vector2[] at = { new Vector2(-34, 20), new Vector2(34, 20), new Vector2(34, 0), new Vector2(34, -20),
			new Vector2(0, -22), new Vector2(-34, -20), new Vector2(-34, 0), new Vector2(0, 22) };
		GameObject points = Obj("SpawnPoints");
		// Eight points named SpawnPoint0 to SpawnPoint7.
		Transform[] spawnPoints = at.Select((p, i) => Obj("SpawnPoint" + i, points, p.x, p.y).transform).ToArray();

		EasyJoystick stick = Add<EasyJoystick>(Obj("EasyJoystick"));
		GameObject game = Obj("GameControl");
		// The screen objects GameControl also needs are assigned near the end of Build, once they
		// exist.
		GameControl control = Add<GameControl>(game, g => { g.eJoystick = stick; g.spawnPoints = spawnPoints; });
		Add<StageLoader>(game);
		Add<PlayerLoader>(game);
		Add<GunSelector>(game, g => g.guns = Game2DPrefabs.Guns);
		// Items start appearing after 15 s, then every 20 s, inside a 30 by 18 area; weapons below
		// use 20 s and 40 s.
		Add<AutoSpawnedItem>(game, a => { a.delay = 15; a.interval = 20; a.spawnedWidth = 30; a.spawnedHeigh = 18; });
		Add<AutoSpawnedWeapon>(game, a => { a.delay = 20; a.interval = 40; a.spawnedWidth = 30; a.spawnedHeigh = 18; });

		GameObject root = Obj("UI Root");

		GameObject joystick = Sprite(root, "Joystick", "摇杆底").gameObject;
		UISprite pointer = Sprite(joystick, "DirPointer", "方向");
		pointer.enabled = false;
		Add<DirPointer>(pointer.gameObject, d => d.sprite = pointer);
		Add<TouchPoint>(Sprite(joystick, "TouchPoint", "摇杆").gameObject, t => t.radius = 60);

		GameObject shoot = Button(root, "ShootButton", "射击");
		Add<ShootButton>(shoot);

		GameObject pausePanel = Sprite(root, "Panel_pause", "底框").gameObject;
		Label(pausePanel, "Label_pause", "暂停");
		GameObject resume = Button(pausePanel, "Button_resume", "继续", true);
		// Resume unpauses and hides the panel; the pause button below does the opposite.
		OnClick(resume, () => { GameControl.instance.PauseGame(false); pausePanel.SetActive(false); });
		pausePanel.SetActive(false);
		GameObject pause = Button(root, "Button_pause", "暂停", true);
		OnClick(pause, () => { GameControl.instance.PauseGame(true); pausePanel.SetActive(true); });

		HealthBar selfHP = Game2DPrefabs.Bar(Sprite(root, "HealthBar_self", "血条").gameObject, 1);
		HealthBar bossHP = Game2DPrefabs.Bar(Sprite(root, "HealthBar_boss", "boss血条").gameObject, 1);
		// The boss bar stays hidden until a script shows it.
		bossHP.gameObject.SetActive(false);

		GameObject gold = Obj("DataManager", root);
		Sprite(gold, "Sprite_gold", "金币");
		UILabel goldLabel = Label(gold, "Label_gold", "0");
		Add<DataManager>(gold, d => d.goldLabel = goldLabel);

		GameObject bomb = Sprite(root, "Panel_bomb", "底框").gameObject;
		Label(bomb, "Label_bomb", "释放超级炸弹？");
		BombControl bombControl = Add<BombControl>(bomb);
		OnClick(Button(bomb, "Button_bombYes", "确定", true), bombControl.ButtonYes);
		OnClick(Button(bomb, "Button_bombNo", "取消", true), bombControl.ButtonNo);
		bomb.SetActive(false);
		GameObject energy = Button(root, "EnergyBar", "能量条");
		UISlider energySlider = Add<UISlider>(energy);
		Add<EnergyBar>(energy, e => { e.slider = energySlider; e.bombControl = bombControl; });

		GameObject items = Obj("ItemManager", root);
		ItemButton[] slots = Each(4, i => {
			GameObject b = Button(items, "Item" + (i + 1), "", true);
			UILabel count = Label(b, "Label_count");
			return Add<ItemButton>(b, x => { x.sprite = b.GetComponent<UISprite>(); x.label = count; x.button = b.GetComponent<UIButton>(); });
		});
		Add<ItemManager>(items, m => m.items = slots);

		UISprite warning = Sprite(root, "Warning", "红屏");
		// Starts transparent; its tween fades it in when played.
		warning.alpha = 0;
		TweenAlpha warningTween = Tween<TweenAlpha>(warning.gameObject, 0.5f, t => { t.from = 0; t.to = 1; });
		Add<WarningControl>(warning.gameObject, w => { w.sprite = warning; w.tw = warningTween; });

		GameObject batch = Obj("BatchTips", root);
		UISprite batchBg = Sprite(batch, "Sprite_batchBg", "黑底");
		UITweener bgTween = Tween<TweenAlpha>(batchBg.gameObject, 1, t => { t.from = 0; t.to = 0.625f; });
		UILabel batchLabel = Label(batch, "Label_batch");
		UITweener labelTween = Tween<TweenAlpha>(batchLabel.gameObject, 1, t => { t.from = 0; t.to = 1; });
		UISprite character = Sprite(batch, "Sprite_character");
		BatchTips batchTips = Add<BatchTips>(batch, b => { b.tweens = new[] { bgTween, labelTween }; b.charater = character; });
		// When the background fade finishes, BatchTips.TweenFinished runs.
		EventDelegate.Add(bgTween.onFinished, batchTips.TweenFinished);
		// The background, label and character start hidden until BatchTips shows them.
		batchBg.gameObject.SetActive(false);
		batchLabel.gameObject.SetActive(false);
		character.gameObject.SetActive(false);

		GameObject tips = Obj("Tips", root);
		UILabel tipsLabel = Label(tips, "Label_tips");
		// Transparent until its tween plays.
		tipsLabel.alpha = 0;
		TweenAlpha tipsTween = Tween<TweenAlpha>(tipsLabel.gameObject, 0.3f, t => { t.from = 0; t.to = 1; });
		Add<TipsController>(tips, c => { c.label = tipsLabel; c.tw = tipsTween; });

		GameObject head = Obj("HeadTips", root);
		UILabel reload = Label(head, "Label_reload", "装弹中...");
		// The reload caption stays disabled until HeadTips turns it on.
		reload.enabled = false;
		Add<HeadTips>(head, h => h.label = reload);

		GameObject revive = Sprite(root, "Panel_revive", "底框").gameObject;
		UILabel reviveLabel = Label(revive, "Label_revive");
		GameObject btRevive = TextButton(revive, "Button_revive", "复活");
		GameObject btGiveUp = TextButton(revive, "Button_giveup", "放弃");
		ReviveControl reviveControl = Add<ReviveControl>(revive, r => { r.btRevive = btRevive; r.btGiveUp = btGiveUp; r.label = reviveLabel; });
		revive.SetActive(false);

		GameObject result = Sprite(root, "Panel_result", "结算底").gameObject;
		UITweener resultTween = Tween<TweenAlpha>(result, 0.5f, t => { t.from = 0; t.to = 1; });
		UISprite title = Sprite(result, "Sprite_title");
		UISprite resultCharacter = Sprite(result, "Sprite_character");
		string[] labelNames = { "Label_time", "Label_kill", "Label_gold", "Label_stuff", "Label_jewel", "Label_exp", "Label_goldBonus", "Label_expBonus" };
		UILabel[] resultLabels = labelNames.Select(n => Label(result, n)).ToArray();
		UISprite stuff = Sprite(result, "Sprite_stuff");
		UISprite jewel = Sprite(result, "Sprite_jewel", "宝石");
		GameObject[] stars = Each(3, i => Sprite(result, "Star" + (i + 1), "星星").gameObject);
		// Stars start hidden so the result screen can turn on the ones earned.
		foreach (GameObject s in stars) s.SetActive(false);
		GameObject exp = Sprite(result, "ExpBar", "经验条").gameObject;
		UISlider expSlider = Add<UISlider>(exp);
		UILabel level = Label(exp, "Label_level");
		Add<ExpBar>(exp, e => { e.slider = expSlider; e.label = level; });
		GameObject restart = TextButton(result, "Button_restart", "重新开始");
		GameObject next = TextButton(result, "Button_next", "下一关");
		GameObject back = TextButton(result, "Button_back", "返回");
		GameObject panelLock = Sprite(result, "Panel_lock", "底框").gameObject;
		Label(panelLock, "Label_lock", "解锁后续关卡");
		GameObject unlock = TextButton(panelLock, "Button_unlock", "解锁");
		panelLock.SetActive(false);
		ResultControl resultControl = Add<ResultControl>(result, r => {
			r.btRestart = restart; r.btNext = next; r.btBack = back; r.title = title; r.charater = resultCharacter;
			r.pauseButton = pause; r.resultlabels = resultLabels; r.stuffSprite = stuff; r.jewelSprite = jewel;
			r.stars = stars; r.tw = resultTween; r.panel_lock = panelLock; r.button_yes = unlock;
		});
		// The whole result panel is hidden until the battle ends.
		result.SetActive(false);

		// GameControl was added before these objects were made, so they are assigned here.
		control.eButton = shoot;
		control.nguiJoystick = joystick;
		control.rControl = resultControl;
		control.reviveControl = reviveControl;
		control.selfHP = selfHP;
		control.bossHP = bossHP;
		control.warning = warning.GetComponent<WarningControl>();

		// The tutorial: NewGuideControl2 sits on objs[0], so a finished tutorial (guide 1) removes it
		// with its instance.
		GameObject guide = Obj("NewGuide", root);
		string[] texts = { "拖动左边摇杆移动，按住右边按钮射击", "能量满了！点击能量条释放超级炸弹", "点击返回，回到主界面领取奖励" };
		GameObject[] steps = texts.Select((text, i) => {
			GameObject step = Button(guide, "Step" + (i + 1), "遮罩");
			Sprite(step, "Sprite_hand", "手");
			Label(step, "Label_step", text);
			// Only the first step starts visible.
			step.SetActive(i == 0);
			return step;
		}).ToArray();
		// objs also lists the joystick, shoot button, energy bar, result back button and
		// experience bar.
		Add<NewGuideControl2>(guide, g => { g.steps = steps; g.objs = new[] { guide, joystick, shoot, energy, back, exp }; });
	}
}
