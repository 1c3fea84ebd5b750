/*
 * Opens a bag tab through Play.ToBag and checks buying, equipping, strengthening, resetting,
 * boosts and materials by the prefs they save and the labels they show. Open opens the bag and
 * taps the tab. ShopOpen tells whether the gem and gold shop has slid into view, which is where a
 * purchase too dear for the gems ends up. Each test starts from Play.Registered's save of 5000
 * gold and 50 gems unless its keys say otherwise.
 */
using UnityEngine;
using Xunit;

// The bag's items, talents, boosts and materials tabs.
public class ShopTests {

	static Play Open(string tab, params (string, object)[] saved) {
		Play play = Play.ToBag(saved);
		play.Run("tap " + tab);
		return play;
	}

	/// <summary>
	/// When open, the shop panel sits at y 0.
	/// </summary>
	static bool ShopOpen() => GameObject.Find("Panel_jewel+gold").transform.localPosition.y == 0;

	[Fact]
	public void ItemIsBoughtEquippedByTapAndDragAndTakenOff() {
		Play play = Open("Button_pops", ("level", 6));
		play.Run("tap pops_button_buy2", "tap pops_button_add", "tap pops_button_add", "tap pops_button_decrease",
			"tap pops_button_makesure", "wait 0.1");                          // 2 for 400
		Assert.Contains("购买成功", play.Run("show pops_prompt_lanel"));
		Assert.Equal(4600, Play.Pref("gold"));
		// Item buttons count from 0, so button 2 buys pops_3.
		Assert.Equal(2, Play.Pref("pops_3"));
		Assert.Contains("label=\"2\"", play.Run("show pops_Label_nomber2"));
		Assert.Contains("label=\"4600\"", play.Run("show label_gold"));

		play.Run("tap pops_button_cancel", "tap pops_button_equip2");
		// Slot 1 now holds item 3.
		Assert.Equal(3, Play.Pref("pops_kuang1"));
		Assert.Contains("已装备", play.Run("show pops_label_button_equip2"));
		play.Run("tap pops_container0");                                       // a tap on the slot takes it off
		Assert.Equal(0, Play.Pref("pops_kuang1"));
		Assert.Contains("label=\"装备\"", play.Run("show pops_label_button_equip2"));

		// Half a second in, there is no drag copy yet.
		play.Run("press pops_item_button2", "wait 0.5");
		Assert.False(play.Shows("pops_drag_item2"));
		play.Run("wait 0.6", "release pops_item_button2");                     // a one-second press: the drag copy
		Assert.True(play.Shows("pops_drag_item2"));
		play.Run("drag pops_drag_item2 pops_container0");
		Assert.Equal(3, Play.Pref("pops_kuang1"));
		Assert.Contains("已装备", play.Run("show pops_label_button_equip2"));
		// The dragged copy stays in the slot as its child.
		Assert.Contains("pops_drag_item2(Clone)", play.Run("list pops_container0"));

		play.Run("tap pops_button_buy3", "tap pops_button_add", "tap pops_button_decrease", "tap pops_button_makesure");
		Assert.Equal(3600, Play.Pref("gold"));                                 // one for its listed 1000
	}

	[Fact]
	public void SlotsOpenByLevelAndGoldIsChecked() {
		// At level 4 no slot is open, and 3500 gold is too little for two of item 1.
		Play play = Open("Button_pops", ("level", 4), ("pops_1", 1), ("gold", 3500));
		Assert.False(play.Shows("Anchor_kuang01"));
		play.Run("tap pops_button_equip0");                                    // no slot open: nothing saved
		Assert.Equal(0, Play.Pref("pops_kuang1"));
		play.Run("tap pops_button_buy0", "tap pops_button_add", "tap pops_button_makesure", "wait 0.1");
		Assert.Contains("金币不够", play.Run("show pops_prompt_lanel"));
		Assert.Equal(3500, Play.Pref("gold"));
		Assert.Equal(1, Play.Pref("pops_1"));

		// Level 10 opens two slots, and slot 1 was saved holding item 2.
		play = Open("Button_pops", ("level", 10), ("pops_1", 1), ("pops_2", 1), ("pops_3", 1), ("pops_kuang1", 2));
		Assert.True(play.Shows("Anchor_kuang02"));
		Assert.False(play.Shows("Anchor_kuang03"));
		Assert.Contains("pops_itemPrefab1(Clone)", play.Run("list pops_container0"));  // the saved slot
		play.Run("tap pops_container0");
		Assert.Equal(0, Play.Pref("pops_kuang1"));
		// Three equips fill slot 1, then slot 2, then replace slot 2.
		play.Run("tap pops_button_equip0", "tap pops_button_equip1", "tap pops_button_equip2");
		Assert.Equal(1, Play.Pref("pops_kuang1"));
		Assert.Equal(3, Play.Pref("pops_kuang2"));                             // the last open slot is replaced

		// Level 20 opens a fourth slot.
		play = Open("Button_pops", ("level", 20));
		Assert.True(play.Shows("Anchor_kuang04"));
	}

