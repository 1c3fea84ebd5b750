/*
 * Picked up, it shows a tip, plays "shield" and calls PlayerManager.SetInvincible.
 */
using UnityEngine;

public class ItemInvinciable : PickupItem {

	protected override void Use(){
		TipsController.instance.Show("获得：保护罩");
		MediaPlayer.instance.PlaySound("shield");
		PlayerManager.instance.SetInvincible();
	}
}
