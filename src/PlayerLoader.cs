/*
 * Instantiates the boy or girl player prefab at the origin, chosen by the saved avatar index. It
 * then sets max health from the stored level and a bonus.
 */
using UnityEngine;

public class PlayerLoader : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		int index = PlayerData.instance.avatar;
		GameObject prefab = null;
		GameObject player = null;

		switch (index) {
		case 0:
			prefab = Resources.Load("Prefabs/Players/PlayerBoy") as GameObject;
			player = Instantiate(prefab) as GameObject;
			player.transform.position = Vector3.zero;
			break;
		case 1:
			prefab = Resources.Load("Prefabs/Players/PlayerGirl") as GameObject;
			player = Instantiate(prefab) as GameObject;
			player.transform.position = Vector3.zero;
			break;
		}

		PlayerData.instance.level = PlayerPrefs.GetInt("level", 1);
		// For example, level 3 with addition_1 of 1 gives 90 + 30 + 100 = 220.
		player.GetComponent<Health>().maxHP = 90 + PlayerData.instance.level*10 + PlayerData.instance.addition_1 * 100;

	}
}
