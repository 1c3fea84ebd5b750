/*
 * Drives the weapon screen of a Unity UI. It loads each weapon's saved state, the player's
 * currencies, materials and level from PlayerPrefs into PlayerData.instance, then sets every
 * weapon button's caption from that state. When a button is chosen, it fills the title and the
 * current and next stat labels from fixed string tables and tints that button's frame by rank. A
 * weapon value of -2 means locked behind a player level, -1 means unlocked but not yet bought, and
 * 0 or above is the owned rank. Start loads the data before resetting the frames, and other
 * scripts reach this component through the static instance, as the unlock script does after
 * spending jewels.
 */
using UnityEngine;

public class WeaponDataControl : MonoBehaviour {
    /// <summary>
    /// One caption per weapon button, indexed by weapon number minus one; UpdataButtonLabel writes
    /// indices 0 through 8, and the equipped weapon's entry is overwritten last.
    /// </summary>
    public UILabel[] label_items;
    /// <summary>
    /// One frame sprite per button, indexed by the same buttons_int that UpdataLabel receives.
    /// </summary>
    public UISprite[] sprite_kuang;

    /// <summary>
    /// Entry 0 is the neutral frame that IntSprite_kuang puts on every button. Entries 1 to 5 are
    /// quality tiers chosen by rank: 7 or lower uses 1, 8–11 uses 2, 12–15 uses 3, 16–19 uses 4 and
    /// 20–23 uses 5.
    /// </summary>
    private string[] kuang_spritename = {"商品底框","品质边框-白","品质边框-绿","品质边框-蓝","品质边框-紫","品质边框-橙"};

    public UILabel label_title;
    /// <summary>
    /// Three stat rows each; UpdataLabel fills row i of both arrays from one table, reading
    /// statIndex for now and statIndex + 1 for next.
    /// </summary>
    public UILabel[] label_now;
    public UILabel[] label_next;

    /// <summary>
    /// Indexed by the buttons_int given to UpdataLabel, so its order must match the button order.
    /// </summary>
    private string[] item_title = {"步枪","转轮枪","连弩","冲锋枪","霰弹枪","巴洛格喷火枪","榴弹枪","重型机枪",
                                   "激光枪","光线枪"};

    /// <summary>
    /// Stat tables are read at rank + 2, so the two leading "-" entries stand for ranks -2 and -1
    /// and a weapon that is not owned shows dashes. With 19 entries, the highest rank read within
    /// bounds is 15 (15 + 2 + 1 = 18), whose next value is the trailing "-". Example: rank 0 reads
    /// index 2 ("4") as now and index 3 ("5") as next.
    /// </summary>
    private string[] weapon1_line1 = {"-","-","4","5","6","7","8","10","12","14","17","20","23","26","30","34","38",
                                 "42","-"};
    private string[] weapon1_line2 = {"-","-","2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒",
                                 "2秒","2秒","2秒","2秒","-"};
    /// <summary>
    /// UpdataLabel also shows this table as the third row of weapon 2, which has no third-row table
    /// of its own; both have 19 entries, so the same statIndex fits.
    /// </summary>
    private string[] weapon1_line3 = {"-","-","20%","20%","20%","20%","15%","15%","15%","15%","10%","10%","10%","10%",
                                 "5%","5%","5%","5%","-"};

    /// <summary>
    /// Same 19-entry layout as weapon 1, so rank 15 is the highest read within bounds.
    /// </summary>
    private string[] weapon2_line1 = {"-","-","8","10","12","14","16","18","20","22","24","26","28","30","32","34",
                                 "36","40","-"};
    private string[] weapon2_line2 = {"-","-","3秒","3秒","3秒","3秒","2秒","2秒","2秒","2秒","1.5秒","1.5秒","1.5秒",
                                 "1.5秒","1秒","1秒","1秒","1秒","-"};

