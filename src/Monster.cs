using UnityEngine;
using PathologicalGames;

/// <summary>
/// Base of every pooled monster. HP and ATK come from the prefab, scaled on each spawn by
/// GameData's k1 and k2, so later stages and longer endless runs bring tougher monsters.
/// </summary>
public class Monster : MonoBehaviour {

	public bool isBoss;
	public Collider2D body;
	public Health health;
	public int ATK;
	public float SPEED;

	private int baseHP;
	private int baseATK;

	protected void Awake(){
		baseHP = health.maxHP;
		baseATK = ATK;
	}

	//PoolManager的回调
	protected void OnSpawned(){
		health.maxHP = baseHP * GameData.instance.k1;
		health.HP = health.maxHP;
		ATK = baseATK * GameData.instance.k2;
		GameControl.instance.list.Add(this);
	}

	//近战攻击玩家
	public virtual void OnAttack(){
		PlayerManager.instance.health.GetDamage(ATK);
	}

	/// <summary>
	/// Counts the kill, rolls the drops and the energy, then goes back to its pool. A second call
	/// in the same frame does nothing.
	/// </summary>
	public virtual void OnDead(){
		if(!GameControl.instance.list.Contains(this))
			return;
		GameControl.instance.RemoveMonster(this);

		if(Random.value < GameData.instance.pGold)
			DataManager.instance.AddGold(10);
		if(Random.value < GameData.instance.pJewel)
			GameControl.instance.rControl.jewelCount++;
		if(Random.value < GameData.instance.pStuff)
			GameControl.instance.rControl.stuffCount++;
		EnergyBar.instance.Add(GameData.instance.rampageAddAmount);

		Transform blood = PoolManager.Pools["FX"].Spawn(PoolManager.Pools["FX"].prefabs["BloodStains"]);
		blood.position = transform.position;
		PoolManager.Pools[isBoss ? "Boss" : "Monster"].Despawn(transform);
	}
}
