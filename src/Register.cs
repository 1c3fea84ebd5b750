using UnityEngine;

/// <summary>
/// First start: the player types a nickname and picks the boy (avatar 0) or the girl (avatar 1),
/// then goes on to the main menu through Loading.
/// </summary>
public class Register : MonoBehaviour 
{
    public UIInput input_nickname;
    public UnityEngine.GameObject button_boy;
    public UnityEngine.GameObject button_girl;
    public UnityEngine.GameObject button_ok;
    public UISprite sprite_role;
    public UILabel label_tips;

    private int avatar;

    void Start()
    {
        MediaPlayer.instance.PlayBGM("Menu");

        UIEventListener.Get(button_boy).onClick = onClickButton;
        UIEventListener.Get(button_girl).onClick = onClickButton;
        UIEventListener.Get(button_ok).onClick = onClickButton;
        ShowRole();
    }

    private void ShowRole()
    {
        sprite_role.spriteName = avatar == 0 ? "男1" : "女1";
    }

    private void onClickButton(GameObject go)
    {
        if (go == button_boy || go == button_girl)
        {
            avatar = go == button_boy ? 0 : 1;
            ShowRole();
        }
        else if (go == button_ok)
        {
            string nickname = input_nickname.value.Trim();
            if (nickname == string.Empty)
            {
                label_tips.text = "请输入昵称";
                return;
            }
            // Saved the way MainControl reads them: the nickname and the look URL-escaped.
            PlayerPrefs.SetString("nickname", WWW.EscapeURL(nickname));
            PlayerPrefs.SetInt("avatar", avatar);
            PlayerPrefs.SetString("role_sprite", WWW.EscapeURL(sprite_role.spriteName));
            PlayerPrefs.SetInt("firstrun", 1);

            Constants.targetSence = "Main";
            Application.LoadLevel("Loading");
        }
    }
}
