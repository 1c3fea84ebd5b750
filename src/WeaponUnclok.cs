/*
 * Lets the player unlock a level-locked weapon early with jewels. Unclok builds the text for a
 * confirmation panel with the price and the player's jewel count, shows it through WeaponControl,
 * reveals the unlock button and remembers which weapon was asked for. A click then checks the
 * cached jewel total, deducts the price in PlayerPrefs, marks the weapon -1 (unlocked, still to be
 * bought) and reloads everything through WeaponDataControl. Unclok must run before the click,
 * because the click handler acts on the index stored by the last call.
 */
using UnityEngine;

public class WeaponUnclok : MonoBehaviour {

    public static WeaponUnclok instance;

    public GameObject button_unlock;
    /// <summary>
    /// Eleven strings for the confirmation panel. Element 6 holds the price and element 7 the
    /// player's jewel count at the time Unclok runs.
    /// </summary>
    private string[] arg;
    /// <summary>
    /// Button index from the last Unclok call. It starts at 0, which no case in OnClickUnlockButton
    /// handles.
    /// </summary>
    private int temp_index;
    void Awake()
    {
        instance = this;
    }
	void Start () {
        // Assigning onClick with = replaces any handler already set on that listener.
        UIEventListener.Get(button_unlock).onClick = OnClickUnlockButton;
    }

    /// <summary>
    /// index is the 0-based button, so index n unlocks weapon n + 1. Indexes 1 and 3 cost 20, 4
    /// costs 50, and 5 through 8 cost 100; 0 and 2 have no case.
    /// </summary>
    public void Unclok(int index)
    {
        switch(index)
        {
            case 1: arg = new string[] { "马上解锁 ?", string.Empty, "解锁花费:", "宝石:           /", string.Empty, string.Empty, "20", PlayerData.instance.jewel.ToString(), string.Empty, string.Empty, string.Empty }; break;
            case 3: arg = new string[] { "马上解锁 ?", string.Empty, "解锁花费:", "宝石:           /", string.Empty, string.Empty, "20", PlayerData.instance.jewel.ToString(), string.Empty, string.Empty, string.Empty }; break;
            case 4: arg = new string[] { "马上解锁 ?", string.Empty, "解锁花费:", "宝石:           /", string.Empty, string.Empty, "50", PlayerData.instance.jewel.ToString(), string.Empty, string.Empty, string.Empty }; break;
            case 5: arg = new string[] { "马上解锁 ?", string.Empty, "解锁花费:", "宝石:           /", string.Empty, string.Empty, "100", PlayerData.instance.jewel.ToString(), string.Empty, string.Empty, string.Empty }; break;
            case 6: arg = new string[] { "马上解锁 ?", string.Empty, "解锁花费:", "宝石:           /", string.Empty, string.Empty, "100", PlayerData.instance.jewel.ToString(), string.Empty, string.Empty, string.Empty }; break;
            case 7: arg = new string[] { "马上解锁 ?", string.Empty, "解锁花费:", "宝石:           /", string.Empty, string.Empty, "100", PlayerData.instance.jewel.ToString(), string.Empty, string.Empty, string.Empty }; break;
            case 8: arg = new string[] { "马上解锁 ?", string.Empty, "解锁花费:", "宝石:           /", string.Empty, string.Empty, "100", PlayerData.instance.jewel.ToString(), string.Empty, string.Empty, string.Empty }; break;
        }

        WeaponControl.instance.ShowPanel_Makesure(arg);
        button_unlock.SetActive(true);
        temp_index = index;
    }

    private void OnClickUnlockButton(GameObject go)
    {
        // Affordability is checked against PlayerData.instance.jewel, while the deduction reads
        // the saved PlayerPrefs value. Example: 120 jewels at index 5 saves 20 and marks weapon_6
        // as -1. With 35 jewels at index 4, the 50 needed is not met, so NotEnoughJewel is shown
        // and nothing is saved.
        switch(temp_index)
        {
            case 1:
                if (PlayerData.instance.jewel >= 20)
                {
                    // PlayerPrefs is written before GetWeaponData so the reload picks up both the
                    // new jewel total and the -1 state, and relabels the buttons.
                    PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 20);
                    PlayerPrefs.SetInt("weapon_2", -1);
                    WeaponControl.instance.Succeed("UnLock");
                    WeaponDataControl.instance.GetWeaponData();
                }
                else {
                    NotEnoughJewel.instance.Show();
                }
                break;
            case 3:
                if (PlayerData.instance.jewel >= 20)
                {
                    PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 20);
                    PlayerPrefs.SetInt("weapon_4", -1);
                    WeaponControl.instance.Succeed("UnLock");
                    WeaponDataControl.instance.GetWeaponData();
                }
                else {
                    NotEnoughJewel.instance.Show();
                }
                break;
            case 4:
                if (PlayerData.instance.jewel >= 50)
                {
                    PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 50);
                    PlayerPrefs.SetInt("weapon_5", -1);
                    WeaponControl.instance.Succeed("UnLock");
                    WeaponDataControl.instance.GetWeaponData();
                }
                else {
                    NotEnoughJewel.instance.Show();
                }
                break;
            case 5:
                if (PlayerData.instance.jewel >= 100)
                {
                    PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 100);
                    PlayerPrefs.SetInt("weapon_6", -1);
                    WeaponControl.instance.Succeed("UnLock");
                    WeaponDataControl.instance.GetWeaponData();
                }
                else {
                    NotEnoughJewel.instance.Show();
                }
                break;
            case 6:
                if (PlayerData.instance.jewel >= 100)
                {
                    PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 100);
                    PlayerPrefs.SetInt("weapon_7", -1);
                    WeaponControl.instance.Succeed("UnLock");
                    WeaponDataControl.instance.GetWeaponData();
                }
                else {
                    NotEnoughJewel.instance.Show();
                }
                break;
            case 7:
                if (PlayerData.instance.jewel >= 100)
                {
                    PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 100);
                    PlayerPrefs.SetInt("weapon_8", -1);
                    WeaponControl.instance.Succeed("UnLock");
                    WeaponDataControl.instance.GetWeaponData();
                }
                else {
                    NotEnoughJewel.instance.Show();
                }
                break;
            case 8:
                if (PlayerData.instance.jewel >= 100)
                {
                    PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 100);
                    PlayerPrefs.SetInt("weapon_9", -1);
                    WeaponControl.instance.Succeed("UnLock");
                    WeaponDataControl.instance.GetWeaponData();
                }
                else {
                    NotEnoughJewel.instance.Show();
                }
                break;
        }
        // Runs on every path, so the cached jewel count matches the saved value even when nothing
        // was spent.
        PlayerData.instance.jewel = PlayerPrefs.GetInt("jewel", 0);
    }
    
    void OnDestroy(){
        instance = null;
    }
}
