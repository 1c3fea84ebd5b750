/*
 * Fills the item slots at battle start. ReadData first copies every saved item count and the four
 * equipped slot ids from PlayerPrefs into PlayerData. Each slot then gets its id and the matching
 * count. Keys missing from PlayerPrefs read as 0, which yields an empty slot.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
	public ItemButton[] items;

	private void Start()
	{
		// Must run before the arrays below are built, because they copy values from PlayerData.
		ReadData();
		int[] kuang = { PlayerData.instance.pops_kuang1, PlayerData.instance.pops_kuang2, PlayerData.instance.pops_kuang3, PlayerData.instance.pops_kuang4 };
		// Index 0 holds a placeholder 0, so pops[id] lines up with item ids 1 to 10 and an empty
		// slot gets count 0.
		int[] pops = { 0, PlayerData.instance.pops_1, PlayerData.instance.pops_2, PlayerData.instance.pops_3, PlayerData.instance.pops_4, PlayerData.instance.pops_5,
					   PlayerData.instance.pops_6, PlayerData.instance.pops_7, PlayerData.instance.pops_8, PlayerData.instance.pops_9, PlayerData.instance.pops_10 };
		// items needs at least four entries, and each slot id must be 0 to 10. Example:
		// pops_kuang2 = 5 gives items[1] id 5 with count pops_5.
		for( int i = 0; i < kuang.Length; i++ )
		{
			items[i].id = kuang[i];
			items[i].count = pops[kuang[i]];
		}
	}

	private void ReadData()
	{
		PlayerData.instance.pops_1 = PlayerPrefs.GetInt( "pops_1", 0 );
		PlayerData.instance.pops_2 = PlayerPrefs.GetInt( "pops_2", 0 );
		PlayerData.instance.pops_3 = PlayerPrefs.GetInt( "pops_3", 0 );
		PlayerData.instance.pops_4 = PlayerPrefs.GetInt( "pops_4", 0 );
		PlayerData.instance.pops_5 = PlayerPrefs.GetInt( "pops_5", 0 );
		PlayerData.instance.pops_6 = PlayerPrefs.GetInt( "pops_6", 0 );
		PlayerData.instance.pops_7 = PlayerPrefs.GetInt( "pops_7", 0 );
		PlayerData.instance.pops_8 = PlayerPrefs.GetInt( "pops_8", 0 );
		PlayerData.instance.pops_9 = PlayerPrefs.GetInt( "pops_9", 0 );
		PlayerData.instance.pops_10 = PlayerPrefs.GetInt( "pops_10", 0 );

		PlayerData.instance.pops_kuang1 = PlayerPrefs.GetInt( "pops_kuang1", 0 );
		PlayerData.instance.pops_kuang2 = PlayerPrefs.GetInt( "pops_kuang2", 0 );
		PlayerData.instance.pops_kuang3 = PlayerPrefs.GetInt( "pops_kuang3", 0 );
		PlayerData.instance.pops_kuang4 = PlayerPrefs.GetInt( "pops_kuang4", 0 );


	}
}
