using UnityEngine;
using PathologicalGames;

/// <summary>
/// Base of the field items that AutoSpawnedItem and ItemButton add to a pooled "Item": touched,
/// it takes effect and goes back to the pool, and the behaviour is removed so the pooled object
/// can get another one next time.
/// </summary>
public abstract class PickupItem : MonoBehaviour {

	protected void OnTriggerEnter2D(Collider2D co){
		if(!Touches(co) || !PoolManager.Pools["Item"].IsSpawned(transform))
			return;
		Use();
		PoolManager.Pools["Item"].Despawn(transform);
	}

	//PoolManager的回调
	protected void OnDespawned(){
		Destroy(this);
	}

	/// <summary>
	/// By default only the player's body picks an item up.
	/// </summary>
	protected virtual bool Touches(Collider2D co){
		return PlayerManager.instance != null && co == PlayerManager.instance.body;
	}

	protected abstract void Use();
}
