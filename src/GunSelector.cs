/*
 * Keeps exactly one gun prefab spawned under the player's gun mount and destroys the previous one,
 * which is held in lastGun. Start loads the equipped weapon, SwitchGun cycles through guns, and
 * ChooseGun picks a gun by name from the current NGUI popup list. SetInfinite enables
 * infiniteBullet for ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 武器选择器 - 游戏，测试
/// </summary>
public class GunSelector : MonoBehaviour {

	public static GunSelector instance;
	private Transform _gunTran;
	public GameObject[] guns;
	private GameObject lastGun;
	private int gunIndex;
	public int firstGun = 0;
	public bool infiniteBullet = false;
	public bool oneTime = false;


	Transform gunTran {
		get {
			if (_gunTran == null){
				// Resolved through GameControl's player, so GameControl's instance must already
				// exist.
				_gunTran = GameControl.instance.player.GetComponent<PlayerManager>().gunTran;
			}
			return _gunTran;
		}
	}

	void Awake () {
		instance = this;
	}
	
	void OnDestroy () {
		instance = null;
	}
	

	// Use this for initialization
	void Start () {
		LoadGun(PlayerData.instance.weapon_equip);
	}

	GameObject getGunByName(string name){
		foreach(GameObject item in guns){
			if(name == item.name){
				return item;
			}
		}
		return null;
	}

	public void ChooseGun(){
		if(UIPopupList.current != null && gunTran!=null){
			string chosen = UIPopupList.current.value;
			Debug.Log("choose" + chosen);
			if(lastGun != null){
				Destroy(lastGun);
			}

			lastGun = NGUITools.AddChild(gunTran.gameObject, getGunByName(chosen));
			lastGun.transform.localPosition = Vector3.zero;

		}
	}

	public void SwitchGun(){
		StartCoroutine(SwitchCoroutine());
	}

	IEnumerator SwitchCoroutine(){
		if(lastGun != null){
			Destroy(lastGun);
			// Destroy takes effect at the end of the frame, so the coroutine waits a frame before
			// spawning the next gun.
			yield return 0;
		}

		// The index wraps after the last gun. With 3 guns, index 2 goes to 0.
		gunIndex = (gunIndex + 1) % guns.Length;
		lastGun = NGUITools.AddChild(gunTran.gameObject, guns[gunIndex]);
		lastGun.transform.localPosition = Vector3.zero;

		yield return null;
	}

	public void LoadGun(int index){
		// The index is 1-based: values below 1 load guns[0], and 3 loads guns[2].
		if(index < 1){
			index = 1;
		}
		if(lastGun != null){
			Destroy(lastGun);
		}

		gunIndex = index - 1;

		lastGun = NGUITools.AddChild(gunTran.gameObject, guns[gunIndex]);
		lastGun.transform.localPosition = Vector3.zero;
		
	}

	public void SetInfinite(){
		infiniteBullet = true;
		Invoke("SetInfiniteFalse", 10);
	}

	void SetInfiniteFalse(){
		infiniteBullet = false;
	}

}
