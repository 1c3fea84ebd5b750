/*
 * Picked up, it shows a tip, plays "health" and calls Health.GetMedicine.
 */
using UnityEngine;

public class ItemMedicine : PickupItem {

	protected override void Use(){
		TipsController.instance.Show("获得：医疗包");
		MediaPlayer.instance.PlaySound("health");
		PlayerManager.instance.health.GetMedicine();
	}
}
