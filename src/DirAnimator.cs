using UnityEngine;

/// <summary>
/// Plays the sprite clip for the current state and facing: "idle0".."idle7" and "run0".."run7",
/// where 0 faces down, 2 left, 4 up and 6 right.
/// </summary>
public class DirAnimator : MonoBehaviour {

	public int direction;

	private int anim;
	private string[] animNames = {"idle", "run"};
	private tk2dSpriteAnimator spriteAnimator;

	void Awake(){
		spriteAnimator = GetComponentInChildren<tk2dSpriteAnimator>();
	}

	void Start(){
		Play();
	}

	/// <summary>
	/// 0 idle, 1 run.
	/// </summary>
	public void SetAnim(int anim){
		if(this.anim == anim)
			return;
		this.anim = anim;
		Play();
	}

	/// <summary>
	/// Slots wrap round, so 8 is 0.
	/// </summary>
	public void SetDirection(int direction){
		direction %= 8;
		if(this.direction == direction)
			return;
		this.direction = direction;
		Play();
	}

	void Play(){
		spriteAnimator.Play(animNames[anim] + direction);
	}
}
