/*
 * Fires a pooled bullet at the player, with the monster's ATK as damage.
 */
using UnityEngine;
using PathologicalGames;

public class Spider : Monster {

	public MonsterShooter shooter;

	
	public override void OnAttack ()
	{
		shooter.damage = ATK;
		shooter.Shoot ();
	}
}
