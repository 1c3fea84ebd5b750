/*
 * Counts down a weapon upgrade and shows the time left as HH:MM:SS. StartTimerFrist stores the
 * start moment and duration in PlayerPrefs under keys built from index+1, and StartTimer later
 * rebuilds the countdown from those keys. Both schedule UpdateTime every half second; it subtracts
 * the time elapsed since start from the duration. When the time reaches zero, StopTimer clears the
 * keys, raises the weapon's level and refreshes the weapon UI.
 */
using UnityEngine;

public class Timepiece : MonoBehaviour {
	public UILabel label;
	/// <summary>
	/// The upgrade slot this timer serves; every PlayerPrefs key uses temp_index+1.
	/// </summary>
	private int temp_index;
	
	private string saved_time;
	private string saved_need_time;
	
	private System.DateTime start;
	private int needTime;

	private int _seconds;
	
	/// <summary>
	/// Polling interval in seconds for UpdateTime; the display itself changes in whole seconds.
	/// </summary>
	private float rate=0.5f;
	
	/// <summary>
	/// Assigning seconds is what updates the label, since the setter reformats it each time.
	/// </summary>
	private int seconds
	{
		get{
			return _seconds;
		}
		set{
			_seconds=value;
			if(label)
			{
				// Example: 3725 gives 3725/3600=1, (3725/60)%60=2 and 3725%60=5, so "01:02:05";
				// hours are not wrapped, so 100 hours shows "100".
				label.text=GetHours(value)+":"+GetMin(value)+":"+GetSec(value);
			}
		}
	}
	
	string GetHours(int seconds)
	{
		string str=null;
		int hours=seconds/3600;
		if(hours<10)
		{
			str="0"+hours;
		}else{
			str=""+hours;
		}
		return str;
	}
	string GetMin(int seconds)
	{
		string str=null;
		int min=(seconds/60)%60;
		if(min<10)
		{
			str="0"+min;
		}else{
			str=""+min;
		}
		return str;
	}
	string GetSec(int seconds)
	{
		string str=null;
		int sec=seconds%60;
		if(sec<10)
		{
			str="0"+sec;
		}
		else{
			str=""+sec;
		}
		return str;
	}
	
	/// <summary>
	/// This starts a new upgrade. duration is in seconds, as a numeric string, and
	/// int.Parse throws on anything else.
	/// </summary>
	public void StartTimerFrist(int index,string duration)
	{
		temp_index=index;
		// seconds shows the full duration at once, while needTime keeps the total that UpdateTime
		// subtracts from.
		seconds=int.Parse(duration);
		needTime=int.Parse(duration);
		
		//记录下来的时间
		start=System.DateTime.Now;
		
		// The start moment is saved as text so that StartTimer can rebuild it with
		// Convert.ToDateTime; both conversions use the current culture.
		string nowString=start.ToString();
		SaveTime(temp_index,nowString,duration);
		// Cancelling first keeps a restart from stacking a second repeating call; a zero delay
		// runs the first update immediately.
		CancelInvoke("UpdateTime");
		InvokeRepeating("UpdateTime",0,rate);
	}
	
	public void StartTimer(int index){
		temp_index=index;
		
		// Resumes only when the Actived flag is 1. Because start is the saved moment, time that
		// passed while the game was closed still counts.
		bool actived=PlayerPrefs.GetInt("Upgrading_"+(temp_index+1)+"_Actived",0)==1;
		if(!actived)
			return;
		
		GetTime(temp_index);
		needTime=int.Parse(saved_need_time);
		seconds=int.Parse(saved_need_time);
		start=System.Convert.ToDateTime(saved_time);
		
		CancelInvoke("UpdateTime");
		InvokeRepeating("UpdateTime",0,rate);
	}
	
	void UpdateTime()
	{
		
		System.DateTime now=System.DateTime.Now;
		
		System.TimeSpan timeSpan=now.Subtract(start);
		// TimeSpan.Hours, Minutes and Seconds leave out whole days, so any span of a day or more
		// is treated as finished. Example: needTime 600 with 2 min 30 s elapsed gives 600-150=450.
		if(timeSpan.Days>0)
		{
			seconds=0;
		}else{
			seconds=needTime-(timeSpan.Hours*3600+timeSpan.Minutes*60+timeSpan.Seconds);	
		}
		
		if(seconds<=0)
		{
			StopTimer();
		}
	}
	
