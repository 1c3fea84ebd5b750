using System.Linq;
using UnityEngine;
using static SceneKit;

// The battle's assets: heroes, guns, bullets, effects, field items, the monsters packed into their
// asset bundles, the chapter maps and the battle's music and sounds. Art is blank (sprite names only).
public static class Game2DPrefabs {

	public static GameObject[] Guns, Fx, Bullets, Items;

	public static void Register() {
		Player("PlayerBoy", "boy");
		Player("PlayerGirl", "girl");
		string[] bullets = { "Bullet_Rifle", "Bullet_Revolver", "Bullet_Arrow", "Bullet_SMG", "Bullet_Shot", "Bullet_Fire", "Bullet_Shell", "Bullet_HMG", "Bullet_Laser" };
		Guns = bullets.Select((b, i) => Gun(i + 1, b)).ToArray();
		const SimpleBullet.ShootTarget monster = SimpleBullet.ShootTarget.MONSTER, player = SimpleBullet.ShootTarget.PLAYER;
		Bullets = new[] {
			Bullet("Bullet_Rifle", 1, monster, 2), Bullet("Bullet_Revolver", 1, monster, 2), Bullet("Bullet_Arrow", 3, monster, 2),
			Bullet("Bullet_SMG", 1, monster, 2), Bullet("Bullet_Pellet", 2, monster, 1), Bullet("Bullet_Fire", 6, monster, 0.6f, true),
			Bullet("Bullet_Shell", 4, monster, 2), Bullet("Bullet_HMG", 1, monster, 2), Laser(),
			Prefab("Bullet_Shot", g => Add<ShotBullet>(g, s => s.shotNum = 5)),
			Bullet("Bullet_Spider", 7, player, 3, false, 12, 20), Bullet("Bullet_Rock", 1, player, 3, false, 10, 20),
		};
		Fx = new[] {
			Effect("AppearFx", 0.5f), Effect("BleedFx", 0.5f), Effect("BulletFx", 0.3f), Effect("LaserFx", 0.3f),
			Effect("CrossBowFx", 0.3f), Effect("ExplodeBulletFx", 0.6f), Effect("FrozenFx", 0), Effect("ToxicFx", 0),
			Effect("FireHurtFx", 0), Effect("RampageFx", 0), Effect("SuperSpeedFx", 0), Effect("InvincibleFx", 0),
			Numbers(), Prefab("BloodStains", g => { Animated(g, "BloodStains", false); Add<BloodStains>(g, b => b.life = 3); }), Fireworks(),
		};
		Items = new[] { Item("Item"), Item("Weapon") };
		Monsters();
		for (int i = 0; i < 6; i++) {
			Prefab("Map" + i, g => Add<tk2dSprite>(g, s => s.spriteName = "map" + i), "Prefabs/Map/Map" + i);
			EngineHost.RegisterResource("Music/bg" + (i + 1), AudioClip.Create("bg" + (i + 1), 44100 * 90, 2, 44100, false, false));
		}
		foreach (string s in WeaponData.sounds.Concat(new[] { "炮弹爆炸", "health", "bullet", "speed", "shield" }).Distinct())
			EngineHost.RegisterResource("Sound/" + s, AudioClip.Create(s, 22050, 1, 44100, false, false));
	}

	// A health bar: UISlider and HealthBar on the object.
	public static HealthBar Bar(GameObject go, float value) {
		UISlider slider = Add<UISlider>(go, s => s.value = value);
		return Add<HealthBar>(go, h => h.slider = slider);
	}

	// A sprite with an animator holding one clip, the default.
	static tk2dSpriteAnimator Animated(GameObject go, string name, bool loop) {
		Add<tk2dSprite>(go, s => s.spriteName = name);
		return Add<tk2dSpriteAnimator>(go, a => a.Library.clips.Add(new tk2dSpriteAnimationClip {
			name = name, frameCount = 8, fps = 16, wrapMode = loop ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once }));
	}

	// The walking body: sprite, the idle0-7 / run0-7 clips and the DirAnimator that picks them.
	static DirAnimator Walker(GameObject go, string look) {
		Add<tk2dSprite>(go, s => s.spriteName = look);
		Add<tk2dSpriteAnimator>(go, a => {
			foreach (string clip in new[] { "idle", "run" })
				for (int d = 0; d < 8; d++)
					a.Library.clips.Add(new tk2dSpriteAnimationClip { name = clip + d, frameCount = 8, fps = 10, wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop });
		});
		return Add<DirAnimator>(go);
	}

	static BoxCollider2D Trigger(GameObject go, float w, float h) {
		return Add<BoxCollider2D>(go, c => { c.isTrigger = true; c.size = new Vector2(w, h); });
	}

