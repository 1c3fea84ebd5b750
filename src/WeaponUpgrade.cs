/*
 * Shows a confirmation panel for starting a timed weapon upgrade or for finishing one at once,
 * then charges the player when the panel's button is clicked. Upgrade and SpendUpgrade store the
 * weapon index, its level and a mode string in fields, build an 11-string argument array for
 * WeaponControl's panel, and activate button_upgrade. OnClickUpgradeButton is wired to that button
 * in Start and reads those fields, so one of the two methods must run before each click. Starting
 * an upgrade deducts currency and materials from PlayerPrefs, sets an Upgrading_ flag and starts
 * the weapon's Timepiece for a number of seconds. Finishing early deducts jewels and stops that
 * timer.
 */
using UnityEngine;

public class WeaponUpgrade : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is non-null only while this component is alive.
	/// </summary>
	public static WeaponUpgrade instance;
	public GameObject button_upgrade;
	/// <summary>
	/// One Timepiece per weapon slot. A position in this array is the same weapon index used for
	/// label_time and, plus one, for the Upgrading_ key.
	/// </summary>
	public Timepiece[] timers;
	public UILabel timeLabel;
	public UILabel[] label_time;

	/// <summary>
	/// The six tables below are parallel and indexed by weapon level 0..22, so each must keep
	/// exactly 23 entries. finishPrices is the gem price for finishing at once.
	/// </summary>
	private string[] currencyNames = {	"金币", "金币", "金币", "金币", "金币", "金币", "金币", 
								"宝石", "宝石", "宝石", "宝石", "宝石", "宝石", "宝石", "宝石",
								"宝石", "宝石", "宝石", "宝石", "宝石", "宝石", "宝石", "宝石"};
	/// <summary>
	/// These amounts are only displayed, because the click handler checks and deducts its own
	/// literal amounts. A price changed here must also be changed in OnClickUpgradeButton.
	/// </summary>
	private string[] costs = {	"1000", "2000", "4000", "6000", "8000", "10000", "12000", 
								"10", "10", "10", "10", "10", "10", "10", "10",
								"50", "50", "50", "50", "100", "100", "100", "100"};
	private string[] materialNames = {	"强化金属", "强化金属", "强化金属", "晶合金 ", "晶合金", "晶合金", "晶合金",
								"秘银", "秘银", "秘银", "秘银", "陨铁", "陨铁", "陨铁", "陨铁",
								"巫师之心", "巫师之心", "巫师之心", "巫师之心", "巫师之心", "巫师之心", "巫师之心", "巫师之心"};
	private string[] materialCounts = {	"5", "5", "5", "5", "5", "5", "5", 
								"5", "5", "5", "5", "5", "5", "5", "5",
								"5", "5", "5", "5", "10", "10", "10", "10"};
	/// <summary>
	/// Shown in the panel with the minutes suffix, while the timer runs for the literal seconds in
	/// OnClickUpgradeButton. So 0.5 here pairs with 30 there, and 25 pairs with 1500.
	/// </summary>
	private string[] minutes = {	"0.5", "1", "3", "10", "15", "20", "25", 
								"30", "35", "40", "45", "60", "65", "70", "75",
								"90", "95", "100", "105", "120", "120", "120", "120"};
	/// <summary>
	/// Unlike the other tables, these strings go through int.Parse when an early finish is paid.
	/// Each entry must stay a plain integer, or the click throws FormatException.
	/// </summary>
	private string[] finishPrices = {	"10", "10", "10", "20", "20", "20", "20", 
		"30", "30", "30", "30", "40", "40", "40", "40",
		"50", "50", "50", "50", "100", "100", "100", "100"};
								


	private string[] arg;
	/// <summary>
	/// temp_index and temp_level are written by Upgrade or SpendUpgrade and read on click, so a
	/// click always acts on the weapon from the most recent call.
	/// </summary>
	private int temp_index;
	private int temp_level;
	private int temp_time;
	/// <summary>
	/// Mode of the pending click, either "Upgrade" or "SpendUpgrade". While it is still null, no
	/// branch of OnClickUpgradeButton matches and a click does nothing.
	/// </summary>
	private string btn_str;

	void Awake () {
		instance = this;
	}

	void Start () {
		// Assigning with = replaces any delegate already on this listener's onClick instead of
		// adding to it.
		UIEventListener.Get(button_upgrade).onClick = OnClickUpgradeButton;
		for(int i=0; i<timers.Length; i++) {
			// Each timer receives its own array position as its index, the same number later
			// passed to StartTimerFrist.
			timers[i].StartTimer(i);
		}
	}

	/// <summary>
	/// Fills the confirmation panel for a timed upgrade. The ranges pick which material count is
	/// shown next to the cost: 0-2 material_1, 3-6 material_4, 7-10 material_2, 11-14 material_5,
	/// 15-22 material_3. Levels 0-6 compare against gold and 7 and up against jewel. A level
	/// above 22 builds no new array, so the panel gets the previous arg.
	/// </summary>
	public void Upgrade(int index, int weapon_level)
	{
		// The mode must be set before the panel opens, because the click handler branches on it.
		btn_str = "Upgrade";
		temp_index = index;
		temp_level = weapon_level;
		// A negative level also takes this branch, and the table lookups then throw
		// IndexOutOfRangeException before any panel opens.
		if (temp_level <= 2)
		{
			// Entries 0 to 5 are fixed texts, and entries 6 to 9 pair each required amount with
			// the player's balance prefixed by "/". Entry 10 is the duration. Level 4, for
			// example, sends 8000, "/" plus gold, 5, "/" plus material_4, and 15 minutes.
			arg = new string[]{	"马上强化 ?",
								string.Empty,
								"强化花费:",
								currencyNames[temp_level] + ":",
								materialNames[temp_level] + ":",
								"所需时间:",
								costs[temp_level],
								"/" + PlayerData.instance.gold.ToString(),
								materialCounts[temp_level],
								"/" + PlayerData.instance.material_1.ToString(),
								minutes[temp_level] + "分钟"};
		}
		else if (temp_level >= 3 && temp_level <= 6)
		{
			arg = new string[]{	"马上强化 ?",
								string.Empty,
								"强化花费:",
								currencyNames[temp_level] + ":",
								materialNames[temp_level] + ":",
								"所需时间:",
								costs[temp_level],
								"/" + PlayerData.instance.gold.ToString(),
								materialCounts[temp_level],
								"/" + PlayerData.instance.material_4.ToString(),
								minutes[temp_level] + "分钟"};
		}
		else if (temp_level >= 7 && temp_level <= 10)
		{
			// From level 7 the balance shown beside the cost is jewel instead of gold, in line
			// with currencyNames.
			arg = new string[]{	"马上强化 ?",
								string.Empty,
								"强化花费:",
								currencyNames[temp_level] + ":",
								materialNames[temp_level] + ":",
								"所需时间:",
								costs[temp_level],
								"/" + PlayerData.instance.jewel.ToString(),
								materialCounts[temp_level],
								"/" + PlayerData.instance.material_2.ToString(),
								minutes[temp_level] + "分钟"};
		}
		else if (temp_level >= 11 && temp_level <= 14)
		{
			arg = new string[]{	"马上强化 ?",
								string.Empty,
								"强化花费:",
								currencyNames[temp_level] + ":",
								materialNames[temp_level] + ":",
								"所需时间:",
								costs[temp_level],
								"/" + PlayerData.instance.jewel.ToString(),
								materialCounts[temp_level],
								"/" + PlayerData.instance.material_5.ToString(),
								minutes[temp_level] + "分钟"};
		}
		else if (temp_level >= 15 && temp_level <= 22)
		{
			arg = new string[]{	"马上强化 ?",
								string.Empty,
								"强化花费:",
								currencyNames[temp_level] + ":",
								materialNames[temp_level] + ":",
								"所需时间:",
								costs[temp_level],
								"/" + PlayerData.instance.jewel.ToString(),
								materialCounts[temp_level],
								"/" + PlayerData.instance.material_3.ToString(),
								minutes[temp_level] + "分钟"};
		}
		// Activated before the panel is shown so that its click, routed to OnClickUpgradeButton in
		// Start, can confirm this request.
		button_upgrade.SetActive(true);
		WeaponControl.instance.ShowPanel_Makesure(arg);
	}

	public void SpendUpgrade(int index, int weapon_level)
	{
		Debug.Log("SpendUpgrade yes yes yes~");
		btn_str = "SpendUpgrade";
		temp_index = index;
		temp_level = weapon_level;
		// Uses the same 11-slot layout as Upgrade, with the material and time slots left empty.
		// The slash is already inside entry 3, so the jewel balance in entry 7 has no prefix.
		// finishPrices throws for a level outside 0..22 before the panel opens.
		arg = new string[]{	"不再等待马上强化 ?",
							string.Empty,
							"强化花费:",
							"宝石:           /",
							string.Empty,
							string.Empty,
							finishPrices[temp_level],
							PlayerData.instance.jewel.ToString(),
							string.Empty,
							string.Empty,
							string.Empty};
		button_upgrade.SetActive(true);
		WeaponControl.instance.ShowPanel_Makesure(arg);
	}

	public void SwitchTimer(int index)
	{
		Debug.Log("timers.Length is" + timers.Length);
		Debug.Log("weapon index = "+index);
		// Only the timer whose position equals index is changed, and it ends bound to
		// label_time[index]. An index outside the array changes nothing.
		for (int i=0; i<timers.Length; i++) {
			if(i==index) {
				timers[i].label = timeLabel;
				timers[i].label = label_time[i];
				Debug.Log("timers[i] is " + i);
			}
		}
	}

	public void CleanLabel_Time(int time_index)
	{
		// time_index must lie within label_time. Only the text is emptied, and the label object
		// stays in place.
		label_time[time_index].text = string.Empty;
	}

	/// <summary>
	/// Each case checks the PlayerData copy of the balance but subtracts from PlayerPrefs. The two
	/// are expected to agree when the player clicks. Prices and material counts repeat costs and
	/// materialCounts, and the timer strings are minutes converted to seconds. Levels 19-22 all run
	/// for 7200 seconds.
	/// </summary>
	void OnClickUpgradeButton(GameObject go)
	{
		if(btn_str == "Upgrade")
		{
			// Every passing case runs the same steps in order: deduct from PlayerPrefs, mark the
			// weapon as upgrading, start its timer, then report success. A failed check only opens
			// ShowPanel_2 and charges nothing. A level outside 0..22 matches no case and does
			// neither.
			switch (temp_level) {
			case 0:
				// For example, gold 1500 with material_1 at 7 passes. The PlayerPrefs gold then
				// drops by 1000 and material_1 by 5, and the timer runs for 30 seconds.
				if(PlayerData.instance.gold >= 1000 && PlayerData.instance.material_1 >= 5)
				{
					PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) - 1000);
					PlayerPrefs.SetInt("material_1", PlayerPrefs.GetInt("material_1") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "30");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 1:
				if(PlayerData.instance.gold >= 2000 && PlayerData.instance.material_1 >= 5)
				{
					PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) - 2000);
					PlayerPrefs.SetInt("material_1", PlayerPrefs.GetInt("material_1") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "60");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 2:
				if(PlayerData.instance.gold >= 4000 && PlayerData.instance.material_1 >= 5)
				{
					PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) - 4000);
					PlayerPrefs.SetInt("material_1", PlayerPrefs.GetInt("material_1") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "180");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 3:
				if(PlayerData.instance.gold >= 6000 && PlayerData.instance.material_4 >= 5)
				{
					PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) - 6000);
					PlayerPrefs.SetInt("material_4", PlayerPrefs.GetInt("material_4") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "600");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 4:
				if(PlayerData.instance.gold >= 8000 && PlayerData.instance.material_4 >= 5)
				{
					PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) - 8000);
					PlayerPrefs.SetInt("material_4", PlayerPrefs.GetInt("material_4") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "900");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 5:
				if(PlayerData.instance.gold >= 10000 && PlayerData.instance.material_4 >= 5)
				{
					PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) - 10000);
					PlayerPrefs.SetInt("material_4", PlayerPrefs.GetInt("material_4") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "1200");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 6:
				if(PlayerData.instance.gold >= 12000 && PlayerData.instance.material_4 >= 5)
				{
					PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold", 0) - 12000);
					PlayerPrefs.SetInt("material_4", PlayerPrefs.GetInt("material_4") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "1500");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 7:
				// From level 7 the price is paid in jewels and the material switches to
				// material_2, matching the panel that Upgrade builds.
				if(PlayerData.instance.jewel >= 10 && PlayerData.instance.material_2 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 10);
					PlayerPrefs.SetInt("material_2", PlayerPrefs.GetInt("material_2") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "1800");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 8:
				if(PlayerData.instance.jewel >= 10 && PlayerData.instance.material_2 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 10);
					PlayerPrefs.SetInt("material_2", PlayerPrefs.GetInt("material_2") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "2100");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 9:
				if(PlayerData.instance.jewel >= 10 && PlayerData.instance.material_2 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 10);
					PlayerPrefs.SetInt("material_2", PlayerPrefs.GetInt("material_2") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "2400");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 10:
				if(PlayerData.instance.jewel >= 10 && PlayerData.instance.material_2 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 10);
					PlayerPrefs.SetInt("material_2", PlayerPrefs.GetInt("material_2") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "2700");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 11:
				if(PlayerData.instance.jewel >= 10 && PlayerData.instance.material_5 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 10);
					PlayerPrefs.SetInt("material_5", PlayerPrefs.GetInt("material_5") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "3600");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 12:
				if(PlayerData.instance.jewel >= 10 && PlayerData.instance.material_5 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 10);
					PlayerPrefs.SetInt("material_5", PlayerPrefs.GetInt("material_5") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "3900");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 13:
				if(PlayerData.instance.jewel >= 10 && PlayerData.instance.material_5 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 10);
					PlayerPrefs.SetInt("material_5", PlayerPrefs.GetInt("material_5") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "4200");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 14:
				if(PlayerData.instance.jewel >= 10 && PlayerData.instance.material_5 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 10);
					PlayerPrefs.SetInt("material_5", PlayerPrefs.GetInt("material_5") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "4500");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 15:
				// Levels 15 to 18 cost 50 jewels and draw on material_3.
				if(PlayerData.instance.jewel >= 50 && PlayerData.instance.material_3 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 50);
					PlayerPrefs.SetInt("material_3", PlayerPrefs.GetInt("material_3") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "5400");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 16:
				if(PlayerData.instance.jewel >= 50 && PlayerData.instance.material_3 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 50);
					PlayerPrefs.SetInt("material_3", PlayerPrefs.GetInt("material_3") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "5700");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 17:
				if(PlayerData.instance.jewel >= 50 && PlayerData.instance.material_3 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 50);
					PlayerPrefs.SetInt("material_3", PlayerPrefs.GetInt("material_3") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "6000");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 18:
				if(PlayerData.instance.jewel >= 50 && PlayerData.instance.material_3 >= 5)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 50);
					PlayerPrefs.SetInt("material_3", PlayerPrefs.GetInt("material_3") - 5);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "6300");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 19:
				// From level 19 both requirements rise, to 100 jewels and 10 of material_3.
				if(PlayerData.instance.jewel >= 100 && PlayerData.instance.material_3 >= 10)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 100);
					PlayerPrefs.SetInt("material_3", PlayerPrefs.GetInt("material_3") - 10);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "7200");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 20:
				if(PlayerData.instance.jewel >= 100 && PlayerData.instance.material_3 >= 10)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 100);
					PlayerPrefs.SetInt("material_3", PlayerPrefs.GetInt("material_3") - 10);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "7200");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 21:
				if(PlayerData.instance.jewel >= 100 && PlayerData.instance.material_3 >= 10)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 100);
					PlayerPrefs.SetInt("material_3", PlayerPrefs.GetInt("material_3") - 10);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "7200");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			case 22:
				if(PlayerData.instance.jewel >= 100 && PlayerData.instance.material_3 >= 10)
				{
					PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - 100);
					PlayerPrefs.SetInt("material_3", PlayerPrefs.GetInt("material_3") - 10);
					ChangeUpgrading_No(temp_index);
					timers[temp_index].StartTimerFrist(temp_index, "7200");
					WeaponControl.instance.Succeed("Upgrading");
				}
				else
				{
					WeaponControl.instance.ShowPanel_2();
				}
				break;
			}

			// Runs after every click in Upgrade mode, whether the case charged, refused or matched
			// nothing, but only while a NewMaterialControl instance exists.
			if(NewMaterialControl.instance)
			{
				NewMaterialControl.instance.ReadMaterialData();
			}
		}
		else if(btn_str == "SpendUpgrade")
		{
			Debug.Log("~~~~temp_level is " + temp_level);
			// This branch checks the jewel balance in PlayerPrefs itself, not the PlayerData copy.
			// For example, 35 jewels at level 9 pays 30, leaves 5 and stops the timer, while 25
			// jewels shows NoEnough and charges nothing.
			if(PlayerPrefs.GetInt("jewel", 0) >= int.Parse(finishPrices[temp_level]))
			{
				Debug.Log("int.Parse(finishPrices[temp_level])" + int.Parse(finishPrices[temp_level]));
				PlayerPrefs.SetInt("jewel", PlayerPrefs.GetInt("jewel", 0) - int.Parse(finishPrices[temp_level]));
				// Acts on the timer at temp_index, which is the weapon recorded by the latest
				// SpendUpgrade call.
				timers[temp_index].StopTimer();
				WeaponControl.instance.Succeed("Upgrade");
			}
			else
			{
				WeaponControl.instance.NoEnough("Upgrade");
			}
		}
	}

	void ChangeUpgrading_No(int upgrading_No)
	{
		// The key is one-based, so weapon index 0 writes Upgrading_1. This class only ever writes
		// the value 1 to it.
		PlayerPrefs.SetInt("Upgrading_" + (upgrading_No + 1), 1);
	}

	void OnDestroy () {
		// Clears the static reference when the component is destroyed, so instance is null until
		// another WeaponUpgrade runs Awake.
		instance = null;
	}
}
