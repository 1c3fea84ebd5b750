/*
 * A pooled projectile that moves along its local up axis until it passes its distance or life
 * limit. On a trigger hit it damages either a Monster (found on the collider's parent) or the
 * player's body collider, depending on targetType. The type field picks the extra status effect
 * and the hit effect.
 */
using UnityEngine;
using PathologicalGames;

public class SimpleBullet : MonoBehaviour {

	public enum ShootTarget
	{
		PLAYER, MONSTER
	}

	public int type;

	public int damage = 2;
	public float speed;
	public float life;
	public float distance;
	public ShootTarget targetType = ShootTarget.PLAYER;
	
	public bool dontDestroy;

	protected float deltaLifetime;
	protected float deltaDistance;
	
	/// <summary>
	/// Collider already hit and still overlapping. It stops a bullet kept alive by dontDestroy from
	/// damaging the same collider on every re-entry until it exits.
	/// </summary>
	protected Collider2D lastCo;
	
	void OnSpawned()
	{
		lastCo = null;
		deltaDistance = 0;
		deltaLifetime = 0;
	}
	
	void Update()
	{
		float dis = speed * Time.deltaTime;
		
		deltaDistance += dis;
		if(deltaDistance > distance)
		{
			PoolManager.Pools["Bullet"].Despawn(transform);
			return;
		}
		deltaLifetime += Time.deltaTime;
		// There is no return after this despawn, so the bullet still moves for the rest of this
		// frame.
		if(deltaLifetime > life)
		{
			PoolManager.Pools["Bullet"].Despawn(transform);
		}
		
		transform.Translate(Vector3.up * speed * Time.deltaTime);
		// z follows y so that draw depth matches height on screen.
		transform.position = new Vector3(transform.position.x, transform.position.y, (transform.position.y - 2.8f)/100);
	}
	
	void OnTriggerExit2D(Collider2D co)
	{
		if(co == lastCo)
			lastCo = null;
	}
	
	void OnTriggerEnter2D(Collider2D co)
	{
		switch(targetType)
		{
		case ShootTarget.MONSTER:
			if(co.transform.parent == null)
				return;
			Monster monster = co.transform.parent.GetComponent<Monster>();
			if(monster != null)
			{
				if(co == lastCo)
					return;
				lastCo = co;
					
				switch(type)
				{
				case 2:
					monster.GetComponent<StatusEffects>().SetBackoff(1, transform.eulerAngles.z);
					break;
				case 3:
					monster.GetComponent<StatusEffects>().SetFrozen(0.1f, 3);
					break;
				case 6:
					// Burn damage is a fifth of the hit damage, at least 1. Damage 12 gives 2, and
					// damage 4 gives 0, raised to 1.
					int burnDamage = damage/5;
					if(burnDamage < 1) burnDamage = 1;
					monster.GetComponent<StatusEffects>().SetFireHurt(burnDamage, 5);
					break;
				}
				
				Transform tran = PoolManager.Pools["FX"].Spawn(PoolManager.Pools["FX"].prefabs[GetFXName(type)]);
				tran.position = transform.position;
				tran.eulerAngles = transform.eulerAngles;
				monster.health.GetDamage(damage);
				OnDead();

			}
			break;
			
		case ShootTarget.PLAYER:
			if(PlayerManager.instance == null)
				return;
			if(co == PlayerManager.instance.body)
			{
				PlayerManager.instance.health.GetDamegeWithoutBlood(damage);
				OnDead();
				// OnToxic runs even after OnDead, since it goes through PlayerManager.instance and
				// not this bullet.
				if(type == 7)
					PlayerManager.instance.OnToxic(5);
			}
			break;
		}
	}
	
	string GetFXName(int type)
	{
		string fxName;
		switch(type)
		{
		case 5:
			fxName = "LaserFx";
			break;
		case 3:
			fxName = "CrossBowFx";
			break;
		default:
			fxName = "BulletFx";
			break;
		}
		return fxName;
	}
	
	/// <summary>
	/// With dontDestroy set, the bullet survives hits and keeps flying until its distance or life
	/// runs out.
	/// </summary>
	protected virtual void OnDead()
	{
		if(!dontDestroy)
			PoolManager.Pools["Bullet"].Despawn(transform);
	}
}