    /// <summary>
    /// Longer tables allow more ranks: with 23 entries the highest rank that still has a "next"
    /// entry is 19, since 19 + 2 + 1 = 22 is the last index.
    /// </summary>
    private string[] weapon3_line1 = {"-","-","1","2","3","4","5","6","7","8","10","12","14","16","20","22","24","26",
                                 "30","33","36","40","-"};
    private string[] weapon3_line2 = {"-","-","0秒","0秒","0秒","0秒","0秒","0秒","0秒","0秒","0秒","0秒","0秒","0秒",
                                 "0秒","0秒","0秒","0秒","0秒","0秒","0秒","0秒","-"};
    private string[] weapon3_line3 = {"-","-","5%","5%","5%","5%","5%","5%","5%","5%","5%","5%","5%","5%","5%","5%",
                                 "5%","5%","5%","5%","5%","5%","-"};

    private string[] weapon4_line1 = {"-","-","4","5","6","7","8","10","12","14","17","20","23","26","30","34","38",
                                 "42","47","52","57","62","-"};
    /// <summary>
    /// Also read as the second row of weapon 5. weapon4_line3 is likewise shared as weapon 5's
    /// third row, and both have the same 23-entry length as weapon5_line1.
    /// </summary>
    private string[] weapon4_line2 = {"-","-","2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒",
                                 "2秒","2秒","2秒","2秒","2秒","2秒","2秒","2秒","-"};
    private string[] weapon4_line3 = {"-","-","30%","30%","30%","30%","25%","25%","25%","25%","20%","20%","20%","20%",
                                 "15%","15%","15%","15%","10%","10%","10%","10%","-"};

    /// <summary>
    /// Weapon 5's only table of its own; its other two rows come from the weapon 4 tables.
    /// </summary>
    private string[] weapon5_line1 = {"-","-","4","5","6","7","8","10","12","14","22","25","28","31","35","39","43",
                                 "48","57","62","67","72","-"};

    /// <summary>
    /// Weapon 6 has no second-row table; UpdataLabel writes "-" into both columns of that row
    /// instead.
    /// </summary>
    private string[] weapon6_line1 = {"-","-","4","5","6","7","8","9","10","11","13","15","17","19","22","25","28","31",
                                 "35","40","45","50","-"};
    /// <summary>
    /// Also read as the third row of weapon 7, which has the same 23-entry length.
    /// </summary>
    private string[] weapon6_line3 = {"-","-","50%","50%","50%","50%","40%","40%","40%","40%","30%","30%","30%",
                                 "30%","20%","20%","20%","20%","10%","10%","10%","10%","-"};

    private string[] weapon7_line1 = {"-","-","4","5","6","7","9","11","13","15","17","20","23","26","30","34","38",
                                 "42","47","52","57","62","-"};
    private string[] weapon7_line2 = {"-","-","3秒","3秒","3秒","3秒","3秒","3秒","3秒","3秒","3秒","3秒","3秒","3秒",
                                 "3秒","3秒","3秒","3秒","3秒","3秒","3秒","3秒","-"};

    /// <summary>
    /// These 27-entry tables are also used for weapon 9's damage and percentage columns, so their
    /// length sets the rank ceiling for both weapons 8 and 9.
    /// </summary>
    private string[] weapon8_line1 = {"-","-","10","15","20","25","30","35","40","45","55","65","75","85","96","105",
                                 "115","125","140","155","170","185","205","225","245","265","-"};
    private string[] weapon8_line2 = {"-","-","5秒","5秒","5秒","5秒","5秒","5秒","5秒","5秒","4秒","4秒","4秒","4秒",
                                 "4秒","4秒","4秒","4秒","3秒","3秒","3秒","3秒","2秒","2秒","2秒","2秒","-"};
    private string[] weapon8_line3 = {"-","-","60%","60%","60%","60%","50%","50%","50%","50%","40%","40%","40%","40%",
                                 "30%","30%","30%","30%","20%","20%","20%","20%","10%","10%","10%","10%","-"};

