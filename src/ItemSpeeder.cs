/*
 * Picked up, it shows a tip, plays "speed" and calls ItemSpeedUp(0.2f).
 */
using UnityEngine;

public class ItemSpeeder : PickupItem {

	protected override void Use(){
		TipsController.instance.Show("获得：超级速度");
		MediaPlayer.instance.PlaySound("speed");
		PlayerManager.instance.ItemSpeedUp(0.2f);
	}
}
