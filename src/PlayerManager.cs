using UnityEngine;
using PathologicalGames;

/// <summary>
/// 玩家管理器,管理玩家状态.角色死亡,控制角色状态
/// </summary>
public class PlayerManager : MonoBehaviour {

	public static PlayerManager instance;
	
	/// <summary>
	/// 玩家移动组件
	/// </summary>
	public Movement movement;
	
	/// <summary>
	/// 玩家血量管理器
	/// </summary>
	public Health health;
	
	/// <summary>
	/// 玩家人物的碰撞体,用做判断子弹碰到玩家人物
	/// </summary>
	public Collider2D body;
	
	/// <summary>
	/// 角色精灵表
	/// </summary>
	public tk2dSprite bodySprite;
	
	/// <summary>
	/// 是否是狂暴状态
	/// </summary>
	public bool rampage = false;
	
	/// <summary>
	/// 是否是无敌状态
	/// </summary>
	public bool invincible = false;
	
	/// <summary>
	/// 角色velocity基础值
	/// </summary>
	private float baseSpeed;

	/// <summary>
	/// 角色velocity变化量.
	/// </summary>
	private float[] deltaSpeeds;
	

	public GameObject avater;
	
	public Transform gunTran;
	
	public FxManager fxManager;
	
	private Transform rampageFx;
	private Transform invincibleFx;
	private Transform superSpeedFx;

	/// <summary>
	/// Speed is always baseSpeed plus four deltas: slot 0 frozen or toxic slow, slot 1 rampage,
	/// slot 2 weapon slow, slot 3 speed item. Each effect writes only its own slot, so they stack
	/// and clear independently.
	/// </summary>
	void Awake()
	{
		// Captured once, so every percentage is taken from the starting speed, never from an
		// already modified one.
		baseSpeed = movement.speed;
		deltaSpeeds = new float[4];
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
		// Moves the effect holder off the hero before it is destroyed, so it survives the hero and
		// is only deactivated.
		fxManager.transform.parent = transform.parent;
		fxManager.gameObject.SetActive(false);
	}

	void UpdateSpeed()
	{
		movement.speed = baseSpeed + deltaSpeeds[0] + deltaSpeeds[1] + deltaSpeeds[2] + deltaSpeeds[3];		
	}
	
	/// <summary>
	/// 被冰冻住,减速用,减速20%
	/// </summary>
	/// <param name="duration">冰冻持续时间</param>
	public void OnFrozen(float duration)
	{
		if(invincible)
			return;
		// Frozen and toxic share slot 0, so the last one applied sets the slow. A pending toxic
		// restore and an earlier freeze's end are cancelled here, so this freeze lasts its duration.
		CancelInvoke("RestoreSpeed");
		CancelInvoke("StopFrozen");
		// Example: baseSpeed 5 gives a delta of -1, so speed is 4.
		deltaSpeeds[0] = -baseSpeed * 0.2f;
		UpdateSpeed();
		bodySprite.color = Color.blue;
		
		fxManager.AddFX("FrozenFx");
		
		Invoke("StopFrozen", duration);
	}

	/// <summary>
	/// 当被毒液触碰时激活
	/// </summary>
	/// <param name="duration">持续时间</param>
	public void OnToxic(float duration)
	{
		if(invincible)
			return;
		CancelInvoke("StopToxic");
		CancelInvoke("Hurt");
		// First tick comes one second after the hit; calling this again restarts both the ticks
		// and the end timer instead of stacking them.
		InvokeRepeating("Hurt", 1, 1); 
		fxManager.AddFX("ToxicFx");
		bodySprite.color = new Color(0.5f, 0, 1);
		Invoke("StopToxic", duration);
		
		CancelInvoke("RestoreSpeed");
		// Example: baseSpeed 5 gives -0.5, so speed is 4.5 until RestoreSpeed runs.
		deltaSpeeds[0] = -baseSpeed * 0.1f;
		UpdateSpeed();
		
		Invoke("RestoreSpeed", duration);
	}
	
	/// <summary>
	/// 当被火焰点击中,灼烧,伤害度2
	/// </summary>
	/// <param name="duration">灼烧持续时间</param>
	public void OnFireHurt(float duration)
	{
		if(invincible)
			return;
		CancelInvoke("StopFireHurt");
		CancelInvoke("FireHurt");
		// Two points per second; reapplying restarts the timer rather than adding a second damage
		// stream.
		InvokeRepeating("FireHurt", 1, 1);
		fxManager.AddFX("FireHurtFx");
		bodySprite.color = Color.red;
		Invoke("StopFireHurt", duration);
	}

	/// <summary>
	/// 每间隔1秒,直接扣血1个点
	/// </summary>
	void Hurt()
	{
		health.GetDamegeWithoutBlood(1);
	}

	/// <summary>
	/// 伤害度2
	/// </summary>
	void FireHurt()
	{
		health.GetDamegeWithoutBlood(2);
	}

