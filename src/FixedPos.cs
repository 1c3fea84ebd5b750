/*
 * When a drag is released, snaps the scroll view that the attached UIDragObject moves to its
 * nearest page.
 */
using UnityEngine;

public class FixedPos : MonoBehaviour {

	private SimpleScrollView _target;
	public SimpleScrollView target {
		get{
			if(_target == null){
				_target = GetComponent<UIDragObject>().target.GetComponent<SimpleScrollView>();
			}

			return _target;
		}
	}

	private void OnPress(bool press) {

		if(press){

		}else{
			target.FixedPos();
		}
	} 
}
