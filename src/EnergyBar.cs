using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Kills fill the bar; tapping it full offers the bomb. The bomb hits every monster and starts the
/// rampage, which drains the bar in GameData.rampageDuration seconds, and kills meanwhile prolong it.
/// </summary>
public class EnergyBar : MonoBehaviour {

	public static EnergyBar instance;

	public UISlider slider;
	public BombControl bombControl;

	private const float maxEnergy = 100;
	private float energy;
	private bool rampage;

	void Awake(){
		instance = this;
	}

	void OnDestroy(){
		instance = null;
	}

	public void Add(int amount){
		energy = Mathf.Min(energy + amount, maxEnergy);
		slider.value = energy / maxEnergy;
	}

	//NGUI的回调
	void OnClick(){
		if(!rampage && energy >= maxEnergy){
			bombControl.Show();
		}
	}

	public void StartRampageBomb(int damage){
		rampage = true;
		MediaPlayer.instance.PlaySound("炮弹爆炸");
		// A copy, as the kills leave the list.
		Monster[] monsters = GameControl.instance.list.ToArray();
		foreach(Monster monster in monsters){
			Transform fx = PoolManager.Pools["FX"].Spawn(PoolManager.Pools["FX"].prefabs["ExplodeBulletFx"]);
			fx.position = monster.body.transform.position;
			monster.health.GetDamage(damage);
		}
		PlayerManager.instance.SetRampage();
		StartCoroutine(RampageTips());
	}

	/// <summary>
	/// The notice pauses the game; it is hidden after a second of real time, and BatchTips
	/// unpauses when it has faded out.
	/// </summary>
	IEnumerator RampageTips(){
		BatchTips.instance.ShowRampage();
		float start = RealTime.time;
		while(RealTime.time - start < 1f){
			yield return null;
		}
		BatchTips.instance.HideRampage();
	}

	void Update(){
		if(!rampage)
			return;
		energy -= maxEnergy / GameData.instance.rampageDuration * Time.deltaTime;
		if(energy <= 0){
			energy = 0;
			rampage = false;
			PlayerManager.instance.SetRampageFalse();
		}
		slider.value = energy / maxEnergy;
	}
}