    /// <summary>
    /// Its 27 entries match the weapon 8 tables it is read alongside, so one statIndex stays in
    /// range for all three rows up to rank 23.
    /// </summary>
    private string[] weapon9_line2 = {"-","-","1秒","1秒","1秒","1秒","1秒","1秒","1秒","1秒","1秒","1秒","1秒","1秒",
                                 "1秒","1秒","1秒","1秒","1秒","1秒","1秒","1秒","1秒","1秒","1秒","1秒","-"};

    /// <summary>
    /// Rank plus 2 for the weapon last shown by UpdataLabel; only that method writes or reads it.
    /// </summary>
    private int statIndex;

    /// <summary>
    /// Markers hidden once a weapon is owned: element 0 for weapon 3, 1 for weapon 5, 2 for weapon
    /// 6 and 3 for weapon 8. Nothing here turns them back on.
    /// </summary>
    public GameObject[] sprite_tuijian; 
    
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before this component wakes and after
    /// it is destroyed; the unlock script calls through it.
    /// </summary>
    public static WeaponDataControl instance;

    void Awake () {
        instance = this;
    }

	/// <summary>
	/// GetWeaponData runs first so PlayerData holds the saved state before anything is drawn.
	/// IntSprite_kuang then gives every button the neutral frame, since no weapon is selected yet.
	/// </summary>
	void Start () {
        GetWeaponData();
        IntSprite_kuang();
    }
	
