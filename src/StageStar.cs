/*
 * Lights one stage marker's saved stars: stage_number is 1-based, so with "320" stage 2 shows two
 * stars and stage 4, past the string's end, shows none.
 */
using UnityEngine;

public class StageStar : MonoBehaviour {

	public int stage_number;
	public UISprite[] sprite_star;

	// Use this for initialization
	void Start () {

		PlayerData.instance.chapterData = PlayerPrefs.GetString("chapterData","0");

		ReadStageStar();
	}
	
	void ReadStageStar () {
		int length = PlayerData.instance.chapterData.Length;
		if(stage_number <= length){
			int stars = int.Parse(PlayerData.instance.chapterData.Substring(stage_number-1,1));
			for (int i = 0; i < stars; i++) {
				sprite_star[i].spriteName = "星星";
			}
		}

	}
}
