/*
 * Builds the bag's weapon panel and item panel under the object it is given. Each local builder
 * first creates the named children, hiding the ones that start closed, then adds the panel scripts
 * and fills their fields from those objects in its Add callbacks. Several objects are handed to
 * more than one script: the unlock, buy and upgrade buttons go to WeaponControl and to
 * WeaponUnclok, WeaponBuy and WeaponUpgrade, and the equipped-weapon sprite goes to PopsControl
 * and NewPopsControl. MainScene.BuildBag and the tutorial then find some of these objects again by
 * their names.
 */
using UnityEngine;
using static SceneKit;

// Main scene, weapon and item panels: weapons (unlock, buy, equip, stats, timed upgrades) and items
// (buy, quick slots by tap or drag). Names are the scripts' field names with a panel prefix.
public static partial class MainScene {

	static void BuildWeapons(GameObject bag) {
		// BuildBag looks up "panel_weapon" and "panel_pops" by name after this call and creates
		// plain panels only for tab names it cannot find, so these names must stay as they are.
		BuildWeaponPanel(Obj("panel_weapon", bag));
		BuildPopsPanel(Obj("panel_pops", bag));

		// Deactivates the object and hands back the same object, so an object can be created and
		// hidden in one expression.
		static GameObject Hidden(GameObject go) {
			go.SetActive(false);
			return go;
		}

		static void BuildWeaponPanel(GameObject p) {
			// The three arrays share one index: acts[i] and times[i] are children of cells[i], one
			// cell per weapon slot 0 to 8.
			GameObject[] cells = Each(9, i => Button(p, "weapon_item_buttons" + i));
			GameObject[] acts = Each(9, i => Button(cells[i], "weapon_buttons" + i));
			UILabel[] times = Each(9, i => Label(cells[i], "weapon_label_time" + i));
			int[] recommended = {2, 4, 5, 7}; // "recommended" marks on weapons 3, 5, 6, 8
			GameObject leftbottom = Hidden(Button(p, "weapon_button_leftbottom"));
			GameObject makesure = Hidden(Obj("weapon_panel_makesure", p));
			GameObject panel2 = Hidden(Obj("weapon_panel_2", p));
			GameObject prompt = Hidden(Obj("weapon_panel_prompt", p));
			// These three buttons are children of makesure, so each one shows only when makesure
			// is active and its own flag is also on.
			GameObject unclok = Hidden(Button(makesure, "weapon_button_unclok"));
			GameObject buy = Hidden(Button(makesure, "weapon_button_buy"));
			GameObject upgrade = Hidden(Button(makesure, "weapon_button_upgrade"));
			UILabel timeLabel = Label(leftbottom, "weapon_timeLabel");

			Add<WeaponControl>(p, c => {
				c.item_buttons = cells;
				c.buttons = acts;
				c.button_leftbottom = leftbottom;
				c.label_button_leftbottom = Label(leftbottom, "weapon_label_button_leftbottom", "强化");
				c.panel_makesure = makesure;
				c.sprite_weapon = Sprite(makesure, "weapon_sprite_weapon");
				c.label_makesure = Each(11, i => Label(makesure, "weapon_label_makesure" + i));
				c.button_no = Button(makesure, "weapon_button_no");
				c.button_unclok = unclok;
				c.button_buy = buy;
				c.button_upgrade = upgrade;
				c.panel_prompt = prompt;
				c.prompt_lanel = Label(prompt, "weapon_prompt_lanel");
				c.panel_2 = panel2;
				c.button_yes2 = Button(panel2, "weapon_button_yes2");
			});
			// unclok, buy and upgrade are the same objects given to WeaponControl above, so the
			// two scripts share each button.
			Add<WeaponUnclok>(p, c => c.button_unlock = unclok);
			Add<WeaponBuy>(p, c => c.button_buy = buy);
			Add<WeaponUpgrade>(p, c => {
				c.button_upgrade = upgrade;
				c.timeLabel = timeLabel;
				c.label_time = times;
				// Each Timepiece sits on its own time label's object and writes to that label;
				// timers[i] matches label_time[i].
				c.timers = Each(9, i => Add<Timepiece>(times[i].gameObject, t => t.label = times[i]));
			});
			Add<WeaponDataControl>(p, c => {
				c.label_items = Each(9, i => Label(acts[i], "weapon_label_items" + i));
				// Reads the UISprite already on each cell instead of creating a new sprite.
				c.sprite_kuang = Each(9, i => cells[i].GetComponent<UISprite>());
				c.label_title = Label(p, "weapon_label_title");
				c.label_now = Each(3, i => Label(p, "weapon_label_now" + i));
				c.label_next = Each(3, i => Label(p, "weapon_label_next" + i));
				c.sprite_tuijian = Each(4, i => Sprite(cells[recommended[i]], "weapon_sprite_tuijian" + i).gameObject);
			});
		}

		static void BuildPopsPanel(GameObject p) {
			UISprite weaponEquip = Sprite(p, "pops_weapon_equip");
			GameObject[] locks = Each(4, i => Sprite(p, "pops_sprite_lock" + i).gameObject);
			// The anchors are named Anchor_kuang01 to Anchor_kuang04 from i + 1, start hidden, and
			// each holds one quick slot.
			GameObject[] anchors = Each(4, i => Hidden(Obj("Anchor_kuang0" + (i + 1), p)));
			GameObject[] slots = Each(4, i => Button(anchors[i], "pops_container" + i));
			GameObject list = Obj("pops_list", Obj("Anchor_right", p));
			// Drop containers go on the list and on every slot, so a drag can end either in a
			// quick slot or back in the list.
			Add<UIDragDropContainer>(list);
			foreach (GameObject slot in slots) Add<UIDragDropContainer>(slot);
			GameObject[] items = Each(10, i => Button(list, "pops_item_button" + i));
			GameObject[] equips = Each(10, i => Button(items[i], "pops_button_equip" + i));
			GameObject makesure = Hidden(Obj("pops_panel_makesure", p));
			GameObject price = Obj("pops_panel_price", makesure);
			GameObject prompt = Hidden(Obj("pops_panel_prompt", p));

			Add<PopsControl>(p, c => {
				c.button_buy = Each(10, i => Button(items[i], "pops_button_buy" + i));
				c.label_button_equip = Each(10, i => Label(equips[i], "pops_label_button_equip" + i, "装备"));
				c.Label_nomber = Each(10, i => Label(items[i], "pops_Label_nomber" + i, "0"));
				c.sprite_lock = locks;
				c.weapon_equip = weaponEquip;
				c.anchor_kuang = anchors;
				// listGrid and container get the same slots array, so both fields refer to the
				// four quick slots.
				c.listGrid = slots;
				c.container = slots;
				// No collider: a tap on a filled slot reaches the slot (PopsControl takes the item off).
				c.itemPrefab = Each(10, i => Prefab("pops_itemPrefab" + i, go => {
					Add<UISprite>(go);
					Add<DragControl>(go, d => d.item_index = i + 1);
				}));
				c.panel_makesure = makesure;
				c.Label = Label(makesure, "pops_Label", "确认购买 ?");
				c.Label_content = Label(makesure, "pops_Label_content");
				c.button_makesure = Button(makesure, "pops_button_makesure");
				c.button_cancel = Button(makesure, "pops_button_cancel");
				c.panel_price = price;
				c.label_price = Label(price, "pops_label_price");
				c.label_count = Label(price, "pops_label_count", "1");
				c.button_decrease = Button(price, "pops_button_decrease");
				c.button_add = Button(price, "pops_button_add");
				c.panel_prompt = prompt;
				c.prompt_lanel = Label(prompt, "pops_prompt_lanel");
			});
			Add<PopsControl2>(p, c => {
				c.item_button = items;
				c.button_equip = equips;
				c.item_sprite = Each(10, i => Sprite(items[i], "pops_item_sprite" + i).gameObject);
				// These drag handles start hidden and set cloneOnDrag, unlike the prefab items;
				// drag_item[i] belongs to item i with index i + 1.
				c.drag_item = Each(10, i => {
					GameObject d = Hidden(Button(items[i], "pops_drag_item" + i));
					Add<DragControl>(d, x => { x.item_index = i + 1; x.cloneOnDrag = true; });
					return d;
				});
				c.label_title = Label(p, "pops_label_title");
				c.label_text = Label(p, "pops_label_text");
			});
			// NewPopsControl gets the same equipped-weapon sprite as PopsControl.
			Add<NewPopsControl>(p, c => c.weapon_equip = weaponEquip);
		}
	}
}
