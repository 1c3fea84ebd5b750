/*
 * Hit points for the player and for enemies, with behaviour chosen by the GameObject tag. Enemy
 * damage is scaled by the level gap and by rampage; player damage is taken unscaled but ignored
 * while invincible. Each hit spawns a damage number from the FX pool and updates the hp bar when
 * one is set. At zero HP it calls the monster's death handler or ends the game. Bosses use
 * GameControl's shared boss bar.
 */
using UnityEngine;
using PathologicalGames;

public class Health : MonoBehaviour
{
	public HealthBar hpBar = null;
	public tk2dSprite sprite = null;

	public int maxHP;
	public int HP;

	private Monster monster = null;

	private PlayerManager pm
	{
		get
		{
			return PlayerManager.instance;
		}
	}

	void Start()
	{
		if( gameObject.tag == "Enemy" )
		{
			monster = GetComponent<Monster>();
			if( monster.isBoss )
			{
				hpBar = GameControl.instance.bossHP;
			}
		}
		else
		{
			hpBar = GameControl.instance.selfHP;
			HP = maxHP;
			hpBar.value = 1f;
		}
	}

	//PoolManager的回调
	private void OnSpawned()
	{
		// A respawned unit starts with a full, hidden bar, which Show reveals on the next hit.
		hpBar.value = 1f;
		hpBar.gameObject.SetActive( false );
	}

	private int CalculateDamage( int damage )
	{
		float rampageFactor;
		// pm is a Unity object, so this test is false when no PlayerManager exists, and the factor
		// stays 1.
		if( pm )
		{
			rampageFactor = pm.rampage ? GameData.instance.rampageDamageAddition : 1f;
		}
		else
		{
			rampageFactor = 1;
		}
		// Example: damage 10, deltaDamagefactor 0.3 and a rampage multiplier of 1.1 give
		// 10*1.3*1.1 = 14.3, rounded up to 15.
		damage = Mathf.CeilToInt( damage * ( 1 + GameData.instance.deltaDamagefactor ) * rampageFactor );
		return damage;
	}

	public void GetDamegeWithoutBlood( int damage )
	{
		if( gameObject.tag == "Player" )
		{
			if( pm.invincible )
				return;

			GameControl.instance.warning.Show();
			HP -= damage;

			Transform damageTip = PoolManager.Pools["FX"].Spawn( PoolManager.Pools["FX"].prefabs["Numbers"] );
			//伤害数字弹出特效
			damageTip.position = transform.position;
			damageTip.GetComponent<Tk2dNumber>().Show( damage );
		}
		else
		{
			damage = CalculateDamage( damage );
			HP -= damage;

			//扣血时变红
			if( sprite )
			{
				// Cancelling first makes each hit restart the one-second red tint rather than
				// queue several resets.
				CancelInvoke( "ResetColor" );
				sprite.color = new Color( 220f / 255, 50f / 255, 50f / 255 );
				Invoke( "ResetColor", 1f );
			}

			//伤害数字弹出特效
			Transform damageTip = PoolManager.Pools["FX"].Spawn( PoolManager.Pools["FX"].prefabs["Numbers"] );
			damageTip.position = transform.position;
			damageTip.GetComponent<Tk2dNumber>().Show( damage );
		}

		//血条控制
		if( hpBar )
		{
			// Dividing by 1f first forces float division: HP 30 of maxHP 120 gives 0.25.
			hpBar.value = HP / 1f / maxHP;
			hpBar.Show();
		}

		//判断是否死亡
		if( HP <= 0 )
		{
			// Checked after every hit, so each hit that leaves HP at or below zero runs this
			// branch.
			if( gameObject.tag == "Enemy" )
			{
				monster.OnDead();
			}
			else
			{
				GameControl.instance.GameEnd();
				GameControl.instance.warning.Hide();
			}
		}
	}

	//玩家或者怪物受到伤害
	public void GetDamage( int damage )
	{
		GetDamegeWithoutBlood( damage );

		//玩家流血特效
		if( gameObject.tag == "Player" )
		{
			// Checked again because GetDamegeWithoutBlood returns without damage while invincible,
			// and no bleed should show then.
			if( !pm.invincible )
			{
				Transform bleedFx = PoolManager.Pools["FX"].Spawn( PoolManager.Pools["FX"].prefabs["BleedFx"] );
				bleedFx.position = transform.position + new Vector3( 0, 2f, 0f );
			}
		}
	}

	//吃药后回血
	public void GetMedicine()
	{
		HP = maxHP;
		hpBar.value = 1f;
	}

	private void ResetColor()
	{
		sprite.color = Color.white;
	}
}
