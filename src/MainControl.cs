/*
 * Drives the main menu screen. On Start it sets up the gift button animation, loads the saved
 * profile from PlayerPrefs into the shared PlayerData object and shows it, starts the menu music,
 * applies the saved volume and sends all five buttons to one click handler. PlayerPrefs is the
 * lasting store and PlayerData a cache of it: changes here write PlayerPrefs first and then reload
 * through ReadUserData. The static instance lets other scripts, such as the guide, call
 * ReadUserData after they change saved values.
 */
using UnityEngine;

public class MainControl : MonoBehaviour 
{
    public UILabel label_nickname;
    public UILabel label_level;
    public UILabel label_jewel;
    public UILabel label_gold;
    public UISprite sprite_head_main;
    public UISlider slider_lv;
    public UISprite sprite_person;   
    public UnityEngine.GameObject button_person;
    public UnityEngine.GameObject button_exit;
    public UISprite sprite_people;
    public UnityEngine.GameObject panel_prompt;
    public UILabel prompt_lanel;
    public UnityEngine.GameObject button_model1;
    public UnityEngine.GameObject button_model2;
    public UnityEngine.GameObject button_music;
    public UILabel label_music;
    public UnityEngine.GameObject button_gift;
    public UITweener Tweener_gift;

    /// <summary>
    /// Role sprite name read from PlayerPrefs by the person button; after a change it holds the
    /// URL-escaped form, as it is saved.
    /// </summary>
    private string role_sprite;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no main menu object is alive.
    /// </summary>
    public static MainControl instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Gift();
        ReadUserData();

        MediaPlayer.instance.PlayBGM("Menu");


        // Volume is stored as 0 or 1 and defaults to 1 (sound on); the label and AudioListener
        // both follow that saved value.
        PlayerData.instance.volume = PlayerPrefs.GetInt("volume", 1);
        label_music.text = PlayerData.instance.volume == 0 ? "声音：关闭" : "声音：开启";
        AudioListener.volume = PlayerData.instance.volume;

