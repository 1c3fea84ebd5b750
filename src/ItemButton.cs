/*
 * One consumable-item slot in the battle HUD. Setting id chooses the icon and setting count
 * updates the label. A click applies the item's effect, then decrements and saves the count. Ids
 * not handled in the click switch are never consumed.
 */
using UnityEngine;
using PathologicalGames;

public class ItemButton : MonoBehaviour
{
	public UISprite sprite = null;
	public UILabel label = null;
	public UIButton button = null;

	private int _id;
	private int _count;

	public int id
	{
		get { return _id; }
		set
		{
			_id = value;
			// Id 0 marks an empty slot, which turns off the icon, the label and the button
			// together.
			sprite.enabled = value != 0;
			button.isEnabled = sprite.enabled;
			label.enabled = sprite.enabled;
			if( sprite.enabled )
			{
				// Ids start at 1, so id 3 uses popNames[2].
				sprite.spriteName = Constants.popNames[value - 1];
				sprite.MakePixelPerfect();
			}
		}
	}

	public int count
	{
		get { return _count;}
		set
		{
			_count = value;
			label.text = value.ToString();
		}
	}

	private void Start()
	{
		EventDelegate.Add( button.onClick, OnClickButton );
	}

	private void OnClickButton()
	{
		// Clicks on an empty stack do nothing.
		if( count <= 0 )
			return;
		switch( id )
		{
		case 1:
			//医疗包
			TipsController.instance.Show( "使用：医疗包" );
			MediaPlayer.instance.PlaySound( "health" );
			GameControl.instance.player.GetComponent<Health>().GetMedicine();
			break;
		case 2:
			//超级弹夹
			TipsController.instance.Show( "使用：超级弹夹" );
			MediaPlayer.instance.PlaySound( "bullet" );
			GunSelector.instance.SetInfinite();
			break;
		case 5:
			//超级速度
			TipsController.instance.Show( "使用：超级速度" );
			MediaPlayer.instance.PlaySound( "speed" );
			PlayerManager.instance.ItemSpeedUp( 0.2f );
			break;
		case 8:
			//保护罩
			TipsController.instance.Show( "使用：保护罩" );
			MediaPlayer.instance.PlaySound( "shield" );
			PlayerManager.instance.SetInvincible();
			break;
		case 9:
			Transform item = PoolManager.Pools["Item"].Spawn(PoolManager.Pools["Item"].prefabs["Item"]);
			item.gameObject.AddComponent<ItemLandMine>();
			item.GetComponentInChildren<tk2dSprite>().SetSprite("地雷");
			item.position = GameControl.instance.player.transform.position;
			break;
		default:
			return;
		}
		Used();
	}

	//使用道具后，更新数量信息
	private void Used()
	{
		count--;
		// Saved under the same key that ItemManager reads at start, so the new count carries into
		// the next scene; for example, id 2 writes pops_2.
		PlayerPrefs.SetInt( "pops_" + id, count );
	}
}
