/*
 * Singleton of reward and difficulty numbers. The constructor derives the rampage values from
 * PlayerData's intensify levels. InitGameData or InitEndlessGameData then set the damage factor
 * and the monster-count and monster-type coefficients for a stage. Setting instance to null makes
 * the next read rebuild everything from the current PlayerData. Health reads deltaDamagefactor and
 * rampageDamageAddition when it scales damage dealt to enemies.
 */
using UnityEngine;

public class GameData
{
	private static GameData _instance;

	public float pStuff; //出现碎片概率
	public int stuffId; //出现碎片id
	public int levelGold; //通关奖励金币
	public int levelExp; //通关奖励经验
	public float pGold = 0.01f; //掉金币概率
	public float pJewel = 0.01f; //掉钻石概率

	public float deltaDamagefactor; //伤害差系数
	/// <summary>
	/// Indexed by intensify_1, which must lie in 0 to 7.
	/// </summary>
	private int[] additions = { 0, 1, 2, 3, 4, 6, 8, 10 };
	public int k1; //怪物数量系数
	public int k2; //怪物类型系数

	public float deltaRampageSpeed; //Rampage增量 攻速
	public float rampageDuration; //Rampage持续时间（秒） 增量部分
	public int rampageAddAmount; //每被攻击一次增加计时 增量部分
	public float rampageDamageAddition; //Rampage期间的攻击增量 	

	public string[] stuffNames = { "强化金属", "晶合金", "秘银", "陨铁", "巫师之心" };

	private GameData()
	{
		// Example: intensify_3 = 2 gives a speed increment of 0.6 and a damage multiplier of 1.2.
		deltaRampageSpeed = 0.5f + 0.05f * PlayerData.instance.intensify_3;
		rampageDuration = 3f + PlayerData.instance.intensify_2 * 0.5f;
		rampageAddAmount = 10 + additions[PlayerData.instance.intensify_1];
		rampageDamageAddition = 1.1f + 0.05f * PlayerData.instance.intensify_3;
	}

	public static GameData instance
	{
		get
		{
			// Built lazily on first read, so PlayerData must already be usable because the
			// constructor reads it.
			if( _instance == null )
			{
				_instance = new GameData();
			}
			return _instance;
		}
		set
		{
			_instance = value;
		}
	}

	public void InitGameData( int lvstage )
	{
		// The level gap is clamped to ±4, and a gap of ±1 already gives ±0.2. Level 10 at stage 3
		// gives gap 4 and factor 0.5; level 3 at stage 5 gives -0.3.
		int deltaLevel = Mathf.Clamp( PlayerData.instance.level - lvstage, -4, 4 );
		if( deltaLevel == 0 )
		{
			deltaDamagefactor = 0;
		}
		else if( deltaLevel > 0 )
		{
			deltaDamagefactor = deltaLevel * 0.1f + 0.1f;
		}
		else if( deltaLevel < 0 )
		{
			deltaDamagefactor = deltaLevel * 0.1f - 0.1f;
		}
		// Integer division by 17 makes these step functions. lvstage 40 gives 2, so k1 = 4*4+1 =
		// 17 and k2 = 5; any stage below 17 gives 1 and 1.
		k1 = (int)Mathf.Pow( lvstage / 17, 2 ) * 4 + 1;
		k2 = lvstage / 17 * 2 + 1;
	}

	public void InitEndlessGameData( int time )
	{
		// time/180 is integer division, so the coefficients step every 180 seconds: time 400 gives
		// 2, so k1 = 17 and k2 = 4.
		k1 = (int)( 1 + 4 * Mathf.Pow( time / 180, 2 ) );
		k2 = (int)Mathf.Pow( 2, time / 180 );
		deltaDamagefactor = 0;
	}
}
