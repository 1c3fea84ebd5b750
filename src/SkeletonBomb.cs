/*
 * Explodes when it attacks: it shows a blast effect just in front of its body, applies the base
 * attack and then dies.
 */
using UnityEngine;
using PathologicalGames;

public class SkeletonBomb : Monster {

	
	public override void OnAttack ()
	{
		MediaPlayer.instance.PlaySound("炮弹爆炸");
		Transform tran = PoolManager.Pools["FX"].Spawn(PoolManager.Pools["FX"].prefabs["ExplodeBulletFx"]);
		tran.position = this.body.transform.position + new Vector3(0, 0, -0.02f);
		
		base.OnAttack();
		base.OnDead();
	}
}
