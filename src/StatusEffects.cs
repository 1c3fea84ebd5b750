/*
 * Timed status effects on a monster. Freezing cuts the AI speed by a fraction of the base speed
 * and shows a frozen effect until ResetSpeed. Burning deals damage every second for a set duration
 * through Health. Backoff pushes the monster along an angle. Despawning from the pool stops
 * burning and restores speed.
 */
using UnityEngine;
using PathologicalGames;

public class StatusEffects : MonoBehaviour
{
	public DistanceAI ai = null;
	public Monster monster;

	private float baseSpeed;
	private float[] deltaSpeed;
	private Transform fx = null;
	private int fireHurt;

	public Health health
	{
		get
		{
			return monster.health;
		}
	}

	void Start()
	{
		// Base speed is read once at Start, so every freeze scales from the monster's starting
		// SPEED.
		baseSpeed = monster.SPEED;
		deltaSpeed = new float[1];
	}

	public void SetFrozen( float speedOff, float duration )
	{
		CancelInvoke( "ResetSpeed" );
		// Example: baseSpeed 4 and speedOff 0.5 give -2, so ai.speed becomes 2. A new freeze
		// replaces the old slowdown and restarts its timer.
		deltaSpeed[0] = -speedOff * baseSpeed;
		ai.speed = baseSpeed + deltaSpeed[0];
		Invoke( "ResetSpeed", duration );

		if( PoolManager.Pools["FX"].IsSpawned( fx ) )
		{
			//判断当前有没有spawn，如果有则还颜色等待计时器
			return;
		}

		fx = PoolManager.Pools["FX"].Spawn( PoolManager.Pools["FX"].prefabs["FrozenFx"] );
		fx.parent = transform;
		fx.localPosition = new Vector3( 0f, 6f, 0.06f );
	}

	public void SetBackoff( float amount, float angle )
	{
		// Adding 90 degrees turns the angle, so angle 0 pushes along +y by amount. z shifts by a
		// hundredth of the y move.
		angle += 90;
		float deltaX = Mathf.Cos( angle * Mathf.Deg2Rad ) * amount;
		float deltaY = Mathf.Sin( angle * Mathf.Deg2Rad ) * amount;
		transform.position += new Vector3( deltaX, deltaY, deltaY / 100 );
	}

	private void ResetSpeed()
	{
		deltaSpeed[0] = 0;
		ai.speed = baseSpeed + deltaSpeed[0];
		if( PoolManager.Pools["FX"].IsSpawned( fx ) )
		{
			PoolManager.Pools["FX"].Despawn( fx );
		}
		fx = null;
	}

	public void SetFireHurt( int damage, float duration )
	{
		fireHurt = damage;

		CancelInvoke( "Hurt" );
		CancelInvoke( "StopHurt" );
		// Ticks start one second in, so a duration of 3.5 deals three hits. A new burn replaces
		// the damage and restarts both timers.
		InvokeRepeating( "Hurt", 1f, 1f );
		Invoke( "StopHurt", duration );

	}

	//PoolManager的回调
	private void OnDespawned()
	{
		StopHurt();
		CancelInvoke( "ResetSpeed" );
		ResetSpeed();
		if( fx )
		{
			fx.parent = PoolManager.Pools["FX"].transform;
		}
	}

	private void Hurt()
	{
		// On an object not tagged Player, this damage passes through CalculateDamage, and no bleed
		// effect is spawned.
		health.GetDamegeWithoutBlood( fireHurt );
	}

	private void StopHurt()
	{
		CancelInvoke( "Hurt" );
	}
}
