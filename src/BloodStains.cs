/*
 * Pooled blood-stain effect: each spawn replays the animation from frame zero and returns itself
 * to the FX pool after life seconds, and despawning cancels that pending return.
 */
using UnityEngine;
using PathologicalGames;

public class BloodStains : MonoBehaviour 
{
	public float life;

	private tk2dSpriteAnimator animator;

	private void Awake()
	{
		animator = GetComponent<tk2dSpriteAnimator>();
	}

	void OnSpawned()
	{
		animator.PlayFromFrame(0);
		Invoke("Disappear", life);
	}

	private void Disappear()
	{
		PoolManager.Pools["FX"].Despawn(transform);
	}

	void OnDespawned()
	{
		CancelInvoke("Disappear");
	}
}
