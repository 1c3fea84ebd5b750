/*
 * Manages three upgrade tracks, each ranked 0 to 7, that are bought with energy points saved in
 * PlayerPrefs under intensify_1 to intensify_3 and energy. ReadUserData copies the saved values
 * into PlayerData, grants one bonus point per ten player levels, and redraws the stars and rank
 * descriptions. Selecting a track stores its index in buttons_int, and the strengthen and reset
 * handlers act on that stored index. Strengthening costs one point and adds one rank, then starts
 * a timed chain of Invoke calls that plays two sprite animations and shows a success prompt.
 * Resetting refunds the track's ranks as points; it is free for the first three resets and costs
 * 10 jewels after that.
 */
using UnityEngine;


//能量点强化
public class IntensifyControl : MonoBehaviour
{

    public GameObject[] buttons;
    /// <summary>
    /// Index of the last selected track (0, 1 or 2). Strengthen and reset both read it, so a track
    /// must be chosen before either button is useful.
    /// </summary>
    private int buttons_int;
    public UILabel label_intensify_1;
    public UILabel label_intensify_2;
    public UILabel label_intensify_3;
    public UISprite[] star_1;
    public UISprite[] star_2;
    public UISprite[] star_3;
    public GameObject button_strong;//强化能量点
    public GameObject button_reset;//重置能量点
    //强化能量点
    public UISprite sprite;
    public UILabel label_used;
    public UILabel label_remain;
    public GameObject panel_makesure;
    public UILabel label_makesure;
    public GameObject panel_SpriteAnimator01;
    public GameObject sprite_back;
    public GameObject panel_SpriteAnimator02;
    public tk2dSpriteAnimator anim1;
    public tk2dSpriteAnimator anim2;


    /// <summary>
    /// Scratch value reused by the PlayerPrefs read-modify-write steps below.
    /// </summary>
    private int temp;
    /// <summary>
    /// Indexed directly by the stored rank. Entry 0 is the track description shown at rank 0, and
    /// entries 1 to 7 describe each purchased rank, so the three arrays hold eight entries each.
    /// </summary>
    private string[] intensify_1_label = new string[]
    {
        "击杀怪物可以获得更多的能量",
        "增加10%",
        "增加15%",
        "增加20%",
        "增加25%",
        "增加30%",
        "增加40%",
        "增加50%"
    };
    private string[] intensify_2_label = new string[]
    {
       "能量消耗速度减慢",
        "持续5秒",
        "持续6秒",
        "持续7秒",
        "持续8秒",
        "持续9秒",
        "持续10秒",
        "持续15秒"
    };
    private string[] intensify_3_label = new string[]
    {
        "暴走时人物属性增加",
        "增加10%移动速度和10%最终伤害",
        "增加15%移动速度和15%最终伤害",
        "增加20%移动速度和20%最终伤害",
       "增加25%移动速度和25%最终伤害",
        "增加30%移动速度和30%最终伤害",
        "增加40%移动速度和40%最终伤害",
        "增加50%移动速度和50%最终伤害"
    };


    #region
    /// <summary>
    /// ReadUserData fills the labels first. HidePrompt_label then hides the strengthen and reset
    /// buttons until a track is selected.
    /// </summary>
    void Start()
    {
        ReadUserData();
        HidePrompt_label();

        // Subscribe to the button click events
        foreach (GameObject item in buttons)
        {
            UIEventListener.Get(item).onClick = OnClickButtons;
        }

        UIEventListener.Get(button_strong).onClick = OnClickButton;
        UIEventListener.Get(button_reset).onClick = OnClickButton;
    }

    //更新界面显示
    private void ReadUserData()
    {
        PlayerData.instance.intensify_1 = PlayerPrefs.GetInt("intensify_1", 0);
        PlayerData.instance.intensify_2 = PlayerPrefs.GetInt("intensify_2", 0);
        PlayerData.instance.intensify_3 = PlayerPrefs.GetInt("intensify_3", 0);
        // A player with no saved energy starts with one point.
        PlayerData.instance.energy = PlayerPrefs.GetInt("energy", 1);
        PlayerData.instance.level = PlayerPrefs.GetInt("level", 1);

        //奖励点数
        for (int i = 10; i <= 100; i += 10)
        {
            if (PlayerData.instance.level >= i && PlayerPrefs.GetInt("energy_" + i, 0) == 0)
            {
                PlayerPrefs.SetInt("energy_" + i, 1);
                PlayerPrefs.SetInt("energy", PlayerPrefs.GetInt("energy", 1) + 1);
                // The nested call reloads PlayerData.energy after the grant. Flagged milestones
                // fail the check inside it, so the nesting ends once every reached milestone is
                // flagged.
                ReadUserData();
            }
        }

        // Rank usage is only shown after a track is picked; remaining points are always shown.
        label_used.text = string.Empty;
        label_remain.text = PlayerData.instance.energy.ToString();

        // Lights the first N star sprites for rank N. Stars above N are not touched here; Reset
        // greys all seven.
        for (int i = 0; i < PlayerData.instance.intensify_1; i++)
        {
            star_1[i].spriteName = "星星";
        }
        for (int i = 0; i < PlayerData.instance.intensify_2; i++)
        {
            star_2[i].spriteName = "星星";
        }
        for (int i = 0; i < PlayerData.instance.intensify_3; i++)
        {
            star_3[i].spriteName = "星星";
        }

        // The rank doubles as the array index, so the text shown matches the current rank.
        label_intensify_1.text = intensify_1_label[PlayerData.instance.intensify_1];
        label_intensify_2.text = intensify_2_label[PlayerData.instance.intensify_2];
        label_intensify_3.text = intensify_3_label[PlayerData.instance.intensify_3];
    }

