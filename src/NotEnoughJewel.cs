/*
 * Show plays the panel tween forward and calls WeaponControl.NoEnough with null. It then shows the
 * jewel panel and hides the gold one.
 */
using UnityEngine;

public class NotEnoughJewel : MonoBehaviour 
{
    public static NotEnoughJewel instance;

    public UITweener tweener_NotEnoughJewel;
    public GameObject panel_jewel;
    public GameObject panel_gold;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void Show()
    {
        tweener_NotEnoughJewel.PlayForward();

        WeaponControl.instance.NoEnough(null);

        panel_jewel.SetActive(true);
        panel_gold.SetActive(false);
    }
}
