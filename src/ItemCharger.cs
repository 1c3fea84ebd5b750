/*
 * Picked up, it shows a tip, plays "bullet" and calls GunSelector.SetInfinite.
 */
using UnityEngine;

public class ItemCharger : PickupItem {

	protected override void Use(){
		TipsController.instance.Show("获得：超级弹夹");
		MediaPlayer.instance.PlaySound("bullet");
		GunSelector.instance.SetInfinite();
	}
}
