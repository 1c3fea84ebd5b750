/*
 * Spawns a pooled bullet aimed at the player's body collider, which is looked up once and cached.
 * The bullet is rotated so that its local up axis, along which SimpleBullet moves, points at that
 * collider.
 */
using UnityEngine;
using PathologicalGames;

public class MonsterShooter : MonoBehaviour {

	public string bulletName;
	public int damage;
	Transform _target;

	Transform target
	{
		get
		{
			if(_target == null)
				_target = GameControl.instance.player.GetComponent<PlayerManager>().body.transform;
			return _target;
		}
	}

	public void Shoot()
	{
		Transform tran = PoolManager.Pools["Bullet"].Spawn(PoolManager.Pools["Bullet"].prefabs[bulletName]);
		SimpleBullet bullet = tran.GetComponent<SimpleBullet>();
		bullet.targetType = SimpleBullet.ShootTarget.PLAYER;
		bullet.damage = damage;
		Vector3 delta = target.position - transform.position;
		float rotation_z = Mathf.Atan2(delta.x, delta.y) * Mathf.Rad2Deg;
		tran.position = transform.position;
		// The -atan2(x, y) rotation turns local up toward delta. For example, a target straight to
		// the right gives 90°, so z is -90.
		tran.eulerAngles = new Vector3(0, 0, -rotation_z);
	}
}