	/// <summary>
	/// 重置玩家移动速度,经过某个确定时间之后回到正常速度
	/// </summary>
	void RestoreSpeed()
	{
		deltaSpeeds[0] = 0;
		UpdateSpeed();
	}

	/// <summary>
	/// 冰冻状态取消
	/// </summary>
	void StopFrozen()
	{
		deltaSpeeds[0] = 0;
		UpdateSpeed();
		
		fxManager.RemoveFx("FrozenFx");
		
		bodySprite.color = Color.white;
	}

	/// <summary>
	/// 取消中毒状体
	/// </summary>
	void StopToxic()
	{
		bodySprite.color = Color.white;
		CancelInvoke("Hurt");
		fxManager.RemoveFx("ToxicFx");
	}

	/// <summary>
	/// 取消灼烧状态
	/// </summary>
	void StopFireHurt()
	{
		bodySprite.color = Color.white;
		CancelInvoke("FireHurt");
		fxManager.RemoveFx("FireHurtFx");
	}

	/// <summary>
	/// 玩家死亡,显示死亡灰度图,停止所有活动
	/// </summary>
	public void Dead()
	{
		GameObject go = Instantiate(avater) as GameObject;
		go.transform.position = this.transform.position;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 设置狂暴状态,伤害和爆炸类
	/// </summary>
	public void SetRampage()
	{
		bodySprite.color = Color.yellow;
		rampageFx = PoolManager.Pools["FX"].Spawn(PoolManager.Pools["FX"].prefabs["RampageFx"]);
		rampageFx.parent = transform;
		rampageFx.localPosition = Vector3.zero;
		rampage = true;
		// deltaRampageSpeed is a fraction of baseSpeed; 0.5 with baseSpeed 5 adds 2.5.
		deltaSpeeds[1] = baseSpeed * GameData.instance.deltaRampageSpeed;
		UpdateSpeed();
	}
	
	/// <summary>
	/// 取消狂暴状态,同时进行alpha复原
	/// </summary>
	public void SetRampageFalse()
	{
		bodySprite.color = Color.white;
		deltaSpeeds[1] = 0;
		UpdateSpeed();
		rampage = false;
		// Despawns the single stored effect, so this should follow exactly one SetRampage call.
		PoolManager.Pools["FX"].Despawn(rampageFx);
	}

	/// <summary>
	/// 增加角色的移动速度
	/// </summary>
	public void ItemSpeedUp(float factor)
	{
		deltaSpeeds[3] = baseSpeed * factor;
		UpdateSpeed();
		
		if(PoolManager.Pools["FX"].IsSpawned(superSpeedFx))
			PoolManager.Pools["FX"].Despawn(superSpeedFx);
		superSpeedFx = PoolManager.Pools["FX"].Spawn(PoolManager.Pools["FX"].prefabs["SuperSpeedFx"]);
		superSpeedFx.parent = transform;
		superSpeedFx.localPosition = Vector3.zero;
		
		CancelInvoke("ItemSpeedOff");
		// A new pickup resets the five second timer and replaces the effect of the earlier one.
		Invoke("ItemSpeedOff", 5);
	}

	void ItemSpeedOff()
	{
		PoolManager.Pools["FX"].Despawn(superSpeedFx);
		deltaSpeeds[3] = 0;
		UpdateSpeed();
	}

	/// <summary>
	/// 设置武器带来的减速
	/// </summary>
	/// <param name="speedOff">比如冲锋枪减速20%则传 0.2f</param>
	public void SetWeaponSpeedOff(float speedOff)
	{
		// Example: speedOff 0.2 with baseSpeed 5 gives -1.
		deltaSpeeds[2] = -baseSpeed * speedOff;
		UpdateSpeed();
	}

	/// <summary>
	/// 设置无敌状态
	/// </summary>
	public void SetInvincible()
	{
		invincible = true;
		
		if(PoolManager.Pools["FX"].IsSpawned(invincibleFx))
			PoolManager.Pools["FX"].Despawn(invincibleFx);
		invincibleFx = PoolManager.Pools["FX"].Spawn(PoolManager.Pools["FX"].prefabs["InvincibleFx"]);
		invincibleFx.parent = transform;
		invincibleFx.localPosition = Vector3.zero;
		// Clears every running status at once; the slow in slot 0 is reset by StopFrozen even if
		// it came from poison.
		StopToxic();
		StopFireHurt();
		StopFrozen();
		
		CancelInvoke("SetInvincibleFalse");
		// Lasts five seconds from the latest call; while it is set, OnFrozen, OnToxic and
		// OnFireHurt return at once.
		Invoke("SetInvincibleFalse", 5f);
	}
	
	void SetInvincibleFalse()
	{
		PoolManager.Pools["FX"].Despawn(invincibleFx);
		invincible = false;
	}
}