    /// <summary>
    /// Overwrites the in-memory values with the saved ones, then relabels the buttons. Code that
    /// changes PlayerPrefs must write first and call this afterwards for the screen to show the
    /// change.
    /// </summary>
    public void GetWeaponData(){
        // These defaults decide a fresh save: weapon 1 starts owned at rank 0, every other weapon
        // starts level-locked at -2, and weapon_equip 1 means weapon 1 is equipped.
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
        // weapon_equip is 1-based; UpdataButtonLabel subtracts one to find the caption to mark.
        PlayerData.instance.weapon_equip = PlayerPrefs.GetInt("weapon_equip", 1);

        PlayerData.instance.jewel = PlayerPrefs.GetInt("jewel", 0);
        PlayerData.instance.gold = PlayerPrefs.GetInt("gold", 0);
        PlayerData.instance.material_1 = PlayerPrefs.GetInt("material_1", 0);
        PlayerData.instance.material_2 = PlayerPrefs.GetInt("material_2", 0);
        PlayerData.instance.material_3 = PlayerPrefs.GetInt("material_3", 0);
        PlayerData.instance.material_4 = PlayerPrefs.GetInt("material_4", 0);
        PlayerData.instance.material_5 = PlayerPrefs.GetInt("material_5", 0);
        PlayerData.instance.material_6 = PlayerPrefs.GetInt("material_6", 0);
        // Level defaults to 1, below every unlock threshold checked in UpdataButtonLabel (5
        // through 45), so a new save shows all the level-locked captions.
        PlayerData.instance.level = PlayerPrefs.GetInt("level", 1);
        Debug.Log("一:"+PlayerData.instance.weapon_1+"| 二:"+
            PlayerData.instance.weapon_2 + "| 三:" +
            PlayerData.instance.weapon_3 + "| 四:" +
            PlayerData.instance.weapon_4 + "| 五:" +
            PlayerData.instance.weapon_5 + "| 六:" +
            PlayerData.instance.weapon_6 + "| 七:" +
            PlayerData.instance.weapon_7 + "| 八:" +
            PlayerData.instance.weapon_8 + "| 九:" +
            PlayerData.instance.weapon_9 + "| 十:" +
            PlayerData.instance.weapon_10 + "| 装备:"+PlayerData.instance.weapon_equip);

        UpdataButtonLabel();
    }
    /// <summary>
    /// UpdataLabel calls this before tinting the selected button, so only one frame is highlighted
    /// at a time.
    /// </summary>
    private void IntSprite_kuang(){
        for (int i = 0; i < sprite_kuang.Length; i++) {
            sprite_kuang[i].spriteName = kuang_spritename[0];
        }
    }
    /// <summary>
    /// Sets each caption from the weapon's state: level-locked, buyable with gold or jewels,
    /// first-recharge reward, or equip. When a level-locked weapon's threshold is reached, it saves
    /// -1, reloads that value and calls itself; the inner call sees -1 and shows the purchase
    /// caption. Each nested call follows one weapon moving from -2 to -1, so depth is bounded by
    /// the weapons converted. Once the inner call returns, the outer one continues and rewrites the
    /// later captions with the same results.
    /// </summary>
    private void UpdataButtonLabel(){
        // Weapon 1 has no locked state here: rank 0 or above shows the equip caption, and a
        // negative value leaves the caption as it was.
        if(PlayerData.instance.weapon_1>=0){
            label_items[0].text = "装备";
        }
        // Example: a fresh save at level 7 has weapon_2 = -2. Since 7 ≥ 5, -1 is saved and the
        // recursive pass shows the gold purchase caption.
        if (PlayerData.instance.weapon_2 == -2)
        {
            label_items[1].text = "LV5解锁";
            if (PlayerData.instance.level >= 5)
            {
                PlayerPrefs.SetInt("weapon_2", -1);
                PlayerData.instance.weapon_2 = PlayerPrefs.GetInt("weapon_2", -1);
                UpdataButtonLabel();
            }
        }
        else if (PlayerData.instance.weapon_2 == -1)
        {
            label_items[1].text = "一万金币购买";
        }
        else {
            label_items[1].text = "装备";
        }
        // Weapon 3 has no level gate: any negative value shows the first-recharge caption, and
        // once it is owned its marker sprite is hidden.
        if(PlayerData.instance.weapon_3<0){
            label_items[2].text = "首次充值获得";
        }
        else {
            sprite_tuijian[0].SetActive(false);
            label_items[2].text = "装备";
        }
        if (PlayerData.instance.weapon_4 == -2)
        {
            label_items[3].text = "LV20解锁";
            if (PlayerData.instance.level >= 20)
            {
                PlayerPrefs.SetInt("weapon_4", -1);
                PlayerData.instance.weapon_4 = PlayerPrefs.GetInt("weapon_4", -1);
                UpdataButtonLabel();
            }
        }
        else if (PlayerData.instance.weapon_4 == -1)
        {
            label_items[3].text = "五万金币购买";
        }
        else {
            label_items[3].text = "装备";
        }
        if (PlayerData.instance.weapon_5 == -2)
        {
            label_items[4].text = "LV25解锁";
            if (PlayerData.instance.level >= 25)
            {
                PlayerPrefs.SetInt("weapon_5", -1);
                PlayerData.instance.weapon_5 = PlayerPrefs.GetInt("weapon_5", -1);
                UpdataButtonLabel();
            }
        }
        else if (PlayerData.instance.weapon_5 == -1)
        {
            label_items[4].text = "五十宝石购买";
        }
        else {
            sprite_tuijian[1].SetActive(false);
            label_items[4].text = "装备";
        }
        if (PlayerData.instance.weapon_6 == -2)
        {
            label_items[5].text = "LV30解锁";
            if (PlayerData.instance.level >= 30)
            {
                PlayerPrefs.SetInt("weapon_6", -1);
                PlayerData.instance.weapon_6 = PlayerPrefs.GetInt("weapon_6", -1);
                UpdataButtonLabel();
            }
        }
        else if (PlayerData.instance.weapon_6 == -1)
        {
            label_items[5].text = "五十宝石购买";
        }
        else {
            sprite_tuijian[2].SetActive(false);
            label_items[5].text = "装备";
        }
        if (PlayerData.instance.weapon_7 == -2)
        {
            label_items[6].text = "LV35解锁";
            if (PlayerData.instance.level >= 35)
            {
                PlayerPrefs.SetInt("weapon_7", -1);
                PlayerData.instance.weapon_7 = PlayerPrefs.GetInt("weapon_7", -1);
                UpdataButtonLabel();
            }
        }
        else if (PlayerData.instance.weapon_7 == -1)
        {
            label_items[6].text = "一百宝石购买";
        }
        else {
            label_items[6].text = "装备";
        }
        
        if (PlayerData.instance.weapon_8 == -2)
        {
            label_items[7].text = "LV40解锁";
            if (PlayerData.instance.level >= 40)
            {
                PlayerPrefs.SetInt("weapon_8", -1);
                PlayerData.instance.weapon_8 = PlayerPrefs.GetInt("weapon_8", -1);
                UpdataButtonLabel();
            }
        }
        else if (PlayerData.instance.weapon_8 == -1)
        {
            label_items[7].text = "一百宝石购买";
        }
        else {
            sprite_tuijian[3].SetActive(false);
            label_items[7].text = "装备";
        }
        if (PlayerData.instance.weapon_9 == -2)
        {
            label_items[8].text = "LV45解锁";
            if (PlayerData.instance.level >= 45)
            {
                PlayerPrefs.SetInt("weapon_9", -1);
                PlayerData.instance.weapon_9 = PlayerPrefs.GetInt("weapon_9", -1);
                UpdataButtonLabel();
            }
        }
        else if (PlayerData.instance.weapon_9 == -1)
        {
            label_items[8].text = "一百宝石购买";
        }
        else {
            label_items[8].text = "装备";
        }

        // Runs after every weapon branch, so the equipped caption replaces that weapon's equip
        // caption. Example: weapon_equip 3 writes label_items[2].
        int index = PlayerData.instance.weapon_equip;
        label_items[index-1].text = "已装备"; 
    }

