using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using PathologicalGames;

/// <summary>
/// Made by ResLoader in the Loading scene before Game2D: loads the chosen stage's data from
/// Resources/Stages, its chapter's map and the stage's monsters into the "Monster" and "Boss" pools,
/// then survives the scene load until StageLoader has copied it out.
/// </summary>
public class ResCache : MonoBehaviour
{
	public static ResCache instance;

	public GameObject map;
	public int mapId;
	public JsonData json;		//lvstage, experience, gold
	public JsonData stageJson;	//批次 [{interval, monsters:[{id, num}]}]
	public bool mapIsDone;
	public bool monsterIsDone;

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
		instance = this;
		DontDestroyOnLoad( gameObject );
	}

	private IEnumerator Start()
	{
		// Every chapter has its own map; the endless mode (chapter 5) too.
		mapId = PlayerData.instance.chapter_index;
		map = Resources.Load( "Prefabs/Map/Map" + mapId ) as GameObject;
		mapIsDone = true;

		TextAsset text = Resources.Load( "Stages" ) as TextAsset;
		JsonData stages = JsonMapper.ToObject( text.text );
		if( PlayerData.instance.chapter_index == (int)PlayerData.eChapter.infinite )
		{
			stageJson = stages["endless"];
		}
		else
		{
			json = stages["stages"][PlayerData.instance.stage_index];
			stageJson = json["batches"];
		}

		for( int i = 0; i < stageJson.Count; i++ )
		{
			JsonData monsters = stageJson[i]["monsters"];
			for( int j = 0; j < monsters.Count; j++ )
			{
				ListAdd( int.Parse( monsters[j]["id"].ToString() ) );
			}
		}
		yield return StartCoroutine( PoolInit( float.Parse( stageJson[0]["interval"].ToString() ) ) );
		monsterIsDone = true;
	}

	/// <summary>
	/// Adds id with the ids it brings along, as StageLoader does: 12 and 17 raise 9 and 8, 10 and
	/// 16 break into 11.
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
	/// Fills the pools the way StageLoader.PoolInitForBatch does; the pools are kept over the load
	/// into Game2D, whose StageLoader destroys them when it ends.
	/// </summary>
	private IEnumerator PoolInit( float interval )
	{
		DontDestroyOnLoad( PoolManager.Pools.Create( "Monster" ).gameObject );
		yield return null;

		for( int i = idList.Count - 1; i >= 0; i-- )
		{
			int id = idList[i];
			WWW bundleMonster = new WWW( PathURL + StageLoader.GetAssetNameById( id ) + ".assetbundle" );
			yield return bundleMonster;
			AssetBundle bundle = bundleMonster.assetBundle;
			GameObject go = bundle.Load( StageLoader.GetNameById( id ) ) as GameObject;
			bundle.Unload( false );

			if( id > 12 )
			{
				if( !PoolManager.Pools.ContainsKey( "Boss" ) )
				{
					DontDestroyOnLoad( PoolManager.Pools.Create( "Boss" ).gameObject );
					yield return null;
				}
				AddPrefabPool( "Boss", go, 0, 0 );
			}
			else
			{
				AddPrefabPool( "Monster", go, 5, (int)(interval * 2) );
			}
			yield return null;
		}
	}

	private void AddPrefabPool( string pool, GameObject go, int cullAbove, int cullDelay )
	{
		PrefabPool pp = new PrefabPool( go.transform );
		pp.preloadAmount = 0;
		pp.limitInstances = false;
		pp.cullDespawned = true;
		pp.cullAbove = cullAbove;
		pp.cullDelay = cullDelay;
		pp.cullMaxPerPass = 5;
		PoolManager.Pools[pool].CreatePrefabPool( pp );
	}
}