	[Fact]
	public void TalentIsStrengthenedWithAnEnergyPoint() {
		// Talent 1 is at 2 of its stars, with one energy point to spend.
		Play play = Open("Button_intensify", ("energy", 1), ("intensify_1", 2));
		Assert.Contains("sprite=星星", play.Run("show button_intensify1/star2"));
		Assert.Contains("星星灰", play.Run("show button_intensify1/star3"));
		Assert.Contains("增加15%", play.Run("show label_intensify_1"));
		play.Run("tap button_intensify2", "tap button_strong");
		Assert.Equal(0, Play.Pref("energy"));
		Assert.Equal(1, Play.Pref("intensify_2"));
		Assert.Contains("持续5秒", play.Run("show label_intensify_2"));
		Assert.Contains("sprite=星星", play.Run("show button_intensify2/star1"));
		// The two animations play in turn before the success text appears.
		Assert.True(play.Shows("panel_SpriteAnimator01"));
		play.Run("wait 1.5");
		Assert.True(play.Shows("panel_SpriteAnimator02"));
		play.Run("wait 2.1");
		Assert.Contains("强化成功!", play.Run("show label_makesure"));

		// The point is spent, so a second try is refused and the talent stays as it was.
		play.Run("wait 2", "tap button_intensify2", "tap button_strong");
		Assert.Contains("能量点不足!", play.Run("show label_makesure"));
		Assert.Equal(1, Play.Pref("intensify_2"));

		play = Open("Button_intensify", ("energy", 2), ("intensify_3", 6));   // the button goes at the cap of 7
		play.Run("tap button_intensify3", "tap button_strong", "tap button_strong");
		Assert.Equal((7, 1), (Play.Pref("intensify_3"), Play.Pref("energy")));
	}

	[Fact]
	public void ResetIsFreeThreeTimesThenCostsTenGems() {
		// resettimes 2 makes this the third free reset, and it gives back talent 1's 3 points.
		Play play = Open("Button_intensify", ("energy", 0), ("intensify_1", 3), ("jewel", 15), ("resettimes", 2));
		play.Run("tap button_intensify1", "tap button_reset");
		Assert.Contains("重置成功!", play.Run("show label_makesure"));
		Assert.Equal(3, Play.Pref("energy"));
		Assert.Equal(0, Play.Pref("intensify_1"));
		Assert.Equal(15, Play.Pref("jewel"));
		Assert.Contains("星星灰", play.Run("show button_intensify1/star1"));

		// One point goes back into talent 1, and the wait lets the animations finish before the
		// fourth reset.
		play.Run("wait 2", "tap button_intensify1", "tap button_strong", "wait 5", "tap button_intensify1", "tap button_reset");
		Assert.Equal(5, Play.Pref("jewel"));                                   // the fourth reset is paid
		// With 5 gems, the fifth reset cannot be paid for.
		play.Run("wait 2", "tap button_intensify1", "tap button_strong", "wait 5", "tap button_intensify1", "tap button_reset", "wait 0.5");
		Assert.Equal(1, Play.Pref("intensify_1"));                             // too few gems: the shop
		Assert.True(ShopOpen());
	}

	[Fact]
	public void EveryTenthLevelGrantsOnePointOnce() {
		// Level 20 gives two points on top of the saved 1.
		Open("Button_intensify", ("level", 20), ("energy", 1));
		Assert.Equal(3, Play.Pref("energy"));
		// A restart on the same save grants nothing more.
		new GameHost(EngineHost.PrefsPath).Run("wait 3");
		Assert.Equal(3, Play.Pref("energy"));
	}

