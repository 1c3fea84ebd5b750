/*
 * Lets the player spend 50 jewels on one of three bonuses through a confirm dialog, keeping every
 * value in PlayerPrefs. Start loads the saved values and wires the bonus buttons and the confirm
 * and cancel buttons. A bonus button only records its index and fills the dialog. The purchase
 * happens in OnClickButton, which writes the new counts to PlayerPrefs and then calls ReadData so
 * PlayerData and the three labels pick them up. Prompts are shown through Loom.QueueOnMainThread
 * and hidden by Hide three seconds later.
 */
using UnityEngine;

public class AdditionControl : MonoBehaviour {

	public GameObject[] button_addition;

	/// <summary>
	/// Index of the last bonus button clicked; OnClickButton reads it to choose the purchase, so
	/// OnClickAdditionButton has to set it first.
	/// </summary>
	int addition_index;

	/// <summary>
	/// Dialog texts and prices are indexed like button_addition, so button_addition must not have
	/// more entries than these arrays.
	/// </summary>
	string[] label_addition = new string[5] {"100点生命值上限","1.5倍金币加成","双倍金币加成","1.5倍经验加成","双倍经验加成"};
	string[] price = new string[5] {"50宝石","50宝石","50宝石","50宝石","50宝石"};

	public UILabel label_line1;
	public UILabel label_line2;
	public UILabel label_line3;

	public GameObject panel_makesure;
	public GameObject button_makesure;
	public GameObject button_cancel;
	public UILabel label_makesure;
	public UILabel label_price;
	public UILabel Label;

	public GameObject panel_weapon;
	public GameObject panel_addition;

	int temp;

	public GameObject panel_prompt;
	public UILabel prompt_lanel;

	void Start () {

		ReadData ();

		foreach (GameObject go in button_addition) {
			UIEventListener.Get(go).onClick = OnClickAdditionButton;
		}
		UIEventListener.Get(button_makesure).onClick = OnClickButton;
		UIEventListener.Get(button_cancel).onClick = OnClickButton;
	}

	void ReadData()
	{
		PlayerData.instance.addition_2time = PlayerPrefs.GetInt("addition_2time",0);
		PlayerData.instance.addition_3time = PlayerPrefs.GetInt("addition_3time",0);
		// A zero counter clears the matching bonus flag before the flags are read back, so a
		// used-up timed bonus loads as 0.
		if (PlayerData.instance.addition_2time == 0) {
			PlayerPrefs.SetInt("addition_2",0);
		}
		if (PlayerData.instance.addition_3time == 0) {
			PlayerPrefs.SetInt("addition_3",0);
		}
		
		PlayerData.instance.addition_1 = PlayerPrefs.GetInt("addition_1",0);
		PlayerData.instance.addition_2 = PlayerPrefs.GetInt("addition_2",0);
		PlayerData.instance.addition_3 = PlayerPrefs.GetInt("addition_3",0);
		PlayerData.instance.jewel = PlayerPrefs.GetInt("jewel",0);

		// Labels show 100 per unit of addition_1 and 50% per flag with its remaining count; e.g.
		// addition_1 = 3 gives "300点".
		Loom.QueueOnMainThread (()=>{
			label_line1.text = PlayerData.instance.addition_1*100 + "点";
			label_line3.text = PlayerData.instance.addition_2*50 + "%(" + PlayerData.instance.addition_2time + ")场";
			label_line2.text = PlayerData.instance.addition_3*50 + "%(" + PlayerData.instance.addition_3time+ ")场";
		});

	}

	void OnClickAdditionButton(GameObject go)
	{
		for (int i = 0; i < button_addition.Length; i++) {
			if(go == button_addition[i])
			{
				addition_index = i;
				panel_makesure.SetActive(true);
				label_makesure.text = label_addition[i];
				label_price.text = price[i];
			}
		}
	}

	void OnClickButton(GameObject go)
	{
		panel_makesure.SetActive (false);
		temp = PlayerData.instance.jewel;
		if (go == button_makesure) {
			// Only indexes 0 to 2 have a case; for any other index the dialog just closes.
			switch(addition_index)
			{
			case 0:
				if(temp>= 50)
				{
					// Capped at 10 purchases: with addition_1 = 9 and 120 jewels, a buy leaves 70
					// jewels and addition_1 = 10, and the next attempt shows the limit prompt.
					if(PlayerData.instance.addition_1<10)
					{
						temp -= 50;
						PlayerPrefs.SetInt("jewel",temp);
						// temp stops holding jewels here and is reused for the incremented
						// purchase count.
						temp = PlayerData.instance.addition_1;
						temp++;
						PlayerPrefs.SetInt("addition_1",temp);
						Loom.QueueOnMainThread (()=>{
							panel_prompt.SetActive(true);
							prompt_lanel.text  = "购买成功";
							Invoke("Hide",3);
						});
						// Prefs are written first and ReadData then copies them into PlayerData;
						// until it runs, PlayerData still holds the old jewel count and level.
						ReadData();
						MainControl.instance.ReadUserData();
						CharactersContorl.instance.UpdataHP();
						MediaPlayer.instance.PlaySound("Complete");
					}
					else{

						Loom.QueueOnMainThread (()=>{
							panel_prompt.SetActive(true);
							prompt_lanel.text  = "只能购买10次";
							Invoke("Hide",3);
						});
					}
				}
				else
				{
					NotEnoughJewel.instance.Show();
				}
				break;
			case 1:
				if(temp >= 50)
				{
					temp -= 50;
					PlayerPrefs.SetInt("jewel",temp);
					// Button 1 sets the addition_3 flag with 5 uses, which label_line2 displays;
					// button 2 below sets addition_2, shown on label_line3.
					PlayerPrefs.SetInt("addition_3",1);
					PlayerPrefs.SetInt("addition_3time",5);
					Loom.QueueOnMainThread (()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text  = "购买成功";
						Invoke("Hide",3);
					});
					ReadData();
					MainControl.instance.ReadUserData();
					MediaPlayer.instance.PlaySound("Complete");
				}
				else{
					NotEnoughJewel.instance.Show();
				}
				break;
			case 2:
				if(temp >= 50)
				{
					temp -= 50;
					PlayerPrefs.SetInt("jewel",temp);
					PlayerPrefs.SetInt("addition_2",1);
					PlayerPrefs.SetInt("addition_2time",5);
					Loom.QueueOnMainThread (()=>{
						panel_prompt.SetActive(true);
						prompt_lanel.text  = "购买成功";
						Invoke("Hide",3);
					});
					ReadData();
					MainControl.instance.ReadUserData();
					MediaPlayer.instance.PlaySound("Complete");
				}
				else{
					NotEnoughJewel.instance.Show();
				}
				break;
			}
		}
		else if(go == button_cancel) 
		{
			// Restores the dialog's default title and clears its texts for the next opening.
			button_makesure.SetActive(true);
			panel_makesure.SetActive(false);
			Label.text = "确认购买 ?";
			label_makesure.text = string.Empty;
			label_price.text = string.Empty;
		}
	}

	void Hide()
	{
		panel_prompt.SetActive(false);
		prompt_lanel.text = string.Empty;
	}

}