	public void StopTimer()
	{
		// Zeroing seconds shows 00:00:00, and clearing Actived keeps StartTimer from resuming this
		// slot.
		seconds=0;
		PlayerPrefs.SetInt("Upgrading_"+(temp_index+1)+"_Actived",0);
		CancelInvoke("UpdateTime");

		//清空数据，保存武器数据
		PlayerPrefs.SetInt("Upgrading_"+(temp_index+1),0);
		PlayerPrefs.SetInt("Upgrading_"+(temp_index+1)+"_time",0);
		PlayerPrefs.SetInt("Upgrading_"+(temp_index+1)+"_NeedTime",0);

		// Index n raises weapon_(n+1) by one; index 0 shows the success message only when guide is
		// 1. Other indices skip the raise but still clear keys and refresh.
		switch(temp_index){
		case 0:
			PlayerPrefs.SetInt("weapon_1",PlayerPrefs.GetInt("weapon_1",0)+1);
			if(PlayerPrefs.GetInt("guide",0)==1)
			{
				WeaponControl.instance.Succeed("Upgrade");
			}
			break;
		case 1:
			PlayerPrefs.SetInt("weapon_2",PlayerPrefs.GetInt("weapon_2",0)+1);
			WeaponControl.instance.Succeed("Upgrade");
			break;
		case 2:
			PlayerPrefs.SetInt("weapon_3",PlayerPrefs.GetInt("weapon_3",0)+1);
			WeaponControl.instance.Succeed("Upgrade");
			break;
		case 3:
			PlayerPrefs.SetInt("weapon_4",PlayerPrefs.GetInt("weapon_4",0)+1);
			WeaponControl.instance.Succeed("Upgrade");
			break;
		case 4:
			PlayerPrefs.SetInt("weapon_5",PlayerPrefs.GetInt("weapon_5",0)+1);
			WeaponControl.instance.Succeed("Upgrade");
			break;
		case 5:
			PlayerPrefs.SetInt("weapon_6",PlayerPrefs.GetInt("weapon_6",0)+1);
			WeaponControl.instance.Succeed("Upgrade");
			break;
		case 6:
			PlayerPrefs.SetInt("weapon_7",PlayerPrefs.GetInt("weapon_7",0)+1);
			WeaponControl.instance.Succeed("Upgrade");
			break;
		case 7:
			PlayerPrefs.SetInt("weapon_8",PlayerPrefs.GetInt("weapon_8",0)+1);
			WeaponControl.instance.Succeed("Upgrade");
			break;
		case 8:
			PlayerPrefs.SetInt("weapon_9",PlayerPrefs.GetInt("weapon_9",0)+1);
			WeaponControl.instance.Succeed("Upgrade");
			break;
		}
		// The refresh runs after the level raise, so the labels read the new value.
		WeaponUpgrade.instance.CleanLabel_Time(temp_index);
		WeaponDataControl.instance.GetWeaponData();
		WeaponDataControl.instance.UpdataLabel(temp_index);
		Debug.Log("计时index is "+temp_index);
	}

	void SaveTime(int index,string nowString,string duration){
		
		// Actived=1 is the flag StartTimer checks before resuming.
		PlayerPrefs.SetInt("Upgrading_"+(index+1),1);
		PlayerPrefs.SetString("Upgrading_"+(index+1)+"_time",nowString);
		PlayerPrefs.SetString("Upgrading_"+(index+1)+"_NeedTime",duration);
		PlayerPrefs.SetInt("Upgrading_"+(index+1)+"_Actived",1);
	}
	
	void GetTime(int index){
		saved_time=PlayerPrefs.GetString("Upgrading_"+(index+1)+"_time",null);
		saved_need_time=PlayerPrefs.GetString("Upgrading_"+(index+1)+"_NeedTime",null);
	}
}