	[Fact]
	public void BoostsAreBoughtForGems() {
		Play play = Open("Button_addition", ("level", 5), ("jewel", 160));
		// The HP boost costs 50 gems: 160 - 50 = 110.
		play.Run("tap button_addition1", "tap button_makesure");
		Assert.Contains("购买成功", play.Run("show prompt_lanel"));
		Assert.Equal(110, Play.Pref("jewel"));
		Assert.Equal(1, Play.Pref("addition_1"));
		Assert.Contains("100点", play.Run("show label_line1"));
		Assert.Contains("label=\"240\"", play.Run("show label_hp"));
		Assert.Contains("label=\"110\"", play.Run("show label_jewel"));
		play.Run("tap button_addition2", "tap button_makesure", "tap button_addition3", "tap button_makesure");
		// The other two boosts cost 50 each, leaving 10, and give 5 battles apiece.
		Assert.Equal(10, Play.Pref("jewel"));
		Assert.Equal(5, Play.Pref("addition_3time"));
		Assert.Equal(5, Play.Pref("addition_2time"));
		Assert.Contains("50%(5)场", play.Run("show label_line2"));
		Assert.Contains("50%(5)场", play.Run("show label_line3"));
		// 10 gems cannot pay for another, so the shop opens instead.
		play.Run("tap button_addition2", "tap button_makesure", "wait 0.5");
		Assert.True(ShopOpen());
		Assert.Equal(10, Play.Pref("jewel"));
	}

	[Fact]
	public void HpBoostStopsAtTen() {
		Play play = Open("Button_addition", ("addition_1", 10));
		// At the cap of 10, the buy is refused and no gems are taken.
		play.Run("tap button_addition1", "tap button_makesure");
		Assert.Contains("只能购买10次", play.Run("show prompt_lanel"));
		Assert.Equal(50, Play.Pref("jewel"));
		Assert.Equal(10, Play.Pref("addition_1"));
	}

	[Fact]
	public void MaterialsAreBoughtForGoldAndTheMetalForGems() {
		Play play = Open("Button_material", ("jewel", 250));
		// Three of material 4 at 2000 gold apiece comes to more than the 5000 held.
		play.Run("tap button_material_4", "tap panel_makesure/button_add", "tap panel_makesure/button_add", "tap button_buy");
		Assert.Contains("金币不足,购买失败", play.Run("show label_status"));
		Assert.Equal(5000, Play.Pref("gold"));
		play.Run("tap panel_makesure/button_decrease", "tap button_buy");
		Assert.Contains("购买成功", play.Run("show label_status"));
		// Two for 4000.
		Assert.Equal(1000, Play.Pref("gold"));
		Assert.Equal(2, Play.Pref("material_4"));
		Assert.Contains("x2", play.Run("show label_material_4"));

		// Three of the metal at 50 gems each: 250 - 150 = 100.
		play.Run("tap button_material_6", "tap panel_metal/button_add", "tap panel_metal/button_add", "tap panel_metal/button_makesure");
		Assert.Equal(100, Play.Pref("jewel"));
		Assert.Equal(3, Play.Pref("material_6"));                              // the count paid for
		play.Run("wait 2", "tap button_material_6", "tap panel_metal/button_makesure");
		Assert.Equal((50, 4), (Play.Pref("jewel"), Play.Pref("material_6")));   // the count shown again at 1, for 50
		// Two for 100 with only 50 gems left opens the shop.
		play.Run("wait 2", "tap button_material_6", "tap panel_metal/button_add", "tap panel_metal/button_makesure", "wait 0.5");
		Assert.True(ShopOpen());
		Assert.Equal(4, Play.Pref("material_6"));
		play.Run("tap panel_metal/button_cancel", "tap button_material_6");    // cancelled: back to 1 for 50
		Assert.Contains("label=\"50点券\"", play.Run("show panel_metal/label_price"));
		play.Run("tap panel_metal/button_makesure");
		// 50 - 50 leaves 0 gems and a fifth metal.
		Assert.Equal((0, 5), (Play.Pref("jewel"), Play.Pref("material_6")));
	}
}
