/*
 * Loads the player's saved profile and equipped-weapon level from PlayerPrefs into PlayerData,
 * then writes them to the character screen's labels and experience slider. Awake publishes the
 * component through the static instance, and OnDestroy clears it. Start calls GetData before
 * UpdataHP because the HP formula reads the level that GetData loads. Both methods are public, so
 * they can be called again through instance to refresh the screen. The equipped weapon number
 * picks one of the per-weapon tables below, and that weapon's stored level is the index into it.
 */
using UnityEngine;

public class CharactersContorl : MonoBehaviour {
	public static CharactersContorl instance;
	
	public UILabel label_nickname;
	public UILabel label_level;
	public UILabel label_hp;
	public UISlider slider_exp;
	public UILabel label_slider_exp;
	public UILabel label_atn;
	public UILabel label_attack_s;
	public UILabel label_harm_s;
	public UILabel label_spd;
	
	private string[] weapon_sprite = {"1步枪装置", "2转轮枪装置" ,"3连弩装置", "4冲锋枪装置", "5散弹装置", 
		"6喷火装置", "7榴弹装置", "8重机枪装置", "9光线枪装置", "10激光装置"};

	private string[] pops_sprite = { "医疗包", "超级弹夹", "磁铁", "时间装置", "超级速度",
		"超级炮塔", "超级子弹", "护罩2", "地雷1", "替身"};

	/// <summary>
	/// Attack values per weapon level, held as display strings. atn_1 and atn_2 hold 16 entries,
	/// atn_3 to atn_7 hold 20, and atn_8 and atn_9 hold 24, so the equipped weapon's stored level
	/// must stay below its table's length.
	/// </summary>
	private string[] atn_1 = {"4", "5", "6", "7", "8", 
		"10", "12", "14", "17", "20", 
		"23", "26", "30", "34", "38", 
		"42"};
	private string[] atn_2 = {"8", "10", "12", "14", "16", 
		"18", "20", "22", "24", "26", 
		"28", "30", "32", "34", "36", 
		"40"};
	private string[] atn_3 = {"1", "2", "3", "4", "5",
		"6", "7", "8", "10", "12",
		"14", "16", "20", "22", "24",
		"26", "30", "33", "36", "40"};
	private string[] atn_4 = {"4", "5", "6", "7", "8",
		"10", "12", "14", "17", "20",
		"23", "26", "30", "34", "38",
		"42", "47", "52", "57", "62"};
	private string[] atn_5 = {"4", "5", "6", "7", "8",
		"10", "12", "14", "22", "25",
		"28", "31", "35", "39", "43",
		"48", "57", "62", "67", "72"};
	private string[] atn_6 = {"4", "5", "6", "7", "8",
		"9", "10", "11", "13", "15",
		"17", "19", "22", "25", "28",
		"31", "35", "40", "45", "50"};
	private string[] atn_7 = {"4", "5", "6", "7", "9",
		"11", "13", "15", "17", "20",
		"23", "26", "30", "34", "38",
		"42", "47", "52", "57", "62"};
	private string[] atn_8 = {"10", "15", "20", "25", "30",
		"35", "40", "45", "55", "65",
		"75", "85", "96", "105", "115",
		"125", "140", "155", "170", "185",
		"205", "225", "245", "265"};
	private string[] atn_9 = {"10", "15", "20", "25", "30",
		"35", "40", "45", "55", "65",
		"75", "85", "96", "105", "115",
		"125", "140", "155", "170", "185",
		"205", "225", "245", "265"};
	/// <summary>
	/// Indexed by the equipped weapon number minus one, so entry 0 belongs to weapon 1 and the nine
	/// entries line up with the nine switch cases.
	/// </summary>
	private string[] attack_s = {"2hit/s", "1hit/s", "6hit/s", "3hit/s", "1hit/s", 
		"1hit/s", "1hit/s", "10hit/s", "1hit/s"};
	/// <summary>
	/// Speed-reduction percentages with one entry per four weapon levels. spd_4_5 and spd_6_7 reach
	/// level 19 (19 / 4 = 4) and spd_8_9 reaches level 23 (23 / 4 = 5), matching their atn tables.
	/// </summary>
	private int[] spd_1_2 = {20, 15, 10, 5};
	private int[] spd_4_5 = {30, 25, 20, 15, 10};
	private int[] spd_6_7 = {50, 40, 30, 20, 10};
	private int[] spd_8_9 = {60, 50, 40, 30, 20, 10};

	void Awake () {
		instance = this;
	}

	void Start () {
		GetData();
		UpdataHP();
	}

