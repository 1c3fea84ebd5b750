/*
 * A player gun driven by the shoot button events. Each press goes through Shoot, which uses
 * movement.shooting as a cooldown gate, spends ammo and turns the character toward the nearest
 * target. DelayHurt then spawns a pooled bullet half a second later along the gun's rotation.
 * Releasing the button stops the particle effect and, unless the gun is one-time, refills ammo
 * once per second through ReLoadEnerge.
 */
using UnityEngine;
using PathologicalGames;

public class FireGun : SimpleShooter {
	
	public ParticleSystem pe;

	void Start()
	{
		ShootButton.onShoot += HandleonShoot;
		ShootButton.onShootEnd += HandleonShootEnd;
		bulletCount = data.limitBullet;
		
		GameControl.instance.player.GetComponent<PlayerManager>().SetWeaponSpeedOff(data.speedOff);
		movement.shooting = true;
		// Shooting starts as true, so the first shot can only happen one repeatRate after the gun
		// loads.
		Invoke("ResetShooting", repeatRate);
	}

	void HandleonShootEnd ()
	{
		if(MediaPlayer.instance)
			MediaPlayer.instance.StopWeapon();
		pe.enableEmission = false;
		movement.shooting = false;
		
		CancelInvoke("ReLoadEnerge");
		// The cancel just above keeps repeated releases from stacking refill timers; refilling
		// starts one second after release.
		if(!oneTime)
			InvokeRepeating("ReLoadEnerge", 1, 1);
	}
	
	void OnDestroy()
	{
		if(MediaPlayer.instance)
			MediaPlayer.instance.StopWeapon();
		ShootButton.onShoot -= HandleonShoot;
		ShootButton.onShootEnd -= HandleonShootEnd;
	}
	
	void HandleonShoot ()
	{
		Shoot();
	}
	protected override void Shoot ()
	{
		if(movement.shooting)
			return;
		PlaySound();
			
		if(bulletCount <= 0)
		{
			// 发射类无后备子弹
			HandleonShootEnd();
			
			if(oneTime)
			{
				GunSelector.instance.LoadGun(PlayerData.instance.weapon_equip);
				GunSelector.instance.oneTime = false;
			}
			return;
		}
		
		// Any shot halts refilling, which resumes only at the next shoot-end.
		CancelInvoke("ReLoadEnerge");
		
		if(!GunSelector.instance.infiniteBullet)
			bulletCount -= 10;
		
		pe.enableEmission = true;

		// 角色朝向
		GameObject target =  GameControl.instance.GetNearest(transform.position, 20, 3);
		if(target == null)
		{
			movement.animator.SetDirection(movement.direction);
			movement.lockedTarget = false;
		}
		else
		{
			Vector3 delta = target.transform.position - player.transform.position;
			float angle = Mathf.Atan2(delta.x, delta.y) * Mathf.Rad2Deg;
			// Atan2(x, y) measures clockwise from straight up, and the result falls into eight 45°
			// sectors. 0° (target above) gives 202.5/45 = 4.5, so 4. 90° gives 6, and ±180° gives
			// 0.
			int charaDir = (int)((angle + 202.5f) / 45) % 8;
			movement.animator.SetDirection(charaDir);
			transform.eulerAngles = new Vector3(0, 0, -angle);
			movement.lockedTarget = true;
		}

		Invoke("DelayHurt", 0.5f);
		
		// 时间抑制, 防止时间没到被触发
		CancelInvoke("ResetShooting");
		movement.shooting = true;
		Invoke("ResetShooting", repeatRate);
	}
	
	void DelayHurt()
	{
		Transform tran = PoolManager.Pools["Bullet"].Spawn(PoolManager.Pools["Bullet"].prefabs[bulletName]);
		SimpleBullet sb = tran.GetComponent<SimpleBullet> ();
		sb.damage = data.damage;
		sb.distance = data.bulletDistance;
		sb.speed = data.bulletSpeed;
		tran.position = transform.position;
		tran.eulerAngles = transform.eulerAngles;
	}
	
	
	void ReLoadEnerge()
	{
		bulletCount += data.reloadSpeed;
		if(bulletCount > data.limitBullet)
			bulletCount = data.limitBullet;
	}
	
	void ResetShooting()
	{
		movement.shooting = false;
	}

}