	static void Player(string name, string look) {
		GameObject dead = Prefab(name + "_Dead", g => Add<tk2dSprite>(g, s => s.spriteName = look + "_failed"));
		Prefab(name, p => {
			p.tag = "Player";
			Add<Rigidbody2D>(p);
			BoxCollider2D body = Trigger(Obj("Body", p, 0, 1.5f), 1.5f, 3);
			GameObject sprite = Obj("Sprite", p);
			DirAnimator animator = Walker(sprite, look);
			// Low: the gun ignores monsters nearer than 3, and melee ones stop 4 from the hero's feet.
			GameObject gun = Obj("Gun", p, 0, 0.5f);
			FxManager fx = Add<FxManager>(Obj("Fx", p, 0, 1.5f));
			// Speed 5, as PlayerManager's examples of its speed slots take it.
			Movement movement = Add<Movement>(p, m => { m.speed = 5; m.animator = animator; });
			Health health = Add<Health>(p);
			Add<PlayerManager>(p, m => {
				m.movement = movement; m.health = health; m.body = body; m.bodySprite = sprite.GetComponent<tk2dSprite>();
				m.avater = dead; m.gunTran = gun.transform; m.fxManager = fx;
			});
		}, "Prefabs/Players/" + name);
	}

	// GunSelector.guns[id - 1]: the flamethrower (6) is a FireGun, the shotgun (5) fires a ShotBullet's pellets.
	static GameObject Gun(int id, string bullet) {
		return Prefab("Gun_" + id, g => {
			Add<tk2dSprite>(g, s => s.spriteName = WeaponData.names[id - 1]);
			if (id == 6) {
				ParticleSystem flame = Add<ParticleSystem>(Obj("Flame", g, 0, 1), p => p.enableEmission = false);
				Add<FireGun>(g, f => { f.id = id; f.bulletName = bullet; f.pe = flame; });
			} else {
				Add<SimpleShooter>(g, s => { s.id = id; s.bulletName = bullet; if (id == 5) s.shotBulletName = "Bullet_Pellet"; });
			}
		});
	}

	// Speed and distance of the hero's bullets come from the gun; a monster's are set here.
	static GameObject Bullet(string name, int type, SimpleBullet.ShootTarget target, float life, bool pierce = false, float speed = 0, float distance = 0) {
		return Prefab(name, g => {
			Add<Rigidbody2D>(g);
			Trigger(g, 0.5f, 1);
			Add<tk2dSprite>(Obj("Sprite", g), s => s.spriteName = name);
			Add<SimpleBullet>(g, b => {
				b.type = type; b.targetType = target; b.life = life; b.dontDestroy = pierce; b.speed = speed; b.distance = distance;
			});
		});
	}

	// The laser passes through monsters; its beam is unveiled from the bottom as it flies.
	static GameObject Laser() {
		return Prefab("Bullet_Laser", g => {
			Add<Rigidbody2D>(g);
			Trigger(g, 0.6f, 3);
			tk2dClippedSprite beam = Add<tk2dClippedSprite>(Obj("Beam", g), s => s.spriteName = "激光");
			Add<SimpleBullet>(g, b => { b.type = 5; b.targetType = SimpleBullet.ShootTarget.MONSTER; b.life = 2; b.dontDestroy = true; });
			Add<ClipBullet>(g, c => { c.sprite = beam; c.dir = ClipBullet.Direction.V; c.speed = 4; });
		});
	}

	// An animation from the "FX" pool: played on spawn; with a life it goes back to the pool by itself,
	// without one it loops until its owner despawns it.
	static GameObject Effect(string name, float life) {
		return Prefab(name, g => {
			tk2dSpriteAnimator anim = Animated(g, name, life == 0);
			Add<AutoPlay>(g, a => a.anim = anim);
			if (life > 0) Add<FlashLight>(g, f => f.lifeTime = life);
		});
	}

	// Damage numbers: up to four digits rising, then back to the pool.
	static GameObject Numbers() {
		return Prefab("Numbers", g => {
			tk2dSprite[] digits = Each(4, i => Add<tk2dSprite>(Obj("Digit" + i, g, i * 0.6f - 0.9f), s => s.spriteName = "r0"));
			TweenPosition tw = Tween<TweenPosition>(g, 0.6f);
			Tk2dNumber number = Add<Tk2dNumber>(g, n => { n.sprites = digits; n.tw = tw; });
			tw.onFinished.Add(new EventDelegate(number, "Hide"));   // by name: each copy calls its own
		});
	}

