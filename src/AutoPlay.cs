/*
 * Restarts the animation at frame 0 on spawn, and stops and rewinds it on despawn.
 */
using UnityEngine;

public class AutoPlay : MonoBehaviour {
	public tk2dSpriteAnimator anim;

	void OnSpawned(){
		anim.PlayFrom(0);
	}

	void OnDespawned(){
		anim.StopAndResetFrame();
	}
}
