/*
 * Shows the currently equipped weapon: it reads weapon_equip from PlayerPrefs into PlayerData and
 * sets the sprite for values 1 to 10. The static instance lets other scripts trigger this refresh.
 */
using UnityEngine;

//武器显示
public class NewPopsControl : MonoBehaviour {

    public static NewPopsControl instance;

    public UISprite weapon_equip;

    #region
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    #endregion

    public void Sprite_weapon_equip()
    {
        // Without a saved value, weapon 1 is assumed.
        PlayerData.instance.weapon_equip = PlayerPrefs.GetInt("weapon_equip", 1);
        // Each value from 1 to 10 selects its own sprite name; any other value leaves the current
        // sprite unchanged.
        switch (PlayerData.instance.weapon_equip)
        {
            case 1:
                weapon_equip.spriteName = "1步枪装置";
                break;
            case 2:
                weapon_equip.spriteName = "2转轮枪装置";
                break;
            case 3:
                weapon_equip.spriteName = "3连弩装置";
                break;
            case 4:
                weapon_equip.spriteName = "4冲锋枪装置";
                break;
            case 5:
                weapon_equip.spriteName = "5散弹装置";
                break;
            case 6:
                weapon_equip.spriteName = "6喷火装置";
                break;
            case 7:
                weapon_equip.spriteName = "7榴弹装置";
                break;
            case 8:
                weapon_equip.spriteName = "8重机枪装置";
                break;
            case 9:
                weapon_equip.spriteName = "9光线枪装置";
                break;
            case 10:
                weapon_equip.spriteName = "10激光装置";
                break;
        }
    }
}
