/*
 * Builds weapon stats from a weapon id (1 to 9) and a level, taking the level from the saved
 * per-weapon levels in PlayerData. Each id has its own damage table, and the level is clamped into
 * that table. Some ids also step their reload time or refill speed every four levels. Every weapon
 * shares a movement slowdown that shrinks with level.
 */
using UnityEngine;

public class WeaponData
{
	public int damage;			// 伤害
	public int limitBullet;		// 最大可供充填数量（子弹个数）
	public float speedOff;		// 移速降低比例
	public float reloadTime;	// 把子弹填满所需要的时间

	public float rate;			// rate of fire, every second shoot（射速，射击速率，即每秒发射的量）

	public float bulletSpeed;	// 子弹速度
	public float bulletDistance;// 射击范围
	
	public int energeConsume;	// （火箭炮）消耗炸弹个数	
	public int reloadSpeed;		// （火箭炮）补充子弹每秒补充多少个

	/// <summary>
	/// The private constructor means instances come only from the static GetData factories.
	/// </summary>
	private WeaponData(){}
	
	//名称
	public static string[] names = new string[]{"步枪", "转轮枪", "连弩", "冲锋枪", "霰弹枪", "巴洛格喷火枪", "榴弹炮", "重型机枪", "激光枪"};
	//音效
	public static string[] sounds = new string[]{"单发子弹", "单发子弹", "弩箭", "单发子弹", "霰弹枪", "喷火枪", "炮弹发射", "重型机枪", "激光枪"};
	
	/// <summary>
	/// Ids outside 1 to 9 match no case. They keep zero damage and ammo, and their level is not
	/// clamped.
	/// </summary>
	private static WeaponData GetData(int id, int level)
	{
		WeaponData data = new WeaponData();
		
		data.bulletDistance = 15;
		// 防止错误保存，默认为步枪
		if(level < 0)
		{
			// A negative saved level falls back to weapon 1 at its own saved level.
			id = 1;
			level = GetLevelById(1);
		}
		int[] damages;
		switch(id)
		{
		case 1:
			damages = new int[16]{4, 5, 6, 7, 8, 10, 12, 14, 17, 20, 23, 26, 30, 34, 38, 42};
			level = Mathf.Clamp(level, 0, damages.Length - 1);
			data.damage = damages[level];
			
			data.limitBullet = 20;
			data.reloadTime = 2;
			
			data.rate = 2;
			data.bulletSpeed = 30;
			break;
		case 2:
			damages = new int[16]{8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 40};
			level = Mathf.Clamp(level, 0, damages.Length - 1);
			data.damage = damages[level];
			
			data.limitBullet = 6;
			float[] reloadTimes = new float[4]{3, 2, 1.5f, 1};
			// After clamping, the level is at most 15, so level / 4 is 0 to 3. Level 9 gives a
			// reload time of 1.5.
			data.reloadTime = reloadTimes[level / 4];
			
			data.rate = 1;
			data.bulletSpeed = 30;
			break;
		case 3:
			damages = new int[20]{1, 2, 3, 4, 5, 6, 7, 8, 10, 12, 14, 16, 20, 22, 24, 26, 30, 33, 36, 40};
			level = Mathf.Clamp(level, 0, damages.Length - 1);
			data.damage = damages[level];
			
			// This weapon has no ammo cap and no reload time.
			data.limitBullet = 0;
			data.reloadTime = 0;
			
			data.rate = 6;
			data.bulletSpeed = 30;
			break;
		case 4:
			damages = new int[20]{4, 5, 6, 7, 8, 10, 12, 14, 17, 20, 23, 26, 30, 34, 38, 42, 47, 52, 57, 62};
			level = Mathf.Clamp(level, 0, damages.Length - 1);
			data.damage = damages[level];
			
			data.limitBullet = 30;
			data.reloadTime = 2;
			
			data.rate = 3;
			data.bulletSpeed = 30;
			break;
		case 5:
			damages = new int[20]{4, 5, 6, 7, 8, 10, 12, 14, 22, 25, 28, 31, 35, 39, 43, 48, 57, 62, 67, 72};
			level = Mathf.Clamp(level, 0, damages.Length - 1);
			data.damage = damages[level];
			
			data.limitBullet = 15;
			data.reloadTime = 2;
			
			data.rate = 1;
			data.bulletSpeed = 30;
			break;
		case 6:
			damages = new int[20]{4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 22, 25, 28, 31, 35, 40, 45, 50};
			level = Mathf.Clamp(level, 0, damages.Length - 1);
			data.damage = damages[level];
			
			data.limitBullet = 100;
			
			// 炸弹消耗和补充
			data.energeConsume = 10;
			// reloadSpeed is the amount added each second by FireGun's ReLoadEnerge, which takes
			// 10 per shot. A full load of 100 is ten shots. At level 12, level / 4 is 3, so the
			// weapon refills 25 per second.
			int[] reloadSpeeds = new int[5]{10, 10, 15, 25, 40};
			data.reloadSpeed = reloadSpeeds[level / 4];
			
			data.rate = 1;
			data.bulletSpeed = 100;
			break;
		case 7:
			damages = new int[20]{4, 5, 6, 7, 9, 11, 13, 15, 17, 20, 23, 26, 30, 34, 38, 42, 47, 52, 57, 62};
			level = Mathf.Clamp(level, 0, damages.Length - 1);
			data.damage = damages[level];
			
			data.limitBullet = 10;
			data.reloadTime = 3;
			
			data.rate = 1;
			data.bulletSpeed = 30;
			data.bulletDistance = 30;
			break;
		case 8:
			damages = new int[24]{10, 15, 20, 25, 30, 35, 40, 45, 55, 65, 75, 85, 95, 105, 115, 125, 140, 155, 170, 185, 205, 225, 245, 265};
			level = Mathf.Clamp(level, 0, damages.Length - 1);
			data.damage = damages[level];
			
			data.limitBullet = 300;
			reloadTimes = new float[6]{5, 5, 4, 4, 3, 2};
			// Levels 0 to 23 map to indexes 0 to 5, matching the six reload times.
			data.reloadTime = reloadTimes[level / 4];
			
			data.rate = 10;
			data.bulletSpeed = 30;
			data.bulletDistance = 100;
			break;
		case 9:
			damages = new int[24]{10, 15, 20, 25, 30, 35, 40, 45, 55, 65, 75, 85, 95, 105, 115, 125, 140, 155, 170, 185, 205, 225, 245, 265};
			level = Mathf.Clamp(level, 0, damages.Length - 1);
			data.damage = damages[level];
			
			data.limitBullet = 5;
			data.reloadTime = 2;
			data.rate = 1;
			data.bulletSpeed = 30;
			data.bulletDistance = 100;
			break;
		}
		
		Debug.Log("weapon level " + level);
		// The slowdown is indexed by the clamped level / 4. Level 9 gives 10 / 100 = 0.1, which
		// SetWeaponSpeedOff turns into a 10% cut of base speed. Level 16 and above gives 0.
		int[] speedOffs = new int[]{20, 15, 10, 5, 0, 0};
		data.speedOff = (float)speedOffs[level/4] / 100;
		return data;
	}
	