        // Assigning with = replaces any earlier onClick handler on these buttons; onClickButton
        // tells them apart by reference.
        UIEventListener.Get(button_exit).onClick = onClickButton;
        UIEventListener.Get(button_model1).onClick = onClickButton;
        UIEventListener.Get(button_model2).onClick = onClickButton;
        UIEventListener.Get(button_person).onClick = onClickButton;
        UIEventListener.Get(button_music).onClick = onClickButton;
    }

    public void Gift()
    {
        // Only the exact string "1110" hides the gift button; the default "0000" and any other
        // value start the animation.
        if (PlayerPrefs.GetString("gift", "0000")=="1110")
        {
            button_gift.SetActive(false);
        }
        else
        {
            Tweener_gift.Play();
            // Each time the tween finishes, StopTweenerGift reverses it and queues GiftTweenner
            // five seconds later, which plays it again, so the animation repeats while the menu is
            // open.
            EventDelegate.Add(Tweener_gift.onFinished, StopTweenerGift);
        }
    }
    private void GiftTweenner()
    {
        Tweener_gift.Play();       
    }
    private void StopTweenerGift()
    {
        Tweener_gift.PlayReverse();
        // GiftTweenner is called by name through Invoke, so renaming that method breaks the loop
        // without a compile error.
        Invoke("GiftTweenner", 5.0f);
    }
    public void ReadUserData()
    {
        // Nickname and role sprite are stored URL-escaped, so they are unescaped on read; missing
        // keys fall back to the given defaults.
        PlayerData.instance.nickname = WWW.UnEscapeURL(PlayerPrefs.GetString("nickname", "血腥大陆"));
        PlayerData.instance.level = PlayerPrefs.GetInt("level", 1);
        PlayerData.instance.avatar = PlayerPrefs.GetInt("avatar", 0);
        PlayerData.instance.jewel = PlayerPrefs.GetInt("jewel", 0);
        PlayerData.instance.gold = PlayerPrefs.GetInt("gold", 0);
        PlayerData.instance.exp = PlayerPrefs.GetInt("exp", 0);
        PlayerData.instance.hp = PlayerPrefs.GetInt("hp", 0);

        // The label and sprite updates are queued through Loom onto the main thread, where Unity
        // UI objects must be changed.
        Loom.QueueOnMainThread(() =>
        {
            label_nickname.text = PlayerData.instance.nickname;
            label_level.text = PlayerData.instance.level.ToString();
            label_jewel.text = PlayerData.instance.jewel.ToString();
            label_gold.text = PlayerData.instance.gold.ToString();
            // Avatar 0 selects the first head sprite; any other value selects the second.
            sprite_head_main.spriteName = PlayerData.instance.avatar == 0 ? "男头像" : "女头像";
            sprite_person.spriteName = WWW.UnEscapeURL(PlayerPrefs.GetString("role_sprite", null));
            sprite_people.spriteName = WWW.UnEscapeURL(PlayerPrefs.GetString("role_sprite", null));
            // Fill fraction of the level bar, for example exp 30 with level_max_exp 120 gives
            // 0.25.
            slider_lv.value = (float)PlayerData.instance.exp / (float)PlayerData.instance.level_max_exp;
        });


    }

    private void onClickButton(GameObject go)
    {
        if (go == button_exit)
        {
            Application.Quit();
        }
        else if(go == button_person)
        {
            // The stored name is unescaped so it can be compared, and the next name is escaped
            // again before it is saved.
            role_sprite = WWW.UnEscapeURL(PlayerPrefs.GetString("role_sprite", null));
            // Avatar 0 cycles the three 男 sprites (1 to 2 to 3, then back to 1), and any other
            // avatar cycles the three 女 sprites. A stored name outside the current set is left
            // unchanged.
            if(PlayerPrefs.GetInt("avatar", 0) == 0)
            {
         
                if (role_sprite == "男1")
                {
                    role_sprite = WWW.EscapeURL("男2");
                    PlayerPrefs.SetString("role_sprite", role_sprite);

                }
                else if (role_sprite == "男2")
                {
                    role_sprite = WWW.EscapeURL("男3");
                    PlayerPrefs.SetString("role_sprite", role_sprite);


                }
                else if (role_sprite == "男3")
                {
                    role_sprite = WWW.EscapeURL("男1");
                    PlayerPrefs.SetString("role_sprite", role_sprite);

                }
            }
            else
            {
              
                if (role_sprite == "女1")
                {
                    role_sprite = WWW.EscapeURL("女2");
                    PlayerPrefs.SetString("role_sprite", role_sprite);
                    

                }
                else if (role_sprite == "女2")
                {
                    role_sprite = WWW.EscapeURL("女3");
                    PlayerPrefs.SetString("role_sprite", role_sprite);

                    
                }
                else if(role_sprite == "女3")
                {
                    role_sprite = WWW.EscapeURL("女1");
                    PlayerPrefs.SetString("role_sprite", role_sprite);
                }
            }
            // Reloads from PlayerPrefs so both role sprites show the new choice before the sound
            // plays.
            ReadUserData();
            MediaPlayer.instance.PlaySound("Complete");
        }
        else if (go == button_model1)
        {
                // The check reads the cached PlayerData value, but the cost of 4 comes off the
                // PlayerPrefs value and the cache is then reloaded from it, for example 10 stored
                // becomes 6.
                if (PlayerData.instance.physical >= 4) {

                    PlayerPrefs.SetInt("physical", PlayerPrefs.GetInt("physical", 0) - 4);
                    PlayerData.instance.physical = PlayerPrefs.GetInt("physical", 0);
                    // Marks the infinite chapter and sends the Loading scene on to Game2D through
                    // Constants.targetSence.
                    PlayerData.instance.chapter_index = (int)PlayerData.eChapter.infinite;
                    Constants.targetSence = "Game2D";
                    Application.LoadLevel("Loading");
                }
                else
                {
                    panel_prompt.SetActive(true);
                    prompt_lanel.text = "体力不足10点,无法进入游戏!";
                    // The prompt closes itself after three seconds through Hide, which is called
                    // by name.
                    Invoke("Hide",3.0f);
                }

        }
        else if (go == button_model2)
        {
            Constants.targetSence = "Chapters";
            Application.LoadLevel("Loading");
        }
        else if (go == button_music)
        {
            // Toggles between exactly 0 and 1, so the int cast and the saved value stay 0 or 1.
            AudioListener.volume = AudioListener.volume == 0 ? 1 : 0;
            PlayerData.instance.volume = (int)AudioListener.volume;
            PlayerPrefs.SetInt("volume", PlayerData.instance.volume);
            label_music.text = AudioListener.volume == 0 ? "声音：关闭" : "声音：开启";
        }
    }

    private void Hide()
    {
        panel_prompt.SetActive(false);
        prompt_lanel.text = string.Empty;
    }

    void OnDestroy()
    {
        // Clears the static reference so later callers see null instead of a destroyed menu.
        instance = null;
    }
}
