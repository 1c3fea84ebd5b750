/*
 * Runs a stage as a series of monster batches read from JSON. Awake prepares GameData and the map
 * from ResCache. Start plays the map's music and begins batch 1. BuildingStage then repeats every
 * interval seconds: it spawns the batch boss once, then one to five regular monsters per tick
 * until their counts run out. A finished batch waits for a GameControl clear event before
 * NextBatch reads the next one. After the last batch, clearing all monsters wins the stage, or in
 * endless mode restarts from batch 1 with difficulty recalculated from elapsed time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using PathologicalGames;

public class StageLoader : MonoBehaviour
{
	/// <summary>
	/// One JSON entry of a batch: a monster id and how many are still to spawn, which BuildingStage
	/// decrements.
	/// </summary>
	public class MonsterBatch
	{
		public int id;
		public int num;

		public MonsterBatch( int id, int num )
		{
			this.id = id;
			this.num = num;
		}
	}

	public bool endless; //选关界面 无尽模式按钮 true;

	public int mapid;
	/// <summary>
	/// This index is 1-based, and ReadBatch reads stageJson[batchIndex - 1].
	/// </summary>
	private int batchIndex = 1;
	/// <summary>
	/// Seconds between BuildingStage calls, replaced by each batch's own interval.
	/// </summary>
	private float interval = 1;
	private bool lastBatch;
	private TextAsset stageInfo; //stageJson

	private List<MonsterBatch> mList = new List<MonsterBatch>();    //非boss怪物列表
	private MonsterBatch boss = null;                                      //boss怪物列表
	private float[] probabilitys = { 0.05f, 0.01f, 0.01f, 0.01f, 0.01f };   //碎片掉落概率
	private JsonData stageJson;
	/// <summary>
	/// Ids waiting for PoolInitForBatch to load, filled by ListAdd and cleared after loading.
	/// </summary>
	private List<int> idList = new List<int>();
	
	private string PathURL
	{
		get
		{
			return "jar:file://"+Application.dataPath+"!/assets/";
		}
	}

	private void Awake()
	{
		// Without ResCache there is no stage data. This branch sends the player to the Loading
		// scene with Game2D as the target, then disables this component so Start and the spawning
		// never run.
		if( ResCache.instance == null )
		{
			Constants.targetSence = "Game2D";
			Application.LoadLevel( "Loading" );
			PlayerPrefs.SetInt( "physical", 20 );
			enabled = false;
		}
		else
		{
			// Nulling the singleton makes the next access rebuild GameData from the current
			// intensify levels.
			GameData.instance = null;
			endless = PlayerData.instance.chapter_index == (int)PlayerData.eChapter.infinite;

			GameObject map = Instantiate( ResCache.instance.map ) as GameObject;
			map.transform.position = Vector3.zero;
			mapid = ResCache.instance.mapId;

			// This local variable shadows the stageInfo field.
			JsonData stageInfo = ResCache.instance.json;
			stageJson = ResCache.instance.stageJson;

			if( endless )
			{
				GameData.instance.InitEndlessGameData( (int)Time.timeSinceLevelLoad );
				GameData.instance.pStuff = 0f;
			}
			else
			{
				int lvstage = int.Parse( stageInfo["lvstage"].ToString() );
				// chapter_index must be 0 to 4 here to index probabilitys.
				GameData.instance.pStuff = probabilitys[PlayerData.instance.chapter_index];
				GameData.instance.stuffId = PlayerData.instance.chapter_index;
				GameData.instance.levelExp = int.Parse( stageInfo["experience"].ToString() );
				GameData.instance.levelGold = int.Parse( stageInfo["gold"].ToString() );
				GameData.instance.InitGameData( lvstage );
			}

			Destroy( ResCache.instance.gameObject );
		}
	}

	/// <summary>
	/// Adds id and, recursively, the ids it depends on: 12 and 17 need 9 and 8, and 10 and 16 need
	/// 11. The Contains check skips duplicates and ends the recursion. Example: monsters 12 then 5
	/// give idList 12, 9, 8, 5.
	/// </summary>
	private void ListAdd( int id )
	{
		if( !idList.Contains( id ) )
		{
			idList.Add( id );
			if( id == 12 || id == 17 )
			{
				ListAdd( 9 );
				ListAdd( 8 );
			}
			if( id == 10 || id == 16 )
			{
				ListAdd( 11 );
			}
		}
	}

	/// <summary>
	/// Loader for one batch in endless mode. After a one-second wait it shows the batch tip for one
	/// second of real time and rebuilds the Monster pool. It then downloads each needed id's asset
	/// bundle and registers the prefab in the Monster or Boss pool.
	/// </summary>
	private IEnumerator PoolInitForBatch( int batchIndex )
	{
		yield return new WaitForSeconds( 1f );

		//显示新的批次
		float start = RealTime.time;
		BatchTips.instance.Show();
		// RealTime keeps this wait running even while timeScale is 0.
		while( RealTime.time - start < 1f )
		{
			yield return null;
		}

		if( PoolManager.Pools.ContainsKey( "Monster" ) )
		{
			// The old Monster pool is destroyed so the pool holds only this batch's prefabs, and a
			// frame passes before the new pool is created.
			PoolManager.Pools.Destroy( "Monster" );
			yield return null;
		}
		PoolManager.Pools.Create( "Monster" );
		yield return null;

		JsonData monsters = stageJson[batchIndex - 1]["monsters"];
		for( int j = 0; j < monsters.Count; j++ )
		{
			JsonData m = monsters[j];
			int id = int.Parse( m["id"].ToString() );
			ListAdd( id );
		}
		yield return null;
		// Walks the list backwards, so the dependencies that ListAdd appended load before the id
		// that pulled them in: the list 12, 9, 8, 5 loads as 5, 8, 9, 12.
		for( int i = idList.Count - 1; i >= 0; i-- )
		{
			int id = idList[i];
			Debug.Log( "first load id " + id );

			// Bundle and prefab names differ for shared bundles: id 14 loads Wolfs.assetbundle and
			// takes Wolf_Boss from it.
			WWW bundleMonster = new WWW( PathURL + GetAssetNameById( id ) + ".assetbundle" );
			yield return bundleMonster;
			AssetBundle bundle = bundleMonster.assetBundle;
			Debug.Log( "id " + id + " downloaded" );
			GameObject go = bundle.Load( GetNameById( id ) ) as GameObject;
			// Unload(false) frees the bundle but keeps the prefab already loaded from it.
			bundle.Unload( false );

			// Ids above 12 are bosses. The Boss pool is created only once and kept between batches,
			// so each boss prefab is added to it only once.
			if( id > 12 )
			{
				//如果pool不存在
				if( !PoolManager.Pools.ContainsKey( "Boss" ) )
				{
					PoolManager.Pools.Create( "Boss" );
					yield return null;
				}
				if( !PoolManager.Pools["Boss"].prefabs.ContainsKey( go.name ) )
				{
					PrefabPool pp = new PrefabPool( go.transform );
					pp.preloadAmount = 0;
					pp.limitInstances = false;
					pp.cullDespawned = true;
					// The Boss pool keeps no despawned instances, because cullAbove and cullDelay
					// are both 0.
					pp.cullAbove = 0;
					pp.cullDelay = 0;
					pp.cullMaxPerPass = 5;
					PoolManager.Pools["Boss"].CreatePrefabPool( pp );
				}
			}
			else
			{
				PrefabPool pp = new PrefabPool( go.transform );
				pp.preloadAmount = 0;
				pp.limitInstances = false;
				pp.cullDespawned = true;
				pp.cullAbove = 5;
				// Despawned regular monsters beyond five are culled after twice the interval,
				// truncated: an interval of 1.5 gives 3 seconds.
				pp.cullDelay = (int)(interval * 2);
				pp.cullMaxPerPass = 5;
				PoolManager.Pools["Monster"].CreatePrefabPool( pp );
			}
			yield return null;
		}
		idList.Clear();
		yield return null;

		// Frees assets left over from the old pool and the bundles once every prefab is
		// registered.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		BatchTips.instance.Hide();
	}

	private void Start()
	{
		// mapid is 0-based, so map 0 plays Music/bg1.
		AudioClip bgMusic = Resources.Load( "Music/bg" + ( mapid + 1 ), typeof( AudioClip ) ) as AudioClip;
		MediaPlayer.instance.musicPlayer.clip = bgMusic;
		MediaPlayer.instance.musicPlayer.loop = true;
		MediaPlayer.instance.musicPlayer.Play();

		// ReadBatch must come first, because it sets the interval that InvokeRepeating uses.
		ReadBatch( batchIndex );

		InvokeRepeating( "BuildingStage", interval, interval );
	}

	private void OnDestroy()
	{
		// Pools outlive this object, so both are destroyed here; without this the Boss pool would
		// carry over into the next load.
		if( PoolManager.Pools.ContainsKey( "Monster" ) )
		{
			PoolManager.Pools.Destroy( "Monster" );
		}
		if( PoolManager.Pools.ContainsKey( "Boss" ) )
		{
			PoolManager.Pools.Destroy( "Boss" );
		}
	}

	//读取每个批次的怪物信息
	private void ReadBatch( int index )
	{
		JsonData batch = stageJson[index - 1];
		interval = float.Parse( batch["interval"].ToString() );
		JsonData monsters = batch["monsters"];

		// Batch indices are 1-based, so the batch equal to the JSON count is the last one.
		lastBatch = ( index == stageJson.Count );

		for( int j = 0; j < monsters.Count; j++ )
		{
			JsonData m = monsters[j];
			int id = int.Parse( m["id"].ToString() );
			int num = int.Parse( m["num"].ToString() );
			// Ids 13 and up are bosses. Each boss entry replaces boss, so only the last one spawns
			// and its num is not used.
			if( id < 13 )
			{
				//是普通怪物
				mList.Add( new MonsterBatch( id, num ) );
			}
			else
			{
				boss = new MonsterBatch( id, num );
			}
		}

		// Only endless mode reloads the pools for each batch.
		if( endless )
		{
			StartCoroutine( PoolInitForBatch( index ) );
		}
	}

	public void Stop()
	{
		CancelInvoke( "BuildingStage" );
	}

	private void BuildingStage()
	{
		// The boss spawns at most once per batch, on the first tick, always at spawn point 7.
		if( boss != null )
		{
			//如果本批次有boss，优先刷出boss
			Transform monster = SpawnBoss( boss.id );
			monster.position = GameControl.instance.spawnPoints[7].position;
			Transform appearFx = PoolManager.Pools["FX"].Spawn( PoolManager.Pools["FX"].prefabs["AppearFx"] );
			appearFx.position = monster.position;
			boss = null;
			Debug.Log( "BuildBoss" );
		}

		// The int overload of Range excludes the maximum, so each tick spawns 1 to 5 monsters.
		int monsterNum = Random.Range( 1, 6 );
		int[] freePoints = { 0, 1, 2, 3, 4, 5, 6, 7 };
		int end = 8;
		for( int i = 0; i < monsterNum; i++ )
		{
			if( mList.Count > 0 )
			{
				int randMons = Random.Range( 0, mList.Count );

				//generate monster i
				Transform monster = SpawnMonster( mList[randMons].id );

				// Swap-remove among the first end entries keeps spawn points distinct within one
				// tick. With end 8, picking index 2 uses point 2, moves point 7 into slot 2 and
				// shrinks end to 7.
				int randPoint = Random.Range( 0, end );
				monster.position = GameControl.instance.spawnPoints[freePoints[randPoint]].position;
				freePoints[randPoint] = freePoints[--end];

				Transform appearFx = PoolManager.Pools["FX"].Spawn( PoolManager.Pools["FX"].prefabs["AppearFx"] );
				appearFx.position = monster.position;

				mList[randMons].num--;
				if( mList[randMons].num <= 0 )
				{
					//batch i is ended, set next batch or win
					mList.RemoveAt( randMons );
					// Every regular monster of the batch has now spawned, so ticking stops until
					// the field clears. The last batch waits for every monster; the other batches
					// wait only for the non-boss ones.
					if( mList.Count == 0 )
					{
						Debug.Log( "Batch " + batchIndex + " is finished!" );
						Stop();
						if( lastBatch )
						{
							Debug.Log( "lastBatch" );
							GameControl.instance.OnMonsterClear += HandleOnMonsterClear;
						}
						else
						{
							Debug.Log( "addEvent" );
							GameControl.instance.OnClearButBoss += HandleOnClearButBoss;
						}
						return;
					}
				}
			}
		}
	}

	//普通怪清完用掉的事件
	private void HandleOnClearButBoss()
	{
		// Unsubscribing on the first call makes each finished batch advance exactly once.
		GameControl.instance.OnClearButBoss -= HandleOnClearButBoss;
		NextBatch();
	}

	//全怪物清完用掉的事件
	private void HandleOnMonsterClear()
	{
		GameControl.instance.OnMonsterClear -= HandleOnMonsterClear;
		if( endless )
		{
			Debug.Log( "End" );
			// Difficulty rises with elapsed time: 400 seconds in gives k1 = 17 and k2 = 4.
			GameData.instance.InitEndlessGameData( (int)Time.timeSinceLevelLoad );
			Stop();
			// NextBatch increments first, so 0 restarts at batch 1.
			batchIndex = 0;
			NextBatch();
		}
		else
		{
			Invoke( "Win", 3f );
		}
	}

	private void Win()
	{
		// Shows the result screen, turns off the joystick and button input, and stops the player's
		// motion.
		GameControl.instance.rControl.Show( true );
		GameControl.instance.eButton.SetActive( false );
		GameControl.instance.eJoystick.enable = false;
		GameControl.instance.nguiJoystick.SetActive( false );
		GameControl.instance.player.rigidbody2D.velocity = Vector2.zero;
		Debug.Log( "You Win!" );
	}

	private void NextBatch()
	{
		batchIndex++;
		ReadBatch( batchIndex );
		InvokeRepeating( "BuildingStage", interval, interval );
	}

	private Transform SpawnMonster( int id )
	{
		// The prefab must already be in the pool under its GetNameById name.
		Transform monster = PoolManager.Pools["Monster"].Spawn( PoolManager.Pools["Monster"].prefabs[GetNameById( id )] );
		return monster;
	}

	private Transform SpawnBoss( int id )
	{
		Transform monster = PoolManager.Pools["Boss"].Spawn( PoolManager.Pools["Boss"].prefabs[GetNameById( id )] );
		return monster;
	}

	/// <summary>
	/// Some ids share a bundle with their boss or minion: 5 and 14 both load Wolfs. Other ids use
	/// their prefab name as the bundle name.
	/// </summary>
	public static string GetAssetNameById( int id )
	{
		string name;
		switch( id )
		{
		case 5:
		case 14:
			name = "Wolfs";
			break;
		case 7:
		case 15:
			name = "Spiders";
			break;
		case 10:
		case 16:
			name = "Rocks";
			break;
		case 12:
		case 17:
			name = "Necromancers";
			break;
		default:
			name = GetNameById( id );
			break;
		}
		return name;
	}

	/// <summary>
	/// Unknown ids return null.
	/// </summary>
	public static string GetNameById( int id )
	{
		string name = null;
		switch( id )
		{
		case 1:
			name = "Goblin_Purple";
			break;
		case 2:
			name = "Goblin_Blue";
			break;
		case 3:
			name = "Goblin_Red";
			break;
		case 4:
			name = "Goblin_Gray";
			break;
		case 5:
			name = "Wolf";
			break;
		case 6:
			name = "Crow";
			break;
		case 7:
			name = "Spider";
			break;
		case 8:
			name = "Skeleton";
			break;
		case 9:
			name = "Skeleton_Bomb";
			break;
		case 10:
			name = "Rock";
			break;
		case 11:
			name = "Rock_Small";
			break;
		case 12:
			name = "Necromancer";
			break;
		case 13:
			name = "Goblin_Boss";
			break;
		case 14:
			name = "Wolf_Boss";
			break;
		case 15:
			name = "Spider_Boss";
			break;
		case 16:
			name = "Rock_Boss";
			break;
		case 17:
			name = "Necromancer_Boss";
			break;
		}
		return name;
	}
}
