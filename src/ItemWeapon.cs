using UnityEngine;
using PathologicalGames;

/// <summary>
/// On the pooled "Weapon" item: the player who touches it carries gun id until its magazine is
/// empty, then gets the equipped gun back.
/// </summary>
public class ItemWeapon : MonoBehaviour {

	private int _id;

	/// <summary>
	/// Also shows the weapon's picture, named as in WeaponData.names.
	/// </summary>
	public int id{
		get{ return _id; }
		set{
			_id = value;
			GetComponentInChildren<tk2dSprite>().SetSprite(WeaponData.names[value - 1]);
		}
	}

	void OnTriggerEnter2D(Collider2D co){
		if(PlayerManager.instance == null || co != PlayerManager.instance.body || !PoolManager.Pools["Item"].IsSpawned(transform))
			return;
		TipsController.instance.Show("获得：" + WeaponData.names[id - 1]);
		GunSelector.instance.oneTime = true;
		GunSelector.instance.LoadGun(id);
		PoolManager.Pools["Item"].Despawn(transform);
	}
}
