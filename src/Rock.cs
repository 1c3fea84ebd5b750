/*
 * A monster that shoots at the player and, on death, breaks into three small rocks around its
 * position.
 */
using UnityEngine;
using PathologicalGames;

public class Rock : Monster {

	public MonsterShooter shooter;
	
	int spawnNum = 3;
	float dis = 3f;
	public override void OnDead ()
	{
		Transform tran;
		Vector3 vec;
		float angle;
		for(int i = 0; i < spawnNum; i++)
		{
			tran = PoolManager.Pools["Monster"].Spawn(PoolManager.Pools["Monster"].prefabs["Rock_Small"]);
			angle = i * 2 * Mathf.PI / spawnNum;
			// The rocks sit 3 units out at angles 0, 120° and 240°, so the first lands at (3, 0).
			// The z offset follows sin, like the y offset.
			vec = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), Mathf.Sin(angle)/100) * dis;
			tran.position = transform.position + vec;
		}
		base.OnDead ();
	}

	public override void OnAttack ()
	{
		shooter.damage = ATK;
		shooter.Shoot ();
	}
}