	public void UpdataHP()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a player without this bonus gets no
		// extra HP.
		PlayerData.instance.addition_1 = PlayerPrefs.GetInt("addition_1");
		// Level 3 with addition_1 = 1 gives 90 + 30 + 100 = 220, while a new player at level 1
		// with no bonus shows 100.
		label_hp.text = (90 + PlayerData.instance.level * 10 + PlayerData.instance.addition_1 * 100) + "";
	}

	public void GetData()
	{
		PlayerData.instance.nickname = PlayerPrefs.GetString("nickname", "血腥大陆");
		PlayerData.instance.level = PlayerPrefs.GetInt("level", 1);
		PlayerData.instance.exp = PlayerPrefs.GetInt("exp", 0);

		// Only weapon 1 defaults to level 0. The other weapons default to -2, which is not a valid
		// table index, so the switch needs the equipped weapon to have a saved level of 0 or more.
		PlayerData.instance.weapon_equip = PlayerPrefs.GetInt("weapon_equip", 1);
		PlayerData.instance.weapon_1 = PlayerPrefs.GetInt("weapon_1", 0);
		PlayerData.instance.weapon_2 = PlayerPrefs.GetInt("weapon_2", -2);
		PlayerData.instance.weapon_3 = PlayerPrefs.GetInt("weapon_3", -2);
		PlayerData.instance.weapon_4 = PlayerPrefs.GetInt("weapon_4", -2);
		PlayerData.instance.weapon_5 = PlayerPrefs.GetInt("weapon_5", -2);
		PlayerData.instance.weapon_6 = PlayerPrefs.GetInt("weapon_6", -2);
		PlayerData.instance.weapon_7 = PlayerPrefs.GetInt("weapon_7", -2);
		PlayerData.instance.weapon_8 = PlayerPrefs.GetInt("weapon_8", -2);
		PlayerData.instance.weapon_9 = PlayerPrefs.GetInt("weapon_9", -2);
		PlayerData.instance.weapon_10 = PlayerPrefs.GetInt("weapon_10", -2);

		label_nickname.text = WWW.UnEscapeURL(PlayerData.instance.nickname);
		label_level.text = PlayerData.instance.level.ToString();
		// Both operands are cast to float so the fill is a fraction such as 30 / 120 = 0.25,
		// rather than the 0 that integer division would give while exp is below level_max_exp.
		slider_exp.value = (float)PlayerData.instance.exp / (float)PlayerData.instance.level_max_exp;
		label_slider_exp.text = PlayerData.instance.exp + "/" + PlayerData.instance.level_max_exp;

		// weapon_equip values outside 1..9 match no case and leave the four stat labels unchanged.
		// In every case the attack and harm labels show the same atn entry.
		switch (PlayerData.instance.weapon_equip)
		{
		case 1:
			label_atn.text = atn_1[PlayerData.instance.weapon_1];
			label_attack_s.text = attack_s[PlayerData.instance.weapon_equip - 1];
			label_harm_s.text = atn_1[PlayerData.instance.weapon_1];
			// Speed is 12 reduced by the table percentage. Level 0 takes 20% and shows 9.6, and
			// level 5 reads index 5 / 4 % 4 = 1, which is 15%, and shows 10.2.
			label_spd.text = (12 - 12 * (spd_1_2[PlayerData.instance.weapon_1 / 4 % 4] / 100f)) + "";
			break;
		case 2:
			label_atn.text = atn_2[PlayerData.instance.weapon_2];
			label_attack_s.text = attack_s[PlayerData.instance.weapon_equip - 1];
			label_harm_s.text = atn_2[PlayerData.instance.weapon_2];
			label_spd.text = (12 - 12 * (spd_1_2[PlayerData.instance.weapon_2 / 4 % 4] / 100f)) + "";
			break;
		case 3:
			label_atn.text = atn_3[PlayerData.instance.weapon_3];
			label_attack_s.text = attack_s[PlayerData.instance.weapon_equip - 1];
			label_harm_s.text = atn_3[PlayerData.instance.weapon_3];
			label_spd.text = 11.4 + "";
			break;
		case 4:
			label_atn.text = atn_4[PlayerData.instance.weapon_4];
			label_attack_s.text = attack_s[PlayerData.instance.weapon_equip - 1];
			label_harm_s.text = atn_4[PlayerData.instance.weapon_4];
			// Level 15 reads index 15 / 4 = 3, which is 15%, giving 10.2. Level 0 takes 30% and
			// shows 8.4.
			label_spd.text = (12 - 12 * (spd_4_5[PlayerData.instance.weapon_4 / 4] / 100f)) + "";
			break;
		case 5:
			label_atn.text = atn_5[PlayerData.instance.weapon_5];
			label_attack_s.text = attack_s[PlayerData.instance.weapon_equip - 1];
			label_harm_s.text = atn_5[PlayerData.instance.weapon_5];
			label_spd.text = (12 - 12 * (spd_4_5[PlayerData.instance.weapon_5 / 4] / 100f)) + "";
			break;
		case 6:
			label_atn.text = atn_6[PlayerData.instance.weapon_6];
			label_attack_s.text = attack_s[PlayerData.instance.weapon_equip - 1];
			label_harm_s.text = atn_6[PlayerData.instance.weapon_6];
			label_spd.text = (12 - 12 * (spd_6_7[PlayerData.instance.weapon_6 / 4] / 100f)) + "";
			break;
		case 7:
			label_atn.text = atn_7[PlayerData.instance.weapon_7];
			label_attack_s.text = attack_s[PlayerData.instance.weapon_equip - 1];
			label_harm_s.text = atn_7[PlayerData.instance.weapon_7];
			label_spd.text = (12 - 12 * (spd_6_7[PlayerData.instance.weapon_7 / 4] / 100f)) + "";
			break;
		case 8:
			label_atn.text = atn_8[PlayerData.instance.weapon_8];
			label_attack_s.text = attack_s[PlayerData.instance.weapon_equip - 1];
			label_harm_s.text = atn_8[PlayerData.instance.weapon_8];
			// Level 0 takes 60% and shows 4.8. Level 23 reads index 5, which is 10%, and shows
			// 10.8.
			label_spd.text = (12 - 12 * (spd_8_9[PlayerData.instance.weapon_8 / 4] / 100f)) + "";
			break;
		case 9:
			label_atn.text = atn_9[PlayerData.instance.weapon_9];
			label_attack_s.text = attack_s[PlayerData.instance.weapon_equip - 1];
			label_harm_s.text = atn_9[PlayerData.instance.weapon_9];
			label_spd.text = (12 - 12 * (spd_8_9[PlayerData.instance.weapon_9 / 4] / 100f)) + "";
			break;
		}
	}

	/// <summary>
	/// Clears the static reference, so instance stays null until another CharactersContorl runs
	/// Awake.
	/// </summary>
	void OnDestroy () {
		instance = null;
	}
}
