using UnityEngine;
using PathologicalGames;

/// <summary>
/// A gun in GunSelector.guns, put under the player's gunTran. While the shoot button is held it
/// fires bulletName from the "Bullet" pool at the nearest monster, data.rate shots a second; an
/// empty magazine reloads in data.reloadTime, or, for a one-time gun, gives back the equipped gun.
/// </summary>
public class SimpleShooter : MonoBehaviour {

	/// <summary>
	/// Weapon id, 1 to 9, as in WeaponData.
	/// </summary>
	public int id;
	public string bulletName;
	/// <summary>
	/// The pellet a ShotBullet spreads, when bulletName is one.
	/// </summary>
	public string shotBulletName;

	protected int bulletCount;
	protected bool oneTime;

	private WeaponData _data;
	private float nextShot;
	private bool reloading;

	/// <summary>
	/// Read on first use, in Start, so a gun added by LoadGun sees the oneTime flag that its
	/// caller sets after the call as well as before it.
	/// </summary>
	protected WeaponData data{
		get{
			if(_data == null){
				oneTime = GunSelector.instance.oneTime;
				_data = oneTime ? WeaponData.GetOneTimeData(id) : WeaponData.GetData(id);
			}
			return _data;
		}
	}

	protected float repeatRate{
		get{ return 1f / data.rate; }
	}

	protected GameObject player{
		get{ return GameControl.instance.player; }
	}

	protected Movement movement{
		get{ return PlayerManager.instance.movement; }
	}

	void Start(){
		ShootButton.onShoot += Shoot;
		ShootButton.onShootEnd += ShootEnd;
		bulletCount = data.limitBullet;
		PlayerManager.instance.SetWeaponSpeedOff(data.speedOff);
	}

	void OnDestroy(){
		ShootButton.onShoot -= Shoot;
		ShootButton.onShootEnd -= ShootEnd;
	}

	void Update(){
		Aim(GameControl.instance.GetNearest(transform.position));
	}

	/// <summary>
	/// Turns the gun to the target, or else to the way the player faces, so the bullets leave
	/// along its rotation. Returns the angle clockwise from up, in degrees.
	/// </summary>
	float Aim(GameObject target){
		float angle;
		if(target == null){
			// Facing slot 4 is up and 0 down, 45 degrees apart.
			angle = movement.direction * 45 - 180;
		}else{
			Vector3 delta = target.transform.position - transform.position;
			angle = Mathf.Atan2(delta.x, delta.y) * Mathf.Rad2Deg;
		}
		transform.eulerAngles = new Vector3(0, 0, -angle);
		return angle;
	}

	protected void PlaySound(){
		MediaPlayer.instance.PlaySound(WeaponData.sounds[id - 1]);
	}

	protected virtual void Shoot(){
		if(reloading || Time.time < nextShot)
			return;
		nextShot = Time.time + repeatRate;
		PlaySound();

		// 角色朝向, the same eight slots as Movement's
		GameObject target = GameControl.instance.GetNearest(transform.position);
		movement.animator.SetDirection((int)((Aim(target) + 202.5f) / 45) % 8);
		movement.lockedTarget = target != null;
		movement.shooting = true;

		Transform tran = PoolManager.Pools["Bullet"].Spawn(PoolManager.Pools["Bullet"].prefabs[bulletName]);
		tran.position = transform.position;
		tran.eulerAngles = transform.eulerAngles;
		SimpleBullet sb = tran.GetComponent<SimpleBullet>();
		if(sb != null){
			sb.damage = data.damage;
			sb.distance = data.bulletDistance;
			sb.speed = data.bulletSpeed;
		}else{
			ShotBullet shot = tran.GetComponent<ShotBullet>();
			shot.data = data;
			shot.bulletName = shotBulletName;
		}

		// A limit of 0 means no magazine.
		if(data.limitBullet == 0 || GunSelector.instance.infiniteBullet)
			return;
		bulletCount--;
		if(bulletCount > 0)
			return;
		if(oneTime){
			GunSelector.instance.oneTime = false;
			GunSelector.instance.LoadGun(PlayerData.instance.weapon_equip);
			return;
		}
		reloading = true;
		HeadTips.instance.Show();
		Invoke("Reload", data.reloadTime);
	}

	void ShootEnd(){
		movement.shooting = false;
	}

	void Reload(){
		bulletCount = data.limitBullet;
		reloading = false;
	}
}
