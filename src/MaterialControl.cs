/*
 * Displays counts of six materials and sells the sixth material for jewels at 50 per unit.
 * ReadMaterialData copies the saved counts and jewel total into PlayerData, writes the count
 * labels on the main thread, resets the purchase quantity to 1, and greys the icons of materials
 * the player lacks. One click handler serves the confirm, cancel, plus and minus buttons. The
 * quantity is kept as text in label_count, and price is recalculated from it on every change.
 */
using UnityEngine;

public class MaterialControl : MonoBehaviour
{

    //材料显示数量
    public UILabel[] label_nomber;
    public UISprite[] mater_sprite;

    //材料详情描述
    public GameObject panel_makesure;
    public GameObject button_makesure;
    public GameObject button_cancel;
    public UILabel Label_prompt;
    public UILabel Label;
    public UILabel Label_content;

    //猎魔人的工精石购买功能
    public UILabel label_price;
    public GameObject button_decrease, button_add;
    public UILabel label_count;

    /// <summary>
    /// Total jewel cost of the current quantity, always 50 times label_count.
    /// </summary>
    private int price = 50;
    private int temp;


    public GameObject panel_weapon, panel_material;
   
    #region
    // Use this for initialization
    void Start()
    {
        ReadMaterialData();
        UIEventListener.Get(button_makesure).onClick = OnClickButton;
        UIEventListener.Get(button_cancel).onClick = OnClickButton;

        UIEventListener.Get(button_add).onClick = OnClickButton;
        UIEventListener.Get(button_decrease).onClick = OnClickButton;

    }

    /// <summary>
    /// 读取数据
    /// </summary>
    void ReadMaterialData()
    {
        PlayerData.instance.material_1 = PlayerPrefs.GetInt("material_1", 0);
        PlayerData.instance.material_2 = PlayerPrefs.GetInt("material_2", 0);
        PlayerData.instance.material_3 = PlayerPrefs.GetInt("material_3", 0);
        PlayerData.instance.material_4 = PlayerPrefs.GetInt("material_4", 0);
        PlayerData.instance.material_5 = PlayerPrefs.GetInt("material_5", 0);
        PlayerData.instance.material_6 = PlayerPrefs.GetInt("material_6", 0);
        PlayerData.instance.jewel = PlayerPrefs.GetInt("jewel", 0);

        // Label writes are queued onto the main thread; they also reset the quantity to 1 and the
        // price to 50.
        Loom.QueueOnMainThread(() =>
        {
            label_nomber[0].text = "x" + PlayerData.instance.material_1;
            label_nomber[1].text = "x" + PlayerData.instance.material_2;
            label_nomber[2].text = "x" + PlayerData.instance.material_3;
            label_nomber[3].text = "x" + PlayerData.instance.material_4;
            label_nomber[4].text = "x" + PlayerData.instance.material_5;
            label_nomber[5].text = "x" + PlayerData.instance.material_6;
            label_count.text = "1";
            price = 50;
            label_price.text = price + "点券";
        });


        // A count of zero or below turns that material's icon grey; this method never sets the
        // colour back.
        if (PlayerData.instance.material_1 <= 0)
        {
            mater_sprite[0].GetComponent<UISprite>().color = Color.gray;
        }
        if (PlayerData.instance.material_2 <= 0)
        {
            mater_sprite[1].GetComponent<UISprite>().color = Color.gray;
        }
        if (PlayerData.instance.material_3 <= 0)
        {
            mater_sprite[2].GetComponent<UISprite>().color = Color.gray;
        }
        if (PlayerData.instance.material_4 <= 0)
        {
            mater_sprite[3].GetComponent<UISprite>().color = Color.gray;
        }
        if (PlayerData.instance.material_5 <= 0)
        {
            mater_sprite[4].GetComponent<UISprite>().color = Color.gray;
        }
        if (PlayerData.instance.material_6 <= 0)
        {
            mater_sprite[5].GetComponent<UISprite>().color = Color.gray;
        }
    }

    #endregion
    void OnClickButton(GameObject go)
    {
        if (go == button_makesure)
        {
            temp = PlayerPrefs.GetInt("jewel", 0);
            Debug.Log("jewel is " + temp + " price is " + price);
            // Requires both enough jewels for the price and more than one jewel in total.
            if (temp >= price && temp > 1)
            {
                temp = temp - price;
                PlayerPrefs.SetInt("jewel", temp);

                temp = PlayerPrefs.GetInt("material_6", 0);
                // Units bought are recovered from the price. For example, a quantity of 3 gives a
                // price of 150, which is deducted and adds 150 / 50 = 3 to material_6.
                temp += price / 50;
                PlayerPrefs.SetInt("material_6", temp);

                Loom.QueueOnMainThread(() =>
                {
                    Label_prompt.text = "购买成功! O(∩_∩)O";
                    Invoke("HidePrompt_label", 1.5f);
                });

                // Reloading also puts the quantity back to 1 and the price back to 50.
                ReadMaterialData();
            }
            else
            {
                NotEnoughJewel.instance.Show();
            }
        }
        else if (go == button_cancel)
        {
            // Closes the panel and restores the default heading, description, quantity and price.
            panel_makesure.SetActive(false);
            Label_prompt.text = string.Empty;

            Label.text = "确认购买 ?";
            Label_content.text = "未知的神秘金属，传说中神器的锻造中都会添加这种金属";
            label_count.text = "1";
            price = 50;
            label_price.text = price + "点券";
        }
        else if (go == button_add)
        {
            // The quantity is parsed from the label text, so the label must always hold a plain
            // integer.
            temp = int.Parse(label_count.text);
            temp++;
            label_count.text = temp.ToString();
            price = 50 * temp;
            label_price.text = price + "点券";
        }
        else if ( go == button_decrease)
        {
            temp = int.Parse(label_count.text);
            // The quantity never drops below 1.
            if (temp > 1)
            {
                temp--;
            }
            label_count.text = temp.ToString();
            price = 50 * temp;
            label_price.text = price + "点券";
        }
        
    }

    /// <summary>
    /// Invoked by name 1.5 s after a successful purchase.
    /// </summary>
    void HidePrompt_label()
    {
        Label_prompt.text = string.Empty;
        panel_makesure.SetActive(false);
    }
}
