/*
 * Creates the ResCache object for Game2D loads when none exists yet.
 */
using UnityEngine;

public class ResLoader : MonoBehaviour {

	void Start () {
		if (Constants.targetSence == "Game2D" && ResCache.instance == null) {

			GameObject go = new GameObject ();
			go.AddComponent<ResCache> ();
		}
	}

}
