/*
 * Follows the player with a fixed offset, easing toward a point clamped to a box whose horizontal
 * half-width depends on the screen aspect.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	public float height;
	public float distance;
	public float smoothMove;
	float width;

	GameObject target{
		get{return GameControl.instance.player;}
	}

	void Start () {
		// Computed once here: 16:9 gives 48 - 28.4 = 19.6, and 4:3 gives 26.7.
		width = 48 - ((float)Screen.width / (float)Screen.height) * 16f;
	}

	void Update () {
		if(target == null){
			return;
		}
		Vector3 toPos = target.transform.position + new Vector3(0,height,-distance);
		toPos = new Vector3(Mathf.Clamp(toPos.x,-width,width),Mathf.Clamp(toPos.y,-14,14),toPos.z);

		transform.position = Vector3.Lerp(transform.position,toPos,Time.deltaTime*smoothMove);
	}
}
