/*
 * Pooled flash effect that despawns itself from the FX pool lifeTime seconds after each spawn,
 * first checking that it is still spawned.
 */
using UnityEngine;
using PathologicalGames;

public class FlashLight : MonoBehaviour 
{
	public float lifeTime;

	void OnSpawned()
	{
		Invoke( "Disappear", lifeTime );
	}

	private void Disappear()
	{
		if( PoolManager.Pools["FX"].IsSpawned( transform ) )
		{
			PoolManager.Pools["FX"].Despawn( transform );
		}
	}

	void OnDespawned()
	{
		CancelInvoke( "Disappear" );
	}
}
