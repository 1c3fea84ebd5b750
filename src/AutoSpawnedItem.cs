/*
 * Spawns a random pickup from the "Item" pool at a random spot on a repeating timer, and gives it
 * one of five item behaviours with the matching sprite.
 */
using UnityEngine;
using PathologicalGames;

public class AutoSpawnedItem : MonoBehaviour {
	
	public float interval;
	public float delay;
	public int spawnedWidth;
	public int spawnedHeigh;
	
	void Start(){
		// The first spawn comes after delay seconds, then one every interval seconds.
		InvokeRepeating("SpawnedItem",delay,interval);
	}
	
	void SpawnedItem(){
		// The integer overload returns 0 to 4, one value per case below; x and y also use ints, so
		// positions are whole numbers from -spawnedWidth to spawnedWidth - 1.
		int randomId = Random.Range(0,5);
		float x = Random.Range(-spawnedWidth,spawnedWidth);
		float y = Random.Range(-spawnedHeigh,spawnedHeigh);
		Transform t = PoolManager.Pools["Item"].Spawn(PoolManager.Pools["Item"].prefabs["Item"]);
		// z is y/100, so lower items get a smaller z: y = -5 gives z = -0.05.
		t.position = new Vector3(x,y,y/100);

		switch (randomId) {
		case 0:
			t.gameObject.AddComponent<ItemMedicine>();
			t.GetComponentInChildren<tk2dSprite>().SetSprite("医疗包");
			break;
		case 1:
			t.gameObject.AddComponent<ItemCharger>();
			t.GetComponentInChildren<tk2dSprite>().SetSprite("超级弹夹");
			break;
		case 2:
			t.gameObject.AddComponent<ItemSpeeder>();
			t.GetComponentInChildren<tk2dSprite>().SetSprite("超级速度");
			break;
		case 3:
			t.gameObject.AddComponent<ItemInvinciable>();
			t.GetComponentInChildren<tk2dSprite>().SetSprite("护罩");
			break;
		case 4:
			t.gameObject.AddComponent<ItemLandMine>();
			t.GetComponentInChildren<tk2dSprite>().SetSprite("地雷");
			break;
		}
	}
	
}