	// The result screen's fireworks, a fading NGUI sprite.
	static GameObject Fireworks() {
		return Prefab("Fireworks", g => {
			Add<UISprite>(g, s => s.spriteName = "烟花");
			Tween<TweenAlpha>(g, 1, t => { t.from = 1; t.to = 0; });
			Add<ResetAlpha>(g);
			Add<FlashLight>(g, f => f.lifeTime = 1);
		});
	}

	// A field item; its behaviour (ItemMedicine...) is added when spawned, the weapon carries ItemWeapon.
	static GameObject Item(string name) {
		return Prefab(name, g => {
			Add<Rigidbody2D>(g);
			Add<CircleCollider2D>(g, c => { c.isTrigger = true; c.radius = 1; });
			Add<tk2dSprite>(Obj("Sprite", g));
			if (name == "Weapon") Add<ItemWeapon>(g);
		});
	}

	static void Monsters() {
		string[] goblins = { "Goblin_Purple", "Goblin_Blue", "Goblin_Red", "Goblin_Gray" };
		for (int n = 0; n < goblins.Length; n++) Register(goblins[n], Monster<Monster>(goblins[n], 20 + n * 10, 2 + n, 3 + n * 0.2f));
		Register("Crow", Monster<Monster>("Crow", 25, 3, 5.5f));
		Register("Skeleton", Monster<Monster>("Skeleton", 50, 5, 3));
		Register("Skeleton_Bomb", Monster<SkeletonBomb>("Skeleton_Bomb", 30, 10, 4, 3.5f));
		Register("Rock_Small", Monster<Monster>("Rock_Small", 20, 3, 3.5f));
		Register("Goblin_Boss", Monster<Monster>("Goblin_Boss", 400, 10, 3, 4, null, true));
		Register("Wolfs", Monster<Monster>("Wolf", 40, 5, 5), Monster<Monster>("Wolf_Boss", 500, 12, 4.5f, 4, null, true));
		Register("Spiders", Monster<Spider>("Spider", 40, 4, 2.5f, 12, "Bullet_Spider"), Monster<Spider>("Spider_Boss", 500, 10, 2.5f, 12, "Bullet_Spider", true));
		Register("Rocks", Monster<Rock>("Rock", 80, 5, 2, 10, "Bullet_Rock"), Monster<Rock>("Rock_Boss", 700, 12, 2, 10, "Bullet_Rock", true));
		Register("Necromancers", Monster<Monster>("Necromancer", 60, 6, 2.5f), Monster<Monster>("Necromancer_Boss", 800, 14, 2.5f, 4, null, true));
	}

	// The bundle StageLoader and ResCache download: "jar:file://" + dataPath + "!/assets/" + name + ".assetbundle".
	static void Register(string bundle, params GameObject[] monsters) {
		EngineHost.RegisterBundle("jar:file://" + Application.dataPath + "!/assets/" + bundle + ".assetbundle", new AssetBundle(monsters));
	}

	// A monster: tag "Enemy", the body collider bullets hit as a child, its own head bar; a ranged one
	// (bullet) keeps its distance and shoots through MonsterShooter. Bosses are twice the size.
	static GameObject Monster<T>(string name, int hp, int atk, float speed, float distance = 4, string bullet = null, bool boss = false) where T : Monster {
		float k = boss ? 2 : 1;
		return Prefab(name, m => {
			m.tag = "Enemy";
			BoxCollider2D body = Trigger(Obj("Body", m, 0, 1.25f * k), 2 * k, 2.5f * k);
			DirAnimator walker = Walker(Obj("Sprite", m), name);
			HealthBar bar = Bar(Obj("HP", m, 0, 3 * k), 1);
			bar.gameObject.SetActive(false);
			Health health = Add<Health>(m, h => { h.maxHP = hp; h.hpBar = bar; h.sprite = walker.GetComponent<tk2dSprite>(); });
			T monster = Add<T>(m, x => { x.isBoss = boss; x.body = body; x.health = health; x.ATK = atk; x.SPEED = speed; });
			DistanceAI ai = Add<DistanceAI>(m, a => { a.speed = speed; a.distance = distance; a.attackInterval = bullet == null ? 2 : 3; });
			Add<StatusEffects>(m, s => { s.ai = ai; s.monster = monster; });
			if (bullet == null) return;
			MonsterShooter shooter = Add<MonsterShooter>(Obj("Shooter", m, 0, 1.25f * k), s => { s.bulletName = bullet; s.damage = atk; });
			if (monster is Rock rock) rock.shooter = shooter;
			if (monster is Spider spider) spider.shooter = shooter;
		});
	}
}
