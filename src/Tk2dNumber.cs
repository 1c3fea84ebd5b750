/*
 * Floats a number upward from just above this object and shows it with one digit sprite per place.
 * Hide returns it to the FX pool.
 */
using UnityEngine;
using PathologicalGames;


public class Tk2dNumber : MonoBehaviour {

	public tk2dSprite[] sprites;
	public TweenPosition tw;

	public void Show(int num)
	{
		tw.from = this.transform.localPosition + new Vector3(0, 2, 0);
		tw.to = tw.from + new Vector3(0, 2, 0);
		tw.ResetToBeginning();
		tw.PlayForward();
		
		// num must be at least 1, since the digit count comes from Log10. For 305, len is 3 and
		// the digits are 3, 0 and 5.
		int len = (int)Mathf.Log10(num) + 1;
		int[] digits = new int[len];
		for(int i = 0; i < len; i++)
		{
			digits[i] = (num / (int)Mathf.Pow(10, len - i -1)) % 10;
		}
		for(int i = 0; i < sprites.Length; i++)
		{
			if(i < len)
			{
				sprites[i].gameObject.SetActive(true);
				sprites[i].SetSprite("r" + digits[i]);
			}
			else
			{
				// Sprite slots beyond the digit count are hidden, and digits beyond the slot count
				// are not shown.
				sprites[i].gameObject.SetActive(false);
			}
		}
	}
	
	public void Hide()
	{
		PoolManager.Pools["FX"].Despawn(transform);
	}
}
