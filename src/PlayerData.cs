/*
 * Holds the player's saved fields in one lazily made instance, which the private constructor fills
 * from PlayerPrefs. Nothing here writes back, so callers such as ReviveControl store to
 * PlayerPrefs and to these fields themselves. SocketConnection hands each server reply, split into
 * fields, to noticeEvent on the main thread.
 */
using UnityEngine;

/// <summary>
/// The player's fields shared by every screen. The single instance is filled from PlayerPrefs when
/// first used; the screens re-read and write the values they show.
/// </summary>
public class PlayerData
{
	/// <summary>
	/// infinite has the value 5, and ResCache compares chapter_index to it to load the "endless"
	/// batches instead of a stage.
	/// </summary>
	public enum eChapter { chapter1, chapter2, chapter3, chapter4, chapter5, infinite }

	private static PlayerData _instance;

	public string nickname;
	public int avatar;
	public int level;
	public int exp;
	public int hp;
	public int gold;
	public int jewel;
	public int physical;	//体力
	public int energy;		//天赋点
	public int volume;

	public int weapon_1, weapon_2, weapon_3, weapon_4, weapon_5, weapon_6, weapon_7, weapon_8, weapon_9, weapon_10;
	public int weapon_equip;
	public int pops_1, pops_2, pops_3, pops_4, pops_5, pops_6, pops_7, pops_8, pops_9, pops_10;
	public int pops_kuang1, pops_kuang2, pops_kuang3, pops_kuang4;
	public int material_1, material_2, material_3, material_4, material_5, material_6;
	public int intensify_1, intensify_2, intensify_3;
	public int addition_1, addition_2, addition_3;
	public int addition_2time, addition_3time;

	public string chapterData;	//每关星数
	/// <summary>
	/// chapter_index and stage_index are not read from PlayerPrefs, so they start at 0; ResCache
	/// uses them to pick the map prefab and the stage entry.
	/// </summary>
	public int chapter_index;
	public int stage_index;

	//服务器回复 (字段)
	public System.Action<string[]> noticeEvent;

	/// <summary>
	/// The constructor runs on first access, so later PlayerPrefs writes are seen only if a caller
	/// copies them in, as ExpBar does for level and exp.
	/// </summary>
	public static PlayerData instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = new PlayerData();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Experience needed to rise from the current level: 120 at level 1, 20 more each level.
	/// </summary>
	public int level_max_exp
	{
		// At level 5 this is 100 + 5 * 20 = 200; ExpBar subtracts it from exp and raises the level
		// each time exp reaches it.
		get { return 100 + level * 20; }
	}

	/// <summary>
	/// Each field comes from the PlayerPrefs key of the same name, or from the given default when
	/// that key is missing.
	/// </summary>
	private PlayerData()
	{
		avatar = PlayerPrefs.GetInt( "avatar", 0 );
		level = PlayerPrefs.GetInt( "level", 1 );
		exp = PlayerPrefs.GetInt( "exp", 0 );
		hp = PlayerPrefs.GetInt( "hp", 0 );
		gold = PlayerPrefs.GetInt( "gold", 0 );
		// ReviveControl sets this and the "jewel" key together when it spends gems.
		jewel = PlayerPrefs.GetInt( "jewel", 0 );
		physical = PlayerPrefs.GetInt( "physical", 0 );
		energy = PlayerPrefs.GetInt( "energy", 1 );
		volume = PlayerPrefs.GetInt( "volume", 1 );

		weapon_1 = PlayerPrefs.GetInt( "weapon_1", 0 );
		weapon_2 = PlayerPrefs.GetInt( "weapon_2", -2 );
		weapon_3 = PlayerPrefs.GetInt( "weapon_3", -2 );
		weapon_4 = PlayerPrefs.GetInt( "weapon_4", -2 );
		weapon_5 = PlayerPrefs.GetInt( "weapon_5", -2 );
		weapon_6 = PlayerPrefs.GetInt( "weapon_6", -2 );
		weapon_7 = PlayerPrefs.GetInt( "weapon_7", -2 );
		weapon_8 = PlayerPrefs.GetInt( "weapon_8", -2 );
		weapon_9 = PlayerPrefs.GetInt( "weapon_9", -2 );
		weapon_10 = PlayerPrefs.GetInt( "weapon_10", -2 );
		// The default of 1 equips weapon id 1, and SimpleShooter loads this id again when a
		// one-time gun runs empty.
		weapon_equip = PlayerPrefs.GetInt( "weapon_equip", 1 );

		pops_1 = PlayerPrefs.GetInt( "pops_1", 0 );
		pops_2 = PlayerPrefs.GetInt( "pops_2", 0 );
		pops_3 = PlayerPrefs.GetInt( "pops_3", 0 );
		pops_4 = PlayerPrefs.GetInt( "pops_4", 0 );
		pops_5 = PlayerPrefs.GetInt( "pops_5", 0 );
		pops_6 = PlayerPrefs.GetInt( "pops_6", 0 );
		pops_7 = PlayerPrefs.GetInt( "pops_7", 0 );
		pops_8 = PlayerPrefs.GetInt( "pops_8", 0 );
		pops_9 = PlayerPrefs.GetInt( "pops_9", 0 );
		pops_10 = PlayerPrefs.GetInt( "pops_10", 0 );
		pops_kuang1 = PlayerPrefs.GetInt( "pops_kuang1", 0 );
		pops_kuang2 = PlayerPrefs.GetInt( "pops_kuang2", 0 );
		pops_kuang3 = PlayerPrefs.GetInt( "pops_kuang3", 0 );
		pops_kuang4 = PlayerPrefs.GetInt( "pops_kuang4", 0 );

		material_1 = PlayerPrefs.GetInt( "material_1", 0 );
		material_2 = PlayerPrefs.GetInt( "material_2", 0 );
		material_3 = PlayerPrefs.GetInt( "material_3", 0 );
		material_4 = PlayerPrefs.GetInt( "material_4", 0 );
		material_5 = PlayerPrefs.GetInt( "material_5", 0 );
		material_6 = PlayerPrefs.GetInt( "material_6", 0 );

		intensify_1 = PlayerPrefs.GetInt( "intensify_1", 0 );
		intensify_2 = PlayerPrefs.GetInt( "intensify_2", 0 );
		intensify_3 = PlayerPrefs.GetInt( "intensify_3", 0 );
		addition_1 = PlayerPrefs.GetInt( "addition_1", 0 );
		addition_2 = PlayerPrefs.GetInt( "addition_2", 0 );
		addition_3 = PlayerPrefs.GetInt( "addition_3", 0 );
		addition_2time = PlayerPrefs.GetInt( "addition_2time", 0 );
		addition_3time = PlayerPrefs.GetInt( "addition_3time", 0 );

		chapterData = PlayerPrefs.GetString( "chapterData", "0" );
	}
}