    /// <summary>
    /// Shows weapon buttons_int + 1 (0-based button): its title, its current and next stats read at
    /// rank + 2, and a frame tier on that button. Values 0 through 8 have cases; 9 sets only the
    /// title. At -1, the now column reads "-" and the next column shows the rank-0 values.
    /// </summary>
    public void UpdataLabel(int buttons_int){
        label_title.text = item_title[buttons_int];

        switch (buttons_int)
        {
                //.......步枪
            case 0:
                // Example: weapon_1 = 3 gives statIndex 5, so the first row shows "7" now and "8"
                // next.
                statIndex = PlayerData.instance.weapon_1 + 2;
                label_now[0].text = weapon1_line1[statIndex]; label_next[0].text = weapon1_line1[statIndex + 1]; 
                label_now[1].text = weapon1_line2[statIndex]; label_next[1].text = weapon1_line2[statIndex + 1]; 
                label_now[2].text = weapon1_line3[statIndex]; label_next[2].text = weapon1_line3[statIndex + 1];
                // The reset comes before the tier checks so the previously selected button loses
                // its tint.
                IntSprite_kuang();
                // The tier checks are separate ifs with disjoint ranges. Ranks -2 and -1 also
                // satisfy ≤ 7 and get tier 1, while ranks 16 and above match none here, so the
                // frame keeps the neutral entry.
                if (PlayerData.instance.weapon_1 <= 7)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[1];
                }
                if (PlayerData.instance.weapon_1 >= 8 && PlayerData.instance.weapon_1 <= 11)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[2];
                }
                if (PlayerData.instance.weapon_1 >= 12 && PlayerData.instance.weapon_1 <= 15)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[3];
                }
                break;
            //............. 转轮枪
            case 1:
                statIndex = PlayerData.instance.weapon_2 + 2;
                label_now[0].text = weapon2_line1[statIndex]; label_next[0].text = weapon2_line1[statIndex + 1];
                label_now[1].text = weapon2_line2[statIndex]; label_next[1].text = weapon2_line2[statIndex + 1];
                // The third row reads weapon 1's percentage table.
                label_now[2].text = weapon1_line3[statIndex]; label_next[2].text = weapon1_line3[statIndex + 1];
                IntSprite_kuang();
                if (PlayerData.instance.weapon_2 <= 7)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[1];
                }
                if (PlayerData.instance.weapon_2 >= 8 && PlayerData.instance.weapon_2 <= 11)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[2];
                }
                if (PlayerData.instance.weapon_2 >= 12 && PlayerData.instance.weapon_2 <= 15)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[3];
                }
                break;
            //........连弩
            case 2:
                statIndex = PlayerData.instance.weapon_3 + 2;
                label_now[0].text = weapon3_line1[statIndex]; label_next[0].text = weapon3_line1[statIndex + 1];
                label_now[1].text = weapon3_line2[statIndex]; label_next[1].text = weapon3_line2[statIndex + 1];
                label_now[2].text = weapon3_line3[statIndex]; label_next[2].text = weapon3_line3[statIndex + 1];
                IntSprite_kuang();
                if (PlayerData.instance.weapon_3 <= 7)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[1];
                }
                if (PlayerData.instance.weapon_3 >= 8 && PlayerData.instance.weapon_3 <= 11)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[2];
                }
                if (PlayerData.instance.weapon_3 >= 12 && PlayerData.instance.weapon_3 <= 15)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[3];
                }
                // Weapon 3 adds the fourth tier for ranks 16–19, matching the reach of its
                // 23-entry tables.
                if (PlayerData.instance.weapon_3 >= 16 && PlayerData.instance.weapon_3 <= 19)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[4];
                }
                break;
            //.........冲锋枪
            case 3:
                statIndex = PlayerData.instance.weapon_4 + 2;
                label_now[0].text = weapon4_line1[statIndex]; label_next[0].text = weapon4_line1[statIndex + 1];
                label_now[1].text = weapon4_line2[statIndex]; label_next[1].text = weapon4_line2[statIndex + 1];
                label_now[2].text = weapon4_line3[statIndex]; label_next[2].text = weapon4_line3[statIndex + 1];
                IntSprite_kuang();
                if (PlayerData.instance.weapon_4 <= 7)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[1];
                }
                if (PlayerData.instance.weapon_4 >= 8 && PlayerData.instance.weapon_4 <= 11)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[2];
                }
                if (PlayerData.instance.weapon_4 >= 12 && PlayerData.instance.weapon_4 <= 15)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[3];
                }
                if (PlayerData.instance.weapon_4 >= 16 && PlayerData.instance.weapon_4 <= 19)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[4];
                }
                break;
            //.......霰弹枪
            case 4:
                statIndex = PlayerData.instance.weapon_5 + 2;
                label_now[0].text = weapon5_line1[statIndex]; label_next[0].text = weapon5_line1[statIndex + 1];
                // Rows 2 and 3 of weapon 5 come from weapon 4's tables.
                label_now[1].text = weapon4_line2[statIndex]; label_next[1].text = weapon4_line2[statIndex + 1];
                label_now[2].text = weapon4_line3[statIndex]; label_next[2].text = weapon4_line3[statIndex + 1];
                IntSprite_kuang();
                if (PlayerData.instance.weapon_5 <= 7)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[1];
                }
                if (PlayerData.instance.weapon_5 >= 8 && PlayerData.instance.weapon_5 <= 11)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[2];
                }
                if (PlayerData.instance.weapon_5 >= 12 && PlayerData.instance.weapon_5 <= 15)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[3];
                }
                if (PlayerData.instance.weapon_5 >= 16 && PlayerData.instance.weapon_5 <= 19)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[4];
                }
                break;
            //.........巴洛格喷火枪
            case 5:
                statIndex = PlayerData.instance.weapon_6 + 2;
                label_now[0].text = weapon6_line1[statIndex]; label_next[0].text = weapon6_line1[statIndex + 1];
                // This weapon's second row is fixed dashes in both columns.
                label_now[1].text ="-"; label_next[1].text ="-";
                label_now[2].text = weapon6_line3[statIndex]; label_next[2].text = weapon6_line3[statIndex + 1];
                IntSprite_kuang();
                if (PlayerData.instance.weapon_6 <= 7)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[1];
                }
                if (PlayerData.instance.weapon_6 >= 8 && PlayerData.instance.weapon_6 <= 11)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[2];
                }
                if (PlayerData.instance.weapon_6 >= 12 && PlayerData.instance.weapon_6 <= 15)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[3];
                }
                if (PlayerData.instance.weapon_6 >= 16 && PlayerData.instance.weapon_6 <= 19)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[4];
                }
                break;
            //..........榴弹枪
            case 6:
                statIndex = PlayerData.instance.weapon_7 + 2;
                label_now[0].text = weapon7_line1[statIndex]; label_next[0].text = weapon7_line1[statIndex + 1];
                label_now[1].text = weapon7_line2[statIndex]; label_next[1].text = weapon7_line2[statIndex + 1];
                // The third row reuses weapon 6's percentages.
                label_now[2].text = weapon6_line3[statIndex]; label_next[2].text = weapon6_line3[statIndex + 1];
                IntSprite_kuang();
                if (PlayerData.instance.weapon_7 <= 7)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[1];
                }
                if (PlayerData.instance.weapon_7 >= 8 && PlayerData.instance.weapon_7 <= 11)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[2];
                }
                if (PlayerData.instance.weapon_7 >= 12 && PlayerData.instance.weapon_7 <= 15)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[3];
                }
                if (PlayerData.instance.weapon_7 >= 16 && PlayerData.instance.weapon_7 <= 19)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[4];
                }
                break;
            //..........重型机枪
            case 7:
                statIndex = PlayerData.instance.weapon_8 + 2;
                label_now[0].text = weapon8_line1[statIndex]; label_next[0].text = weapon8_line1[statIndex + 1];
                label_now[1].text = weapon8_line2[statIndex]; label_next[1].text = weapon8_line2[statIndex + 1];
                label_now[2].text = weapon8_line3[statIndex]; label_next[2].text = weapon8_line3[statIndex + 1];
                IntSprite_kuang();
                if (PlayerData.instance.weapon_8 <= 7)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[1];
                }
                if (PlayerData.instance.weapon_8 >= 8 && PlayerData.instance.weapon_8 <= 11)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[2];
                }
                if (PlayerData.instance.weapon_8 >= 12 && PlayerData.instance.weapon_8 <= 15)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[3];
                }
                if (PlayerData.instance.weapon_8 >= 16 && PlayerData.instance.weapon_8 <= 19)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[4];
                }
                // Weapons 8 and 9 reach the fifth tier (20–23), the full range their 27-entry
                // tables allow.
                if (PlayerData.instance.weapon_8 >= 20 && PlayerData.instance.weapon_8 <= 23)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[5];
                }
                break;
            //...........激光枪
            case 8:
                statIndex = PlayerData.instance.weapon_9 + 2;
                label_now[0].text = weapon8_line1[statIndex]; label_next[0].text = weapon8_line1[statIndex + 1];
                // The second row is weapon 9's own timing table; rows 1 and 3 are weapon 8's.
                label_now[1].text = weapon9_line2[statIndex]; label_next[1].text = weapon9_line2[statIndex + 1];
                label_now[2].text = weapon8_line3[statIndex]; label_next[2].text = weapon8_line3[statIndex + 1];
                IntSprite_kuang();
                if (PlayerData.instance.weapon_9 <= 7)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[1];
                }
                if (PlayerData.instance.weapon_9 >= 8 && PlayerData.instance.weapon_9 <= 11)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[2];
                }
                if (PlayerData.instance.weapon_9 >= 12 && PlayerData.instance.weapon_9 <= 15)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[3];
                }
                if (PlayerData.instance.weapon_9 >= 16 && PlayerData.instance.weapon_9 <= 19)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[4];
                }
                if (PlayerData.instance.weapon_9 >= 20 && PlayerData.instance.weapon_9 <= 23)
                {
                    sprite_kuang[buttons_int].spriteName = kuang_spritename[5];
                }
                break;

        }
    }
    /// <summary>
    /// Clearing the static keeps callers from reaching a destroyed component through it.
    /// </summary>
    void OnDestroy(){
        instance = null;
    }
}
