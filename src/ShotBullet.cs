/*
 * Waits one frame after being spawned, then replaces itself with shotNum pooled bullets fanned
 * around its own rotation. It then despawns itself.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// 激光枪1级以下发射散弹用
/// </summary>
public class ShotBullet : MonoBehaviour {

	public string bulletName;
	public WeaponData data;

	public int shotNum = 5;

	IEnumerator OnSpawned()
	{
		// The frame wait lets the spawner set this object's position, rotation and data first.
		yield return 0;
		for(int i = 0; i < shotNum; i++)
		{
			Transform tran = PoolManager.Pools["Bullet"].Spawn(PoolManager.Pools["Bullet"].prefabs[bulletName]);
			tran.position = transform.position;
			// With shotNum 5 the offsets are -20, -10, 0, 10 and 20 degrees.
			tran.eulerAngles = transform.eulerAngles + new Vector3(0, 0, (i-2) * 10);
			SimpleBullet sb = tran.GetComponent<SimpleBullet>();
			sb.speed = data.bulletSpeed;
			sb.damage = data.damage;
			sb.distance = data.bulletDistance;
		}
		
		PoolManager.Pools["Bullet"].Despawn(transform);
	}
}
