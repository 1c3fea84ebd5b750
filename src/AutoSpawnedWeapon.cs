/*
 * Drops pickups made from the "Weapon" prefab of the "Item" pool at random points, and gives each
 * one an id picked at random from indexs.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class AutoSpawnedWeapon : MonoBehaviour {

	public float interval;
	public float delay;
	public int spawnedWidth;
	public int spawnedHeigh;


	int[] indexs = {5,6,7,8,9};

	void Start(){
		// In chapter 0 at stage indices below 11, drops repeat every 10 seconds and five extra
		// drops are made at start.
		if(PlayerData.instance.stage_index < 11 && PlayerData.instance.chapter_index == 0){
			interval = 10;
			StartCoroutine(DropWeapon(5));
		}
		InvokeRepeating("SpawnedItem",delay,interval);
	}

	IEnumerator DropWeapon(int amount){

		// The loop yields after each spawn, so the five initial drops land over five consecutive
		// frames.
		for (int i = 0; i < amount; i++) {
			SpawnedItem();
			yield return null;
		}

	}

	void SpawnedItem(){
		Debug.Log("Spwaned");
		int randomId = indexs[Random.Range(0,indexs.Length)];
		float x = Random.Range(-spawnedWidth,spawnedWidth);
		float y = Random.Range(-spawnedHeigh,spawnedHeigh);
		Transform t = PoolManager.Pools["Item"].Spawn(PoolManager.Pools["Item"].prefabs["Weapon"]);
		t.GetComponent<ItemWeapon>().id = randomId;
		t.position = new Vector3(x,y,y/100);


	}
	
}