	public static WeaponData GetData(int id)
	{
		return GetData(id, GetLevelById(id));
	}
	
	/// <summary>
	/// In chapter 0 before stage index 11, the weapon gets level 24, which each case clamps to its
	/// top entry. Weapon 1 becomes level 15 with damage 42, and weapon 8 becomes level 23 with
	/// damage 265. Otherwise the level comes from the equipped weapon, not from this id.
	/// </summary>
	public static WeaponData GetOneTimeData(int id)
	{
		if(PlayerData.instance.stage_index < 11 && PlayerData.instance.chapter_index == 0)
			return GetData(id, 24);
		else
			return GetData(id, GetLevelById(PlayerData.instance.weapon_equip));
	}
	
	/// <summary>
	/// Unknown ids return level 0.
	/// </summary>
	public static int GetLevelById(int id)
	{
		int level = 0;
		switch(id)
		{
		case 1:
			level = PlayerData.instance.weapon_1;
			break;
		case 2:
			level = PlayerData.instance.weapon_2;
			break;
		case 3:
			level = PlayerData.instance.weapon_3;
			break;
		case 4:
			level = PlayerData.instance.weapon_4;
			break;
		case 5:
			level = PlayerData.instance.weapon_5;
			break;
		case 6:
			level = PlayerData.instance.weapon_6;
			break;
		case 7:
			level = PlayerData.instance.weapon_7;
			break;
		case 8:
			level = PlayerData.instance.weapon_8;
			break;
		case 9:
			level = PlayerData.instance.weapon_9;
			break;
		}
		return level;
	}
}
