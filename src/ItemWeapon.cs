using UnityEngine;
using PathologicalGames;

/// <summary>
/// On the pooled "Weapon" item: the player who touches it carries gun id until its magazine is
/// empty, then gets the equipped gun back.
/// </summary>
public class ItemWeapon : MonoBehaviour {

	public int id;

	void OnTriggerEnter2D(Collider2D co){
		if(PlayerManager.instance == null || co != PlayerManager.instance.body || !PoolManager.Pools["Item"].IsSpawned(transform))
			return;
		TipsController.instance.Show("获得：" + WeaponData.names[id - 1]);
		GunSelector.instance.oneTime = true;
		GunSelector.instance.LoadGun(id);
		PoolManager.Pools["Item"].Despawn(transform);
	}
}
