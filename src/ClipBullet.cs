/*
 * Reveals a clipped sprite step by step after each pool spawn, at speed units per second, so a
 * full reveal takes about 1/speed seconds. Horizontal mode moves the clip's bottom-left x from 1
 * toward 0, and vertical mode moves the clip rectangle's y from 1 to 0.
 */
using UnityEngine;

public class ClipBullet : MonoBehaviour 
{
	public float speed;
	public tk2dClippedSprite sprite;
	public Direction dir;

	private float factor;

	public enum Direction
	{
		H,V
	}

	void OnSpawned()
	{
		if (dir == Direction.H)
		{
			sprite.clipBottomLeft = new Vector2(1, 0);
		}
		else
		{
			// Vertical mode keeps its progress in factor, while horizontal mode reads it back from
			// the sprite.
			factor = 1;
			sprite.ClipRect = new Rect(0, factor, 1, 1);
		}
	}
	
	void Update () 
	{
		if (dir == Direction.H)
		{
			if (sprite.clipBottomLeft.x > 0)
			{
				// This step is not clamped, so the last one may leave x a little below zero, which
				// ends the reveal.
				sprite.clipBottomLeft -= new Vector2(Time.deltaTime * speed, 0);
			}
		}
		else
		{
			if (factor > 0)
			{
				factor -= Time.deltaTime * speed;
				factor = Mathf.Clamp(factor, 0, 1);
				sprite.ClipRect = new Rect(0, factor, 1, 1);
			}
		}
	}
}
