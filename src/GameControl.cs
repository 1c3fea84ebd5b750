/*
 * Keeps scene-wide game state behind a static instance that is set in Awake and cleared in
 * OnDestroy: the list of live monsters, UI references, and controls for pausing and ending the
 * game. RemoveMonster removes a monster from the list and adds to ResultControl's kill count. When
 * the list empties it raises OnMonsterClear, and when nothing or only a boss remains it raises
 * OnClearButBoss. GetNearest and HasNeighbour both scan that same list linearly.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏单例
/// 各方法为全局控制接口
/// </summary>
public class GameControl : MonoBehaviour {
	public static GameControl instance;
	
	public GameObject eButton;
	public EasyJoystick eJoystick;
	public GameObject nguiJoystick;
	public ResultControl rControl;
	public ReviveControl reviveControl;
	public HealthBar selfHP;
	public HealthBar bossHP;
	public WarningControl warning;

	private GameObject _player;
	public List<Monster> list = new List<Monster>();
	public Transform[] spawnPoints = new Transform[8];
	StageLoader sl;

	public delegate void GameEvent(); 
	public event GameEvent OnMonsterClear;
	public event GameEvent OnClearButBoss;
	/// <summary>
	/// 获取玩家对象，单例
	/// </summary>
	public GameObject player{
		get{
			if(_player == null){
				// The player is found by tag and cached. The search repeats on each access while
				// the result is still null.
				_player = GameObject.FindGameObjectWithTag("Player");
			}
			return _player;
		}
	}

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		eJoystick.enable = true;
		sl = GetComponent<StageLoader>();
	}

	/// <summary>
	/// 暂停开始游戏
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	public void PauseGame(bool pause){
		eJoystick.enable = !pause;
		MediaPlayer.instance.StopWeapon();
		// A timeScale of 0 freezes scaled time, so Invoke and WaitForSeconds timers also stop
		// while paused.
		Time.timeScale = pause ? 0 : 1;
	}

	void OnDestroy () {
		instance = null;
	}

	/// <summary>
	/// 立即停止怪物生成
	/// </summary>
	public void StopGame(){
		if(sl){
			sl.Stop();
		}
	}
	
	public void GameEnd(){
		eButton.SetActive(false);
		eJoystick.enable = false;
		nguiJoystick.SetActive(false);
		rControl.pauseButton.SetActive(false);
		PauseGame(true);
		reviveControl.Show();
	}
	/// <summary>
	/// 杀死怪物，更新记录
	/// </summary>
	/// <param name="o">要移除的怪物</param>
	public void RemoveMonster(Monster o){
		list.Remove(o);
		rControl.killCount ++;
		// With no monsters left both events fire, the clear event first. With a lone boss left
		// only OnClearButBoss fires.
		if (list.Count <= 0){//清空
			OnClearEvent();
			OnClearButBossEvent();
		}else if(list.Count ==1 && list[0].isBoss){
			OnClearButBossEvent();
		}
	}
	void OnClearEvent(){
		if(OnMonsterClear != null){
			OnMonsterClear();
		}
	}
	void OnClearButBossEvent(){
		if(OnClearButBoss != null){
			OnClearButBoss();
		}
	}
	/// <summary>
	/// 获得距离最近的怪物
	/// </summary>
	/// <returns>怪物对象</returns>
	public GameObject GetNearest(Vector3 to){
		return GetNearest(to, 30, 3);
	}
	/// <summary>
	/// 获得距离最近的怪物
	/// </summary>
	/// <param name="to">坐标点</param>
	/// <param name="max">最大距离</param>
	/// <param name="min">最小距离</param>
	public GameObject GetNearest(Vector3 to, float max, float min){
		Monster nearest = null;
		//寻找最近的
		float d;
		for(int i=0; i<list.Count; i++){
			Monster m = list[i];
			d = Vector3.Distance(m.transform.position, to);
			// Monsters closer than min are ignored. Each hit lowers max, so a later monster must
			// be strictly nearer. For example, distances 2, 10 and 5 with limits 30 and 3 return
			// the monster at 5.
			if (d < min){
				continue;
			}
			if (d < max){
				nearest = m;
				max = d;
			}
		}
		// The monster's body object is returned, not the Monster component's own object.
		return  nearest == null? null: nearest.body.gameObject;
	}
	/// <summary>
	/// 查找是否含有怪物
	/// </summary>
	/// <returns><c>true</c>, if a neighbour was found, <c>false</c> otherwise.</returns>
	/// <param name="to">searcher.</param>
	public bool HasNeighbour(Monster to, float max){
		float d;
		for(int i=0; i<list.Count; i++){
			Monster m = list[i];
			// The searcher is skipped by reference, and the first other monster strictly within
			// max ends the scan.
			if (m == to){
				continue;
			}
			d = Vector3.Distance(m.transform.position, to.transform.position);
			if (d < max){
				return true;
			}
		}
		return false;
	}

}
