/*
 * Shows a loading screen with a random monster, player and tip, then loads Constants.targetSence
 * asynchronously. On first run it redirects to the Register scene and seeds starting values in
 * PlayerPrefs. For Game2D it first waits for ResCache to report map and monsters done.
 */
using UnityEngine;
using System.Collections;
using System;

public class Loading : MonoBehaviour {

	public UISprite sprite;

	public bool loadMap;
	public UILabel label_tips;
	string[] tips = new string[] { "低于关卡推荐等级的时候，怪物会获得伤害减免的哦~", "感觉怪物太难打~？尝试购买&升级更强力的武器吧", "使用宝石可以加速武器升级过程~！", 
		"怪物太多~？赶紧使用超级炸弹吧~！", "通关失败，虽然不扣除体力，但也不能获得经验和金币奖励~", "玩命加载中，加载过程不会耗费任何流量哦~", "使用加成类道具，战斗结束后可得到更丰富的奖励哦~",
	"选择一把好的武器，会让胜利变得如此简单~"};

	IEnumerator Start () {

		int firstrun = PlayerPrefs.GetInt("firstrun",0);
		if (firstrun == 0) {
			Constants.targetSence = "Register";
			PlayerPrefs.SetInt("jewel", 50);
			PlayerPrefs.SetInt("gold", 5000);
			PlayerPrefs.SetInt("material_1", 5);
			PlayerPrefs.SetInt("physical", 50);
		}

		// Integer Range excludes the upper bound: monsters 0 to 13, players 0 to 1, tips 0 to 7,
		// covering all eight tips.
		int id = UnityEngine.Random.Range(0,14);
		GameObject prefab = Resources.Load ("Prefabs/LoadingAnim/Monster"+ id) as GameObject;
		GameObject monster = NGUITools.AddChild (this.gameObject, prefab);
		monster.transform.localPosition = new Vector3 (-350, 0, 0);
		
		// Each yield spreads the setup over separate frames.
		yield return null;
		id = UnityEngine.Random.Range(0,2);
		prefab = Resources.Load ("Prefabs/LoadingAnim/Player"+ id) as GameObject;
		GameObject player = NGUITools.AddChild (this.gameObject, prefab);
		player.transform.localPosition = new Vector3 (350, 0, 0);
		
		yield return null;
		id = UnityEngine.Random.Range(0,8);
		label_tips.text = "Tips:" + tips[id];
	
		yield return null;

		if (Constants.targetSence == "Game2D") { 

			Debug.Log("Loading map... ");
			while (!ResCache.instance.mapIsDone) {
				yield return null;
			}
			
			Debug.Log("Loading monster... ");
			while (!ResCache.instance.monsterIsDone) {
				yield return null;
			}
		}

		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		Debug.Log ("Loading Sence " + Constants.targetSence);
		AsyncOperation async = Application.LoadLevelAsync (Constants.targetSence);
		async.allowSceneActivation = false; 


		// With activation held back Unity stops progress at 0.9, so the loop ends there rather
		// than on isDone.
		while (!async.isDone && async.progress < 0.9f) {
			yield return null;
		}
		// The scene switches only after the animated sprite shows this final sprite name.
		while (sprite.spriteName != "load最后") {
			yield return null;
		}

		async.allowSceneActivation = true;
		
		yield return async;
	}
}
