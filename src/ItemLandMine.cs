using UnityEngine;
using PathologicalGames;

/// <summary>
/// A mine on the ground: the first monster to step on it sets it off, hurting every monster
/// within radius.
/// </summary>
public class ItemLandMine : PickupItem {

	private float radius = 6f;
	private int damage = 100;

	/// <summary>
	/// Monster colliders sit on a child, as SimpleBullet finds them.
	/// </summary>
	protected override bool Touches(Collider2D co){
		return co.transform.parent != null && co.transform.parent.GetComponent<Monster>() != null;
	}

	protected override void Use(){
		MediaPlayer.instance.PlaySound("炮弹爆炸");
		Transform fx = PoolManager.Pools["FX"].Spawn(PoolManager.Pools["FX"].prefabs["ExplodeBulletFx"]);
		fx.position = transform.position;
		Monster[] monsters = GameControl.instance.list.ToArray();
		foreach(Monster monster in monsters){
			if(Vector2.Distance(monster.transform.position, transform.position) < radius){
				monster.health.GetDamage(damage);
			}
		}
	}
}