    #endregion

    //点击增强项目
    void OnClickButtons(GameObject go)
    {
        // Selection changes are queued through Loom onto the main thread before touching UI
        // objects.
        Loom.QueueOnMainThread(() =>
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                if (go == buttons[i])
                {
                    buttons_int = i;

                    switch (buttons_int)
                    {
                        case 0:
                            {
                                sprite.spriteName = "红";
                                label_used.text = PlayerData.instance.intensify_1.ToString();

                                // Rank 0 offers only strengthening, rank 7 only reset, and any
                                // rank in between offers both.
                                if (PlayerData.instance.intensify_1 == 0)
                                {
                                    button_strong.SetActive(true);
                                    button_reset.SetActive(false);
                                }
                                else if (PlayerData.instance.intensify_1 == 7)
                                {
                                    button_strong.SetActive(false);
                                    button_reset.SetActive(true);
                                }
                                else
                                {
                                    button_strong.SetActive(true);
                                    button_reset.SetActive(true);
                                }
                            }
                            break;
                        case 1:
                            {
                                sprite.spriteName = "蓝";
                                label_used.text = PlayerData.instance.intensify_2.ToString();

                                if (PlayerData.instance.intensify_2 == 0)
                                {
                                    button_strong.SetActive(true);
                                    button_reset.SetActive(false);
                                }
                                else if (PlayerData.instance.intensify_2 == 7)
                                {
                                    button_strong.SetActive(false);
                                    button_reset.SetActive(true);
                                }
                                else
                                {
                                    button_strong.SetActive(true);
                                    button_reset.SetActive(true);
                                }
                            }
                            break;
                        case 2:
                            {
                                sprite.spriteName = "绿";
                                label_used.text = PlayerData.instance.intensify_3.ToString();

                                if (PlayerData.instance.intensify_3 == 0)
                                {
                                    button_strong.SetActive(true);
                                    button_reset.SetActive(false);
                                }
                                else if (PlayerData.instance.intensify_3 == 7)
                                {
                                    button_strong.SetActive(false);
                                    button_reset.SetActive(true);
                                }
                                else
                                {
                                    button_strong.SetActive(true);
                                    button_reset.SetActive(true);
                                }
                            }
                            break;
                    }

                    label_remain.text = PlayerData.instance.energy.ToString();
                }
            }
        });
    }

    //点击按钮
    void OnClickButton(GameObject go)
    {
        // Spends one energy point for one rank on the selected track; the cap of 7 is enforced
        // by hiding button_strong, on the selection screen and once a rank reaches it here.
        if (go == button_strong)//强化能量点
        {
            // The check uses PlayerData.energy as loaded by the last ReadUserData, while the
            // spending below reads PlayerPrefs directly.
            if (PlayerData.instance.energy > 0)
            {
                switch (buttons_int)
                {
                    case 0:
                        // Each case takes one point from the saved energy and adds one rank to the
                        // selected track's key.
                        temp = PlayerPrefs.GetInt("energy", 1);
                        temp--;
                        PlayerPrefs.SetInt("energy", temp);

                        temp = PlayerPrefs.GetInt("intensify_1", 0);
                        temp++;
                        PlayerPrefs.SetInt("intensify_1", temp);
                        break;
                    case 1:
                        temp = PlayerPrefs.GetInt("energy", 1);
                        temp--;
                        PlayerPrefs.SetInt("energy", temp);

                        temp = PlayerPrefs.GetInt("intensify_2", 0);
                        temp++;
                        PlayerPrefs.SetInt("intensify_2", temp);
                        break;
                    case 2:
                        {
                            temp = PlayerPrefs.GetInt("energy", 1);
                            temp--;
                            PlayerPrefs.SetInt("energy", temp);

                            temp = PlayerPrefs.GetInt("intensify_3", 0);
                            temp++;
                            PlayerPrefs.SetInt("intensify_3", temp);
                        }
                        break;
                }

                // Reloads everything, so the new rank's star and description appear before the
                // animation starts.
                ReadUserData();
                button_strong.SetActive(new int[] { PlayerData.instance.intensify_1, PlayerData.instance.intensify_2, PlayerData.instance.intensify_3 }[buttons_int] < 7);

                // Animation chain: the first animator plays now, PlaySpriteAnimator swaps to the
                // second after 1.5 s, PlaySpriteAnimator2 shows the success prompt 2 s later, and
                // HidePrompt_label clears it 1.5 s after that.
                Loom.QueueOnMainThread(() =>
                {
                    panel_SpriteAnimator01.SetActive(true);
                    sprite_back.SetActive(false);
                    anim1.Play();

                    // Invoke looks the method up by name, so renaming PlaySpriteAnimator or the
                    // other invoked methods silently stops the chain.
                    Invoke("PlaySpriteAnimator", 1.5f);
                });

                MediaPlayer.instance.PlaySound("Complete");
            }
            else
            {
                // With no points left, a short prompt is shown and hidden again after 1.5 s.
                Loom.QueueOnMainThread(() =>
                {
                    panel_makesure.SetActive(true);
                    label_makesure.text = "能量点不足!";
                    Invoke("HidePrompt_label", 1.5f);
                });
            }
        }
        else if (go == button_reset)//重置能量点
        {
            // Count of completed resets, incremented at the end of Reset.
            int resetTimes = PlayerPrefs.GetInt("resettimes", 0);
            Debug.Log("resetTimes is " + resetTimes);
            //重置超过两次后需要花费宝石
            if (resetTimes > 2)
            {
                // Saved counts 0, 1 and 2 pass through the free branch, so the fourth reset is the
                // first that costs 10 jewels.
                if (PlayerPrefs.GetInt("jewel", 0) >= 10)
                {
                    PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 10);
                    Reset();
                }
                else
                {
                    // Without enough jewels nothing is reset and the counter is unchanged.
                    NotEnoughJewel.instance.Show();
                }
            }
            else
            {
                Reset();
            }
        }
    }

    //重置按钮负责重置的方法
    void Reset()
    {
        // Refunds the track's whole rank into energy. For example, rank 4 with 2 saved points
        // leaves rank 0 and 6 points.
        int temp_energy = PlayerPrefs.GetInt("energy", 1);

        switch (buttons_int)
        {
            case 0:
                temp = PlayerPrefs.GetInt("intensify_1", 0);
                PlayerPrefs.SetInt("intensify_1", 0);
                temp_energy += temp;
                PlayerPrefs.SetInt("energy", temp_energy);
                // All seven stars of the reset track are greyed, because ReadUserData only lights
                // stars and would leave old lit ones in place.
                for (int i = 0; i < 7; i++)
                {
                    star_1[i].spriteName = "星星灰";
                }
                break;
            case 1:
                temp = PlayerPrefs.GetInt("intensify_2", 0);
                PlayerPrefs.SetInt("intensify_2", 0);
                temp_energy += temp;
                PlayerPrefs.SetInt("energy", temp_energy);
                for (int i = 0; i < 7; i++)
                {
                    star_2[i].spriteName = "星星灰";
                }
                break;
            case 2:
                temp = PlayerPrefs.GetInt("intensify_3", 0);
                PlayerPrefs.SetInt("intensify_3", 0);
                temp_energy += temp;
                PlayerPrefs.SetInt("energy", temp_energy);
                for (int i = 0; i < 7; i++)
                {
                    star_3[i].spriteName = "星星灰";
                }
                break;
        }

        // Redraw after the save so the labels reflect rank 0 and the refunded points.
        ReadUserData();

        Loom.QueueOnMainThread(() =>
        {
            panel_makesure.SetActive(true);
            label_makesure.text = "重置成功!";
            Invoke("HidePrompt_label", 1.5f);
        });

        MediaPlayer.instance.PlaySound("Complete");

        // Counted after the refund, so the free-reset check on the next click sees this reset.
        PlayerPrefs.SetInt("resettimes", PlayerPrefs.GetInt("resettimes", 0) + 1);//重置加1
    }

    //隐藏提示
    void HidePrompt_label()
    {
        // Clears the selection display and hides both action buttons and the prompt panel;
        // buttons_int keeps its last value.
        sprite.spriteName = string.Empty;
        label_used.text = string.Empty;
        label_remain.text = string.Empty;

        button_strong.SetActive(false);
        button_reset.SetActive(false);

        panel_makesure.SetActive(false);
        label_makesure.text = string.Empty;
    }

    //播放动画
    void PlaySpriteAnimator()
    {
        // Second stage of the strengthen animation, run 1.5 s after the click: swaps from the
        // first animator panel to the second and shows the background sprite again.
        panel_SpriteAnimator01.SetActive(false);
        panel_SpriteAnimator02.SetActive(true);
        sprite_back.SetActive(true);

        anim1.Stop();
        anim2.Play();

        Invoke("PlaySpriteAnimator2", 2.0f);
    }

    /// <summary>
    /// Final stage: stops the second animation, shows the success prompt, and schedules
    /// HidePrompt_label to clear the screen.
    /// </summary>
    void PlaySpriteAnimator2()
    {
        anim2.Stop();

        panel_SpriteAnimator02.SetActive(false);
        panel_makesure.SetActive(true);
        label_makesure.text = "强化成功!";

        Invoke("HidePrompt_label", 1.5f);
    }
}
