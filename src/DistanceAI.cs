using UnityEngine;

/// <summary>
/// Walks straight at the player and attacks, at most once every attackInterval seconds, while
/// within distance.
/// </summary>
public class DistanceAI : MonoBehaviour {

	public float speed;
	public float distance = 4f;
	public float attackInterval = 1f;

	private Monster monster;
	private DirAnimator animator;
	private float attackTime;

	void Awake(){
		monster = GetComponent<Monster>();
		animator = GetComponentInChildren<DirAnimator>();
		speed = monster.SPEED;
	}

	void Update(){
		GameObject player = GameControl.instance.player;
		if(player == null || !player.activeInHierarchy){
			animator.SetAnim(0);
			return;
		}
		Vector2 delta = player.transform.position - transform.position;
		// Same eight facing slots as the player's gun: 4 is up, 0 down.
		animator.SetDirection((int)((Mathf.Atan2(delta.x, delta.y) * Mathf.Rad2Deg + 202.5f) / 45));
		attackTime += Time.deltaTime;

		if(delta.magnitude > distance){
			animator.SetAnim(1);
			Vector2 pos = (Vector2)transform.position + delta.normalized * speed * Time.deltaTime;
			// z follows y, as for the player and the bullets.
			transform.position = new Vector3(pos.x, pos.y, pos.y / 100);
		}else{
			animator.SetAnim(0);
			if(attackTime >= attackInterval){
				attackTime = 0;
				monster.OnAttack();
			}
		}
	}
}
