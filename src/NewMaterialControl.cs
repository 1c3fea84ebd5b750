/*
 * Sells five materials for gold through a shared confirmation panel and shows their counts.
 * Picking a material button records its index, opens the panel, and sets the unit price to (index
 * + 1) × 1000 gold. The panel's buttons close it, change the quantity, or buy. A purchase deducts
 * gold, adds the quantity to that material's PlayerPrefs key, refreshes these labels and
 * MainControl's data, and hides the panel 1.5 s later. The static instance is set in Awake and
 * cleared in OnDestroy.
 */
using UnityEngine;

//材料购买
public class NewMaterialControl : MonoBehaviour {

    public GameObject[] buttons;
    public UILabel[] lable_number;

    //确认
    public GameObject panel_makesure;
    /// <summary>
    /// Panel labels by position: 0 is the result message, 1 the gold owned, 2 the quantity, 3 the
    /// total price.
    /// </summary>
    public UILabel[] lable_makesure;
    /// <summary>
    /// Panel buttons by position: 0 closes, 1 increases the quantity, 2 decreases it, 3 buys.
    /// </summary>
    public GameObject[] button_makesure;

    /// <summary>
    /// Index of the chosen material button. It sets the price multiplier and, through the switch in
    /// the buy case, which save key is credited.
    /// </summary>
    private int material_index;
    private int price;
    private int temp_munber = 1;
    /// <summary>
    /// Used as sprite names for the panel icon, indexed by the material button's position.
    /// </summary>
    private string[] explain = new string[5] 
    {
        "强化金属",
        "晶合金",
        "秘银",
        "陨铁",
        "巫师之心"
    };
    public UISprite sprite_material;


    #region
    /// <summary>
    /// Exposes the live component so other scripts can call ReadMaterialData; it is null once the
    /// object is destroyed.
    /// </summary>
    public static NewMaterialControl instance;
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
    void Start()
    {
        ReadMaterialData();

        foreach (GameObject item in buttons)
        {
            UIEventListener.Get(item).onClick = OnClickButtons;
        }

        foreach (GameObject item in button_makesure)
        {
            UIEventListener.Get(item).onClick = OnClickButtons_makesure;
        }
    }

    //读取数据
    public void ReadMaterialData()
    {
        // Only the first five material keys and gold are read; the count labels follow the
        // material_1 to material_5 order.
        PlayerData.instance.material_1 = PlayerPrefs.GetInt("material_1", 0);
        PlayerData.instance.material_2 = PlayerPrefs.GetInt("material_2", 0);
        PlayerData.instance.material_3 = PlayerPrefs.GetInt("material_3", 0);
        PlayerData.instance.material_4 = PlayerPrefs.GetInt("material_4", 0);
        PlayerData.instance.material_5 = PlayerPrefs.GetInt("material_5", 0);
        PlayerData.instance.gold = PlayerPrefs.GetInt("gold", 0);

        Loom.QueueOnMainThread(() =>
        {
            lable_number[0].text = "x" + PlayerData.instance.material_1;
            lable_number[1].text = "x" + PlayerData.instance.material_2;
            lable_number[2].text = "x" + PlayerData.instance.material_3;
            lable_number[3].text = "x" + PlayerData.instance.material_4;
            lable_number[4].text = "x" + PlayerData.instance.material_5;
        }); 

    }

    #endregion

    void OnClickButtons(GameObject go)
    {
        for (int i=0; i<buttons.Length; i++)
        {
            
            if (go == buttons[i])
            {
                material_index = i;
                panel_makesure.SetActive(true);
                // Opening the panel always resets the quantity to 1 and shows the current gold.
                lable_makesure[1].text = PlayerPrefs.GetInt("gold", 0) + "金币";
                lable_makesure[2].text = "1";
                temp_munber = int.Parse(lable_makesure[2].text);
                // Unit price grows with the button position: the first material costs 1000 and the
                // fifth costs 5000.
                price = (i + 1) * 1000;
                lable_makesure[3].text = price + "金币";
                sprite_material.spriteName = explain[i];
            }
        }
    }

    //确认界面点击按钮
    void OnClickButtons_makesure(GameObject go)
    {
        for (int i=0; i<button_makesure.Length; i++)
        {
            if (go == button_makesure[i])
            {
                switch (i)
                {
                    case 0:
                        panel_makesure.SetActive(false);
                        for (int j = 0; j < lable_makesure.Length; j++)
                        {
                            lable_makesure[j].text = string.Empty;
                        }
                        break;
                    case 1:
                        temp_munber = int.Parse(lable_makesure[2].text);
                        temp_munber++;
                        lable_makesure[2].text = temp_munber.ToString();
                        // Total price is quantity × 1000 × (index + 1). For example, the third
                        // material at quantity 3 costs 3 × 1000 × 3 = 9000.
                        price = temp_munber * 1000 * (material_index + 1);
                        lable_makesure[3].text = price + "金币";
                        break;
                    case 2:
                        temp_munber = int.Parse(lable_makesure[2].text);
                        // The quantity never drops below 1.
                        if (temp_munber > 1)
                        {
                            temp_munber--;
                        }
                        lable_makesure[2].text = temp_munber.ToString();
                        price = temp_munber * 1000 * (material_index + 1);
                        lable_makesure[3].text = price + "金币";
                        break;
                    case 3:
                        // Compares against the price as last computed, which always matches the
                        // quantity label shown.
                        if (PlayerPrefs.GetInt("gold", 0) >= price)
                        {
                            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) - price);
                            // Button positions do not map to save keys in order: positions 0 to 4
                            // credit material_1, material_4, material_2, material_5 and
                            // material_3.
                            switch (material_index)
                            {
                                case 0://强化金属
                                    PlayerPrefs.SetInt("material_1", PlayerPrefs.GetInt("material_1", 0) + temp_munber);
                                    break;
                                case 1://晶合金
                                    PlayerPrefs.SetInt("material_4", PlayerPrefs.GetInt("material_4", 0) + temp_munber);
                                    break;
                                case 2://秘银
                                    PlayerPrefs.SetInt("material_2", PlayerPrefs.GetInt("material_2", 0) + temp_munber);
                                    break;
                                case 3://陨铁
                                    PlayerPrefs.SetInt("material_5", PlayerPrefs.GetInt("material_5", 0) + temp_munber);
                                    break;
                                case 4://巫师之心
                                    PlayerPrefs.SetInt("material_3", PlayerPrefs.GetInt("material_3", 0) + temp_munber);
                                    break;
                            }

                            lable_makesure[0].text = "购买成功";
                            ReadMaterialData();
                            // Also refreshes MainControl, which is expected to show gold, so the
                            // deduction appears there as well.
                            MainControl.instance.ReadUserData();
                            Invoke("Hide", 1.5f);
                        }
                        else
                        {
                            // On failure the panel stays open with the message, and nothing is
                            // deducted.
                            lable_makesure[0].text = "金币不足,购买失败";
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Invoked by name 1.5 s after a purchase; it clears the result message and closes the panel.
    /// </summary>
    void Hide()
    {
        lable_makesure[0].text = string.Empty;
        panel_makesure.SetActive(false);
    }
}
