/*
 * Builds the Main scene's UI in code and attaches the menu scripts to it. Register stores the
 * notice-item prefab in a static field, registers two created audio clips and the scene builder;
 * Build must run later, because BuildNotices reads that field. Build works top to bottom: top bar,
 * center figure, bottom menu, settings, character sheet and MainControl, then bag, gifts, notices,
 * friends and shop. The tutorial is built last because it finds objects from the other builders by
 * name and receives the shop tweener. TabPanels switches the bag's tab panels when their buttons
 * are tapped.
 */
using UnityEngine;
using static SceneKit;

// The Main scene: menu, character sheet, bag (talents, materials, boosts), gift packs, notices,
// friends, shop and the menu tutorial. Slide-in panels stay active (their scripts wake at load) and
// move on screen through a TweenPosition that their buttons play.
// Weapon part (MainScene.Weapons.cs): BuildWeapons(bag) makes "panel_weapon" and "panel_pops", the
// bag's first and third tabs (TabPanels hides all tabs but panel_weapon at Start, after every Awake
// and before the tabs' Start, as NGUI's toggles do: tap Button_pops to reach the items).
// The tutorial lifts weapon_item_buttons0, weapon_button_leftbottom, weapon_label_title,
// weapon_button_upgrade, weapon_panel_makesure and pops_button_buy0 from that part.
public static partial class MainScene {

	/// <summary>
	/// Set in Register and read by BuildNotices; it stays null if Build runs without Register.
	/// </summary>
	static GameObject noticeItem;

	public static void Register() {
		noticeItem = Prefab("NoticeItem", g => {
			UILabel title = Label(g, "label_title"), content = Label(g, "label_content");
			Add<NoticeItem>(g, n => { n.label_title = title; n.label_content = content; });
		});
		// Both clips are mono at 44100 Hz: 44100 × 60 samples make this one a minute long, and the
		// next has 44100 samples, one second.
		EngineHost.RegisterResource("Music/Menu", AudioClip.Create("Menu", 44100 * 60, 1, 44100, false, false));
		EngineHost.RegisterResource("Sound/Complete", AudioClip.Create("Complete", 44100, 1, 44100, false, false));
		EngineHost.RegisterScene("Main", Build);
	}

	// A panel below the screen that its open button slides in and its close button slides out.
	static GameObject Panel(GameObject root, string name, GameObject open, string close = null) {
		GameObject panel = Obj(name, root);
		// The open and close buttons play the same tweener in opposite directions, so opening and
		// closing any number of times ends at the same two positions.
		UITweener tween = Slide(panel, 0.3f);
		OnClick(open, tween.PlayForward);
		// With close left null the button name comes from the panel name, e.g. "panel_setting"
		// gives "Button_close_setting"; BuildBag passes "Button_close_" because the tutorial looks
		// that name up under panel_bag.
		OnClick(Button(panel, close ?? name.Replace("panel_", "Button_close_"), "关闭", true), tween.PlayReverse);
		return panel;
	}

	/// <summary>
	/// Returns one entry per object in the same order; an entry is null where the object has no
	/// UISprite.
	/// </summary>
	static UISprite[] Sprites(GameObject[] objs) => Each(objs.Length, i => objs[i].GetComponent<UISprite>());

	// First object of that name at any depth below root, active or not.
	static GameObject Named(GameObject root, string name) {
		// Searches depth first: each child is compared and then its whole subtree is searched
		// before the next sibling, so a match deep under an earlier child wins over a later child
		// of that name.
		foreach (Transform t in root.transform) {
			GameObject found = t.name == name ? t.gameObject : Named(t.gameObject, name);
			if (found != null) return found;
		}
		return null;
	}

	static void Build() {
		GameObject root = Obj("UI Root");
		Add<SZUIDynamicFontProblemFix>(Obj("SZUIDynamicFontProblemFix"), f => {
			f.font = new Font("中文");
			f.text = new TextAsset("声音开启关闭体力不足购买成功失败强化重置能量点宝石金币");
		});

		GameObject top = Obj("Anchor_top", root, 0, 300);
		UISprite head = Sprite(top, "sprite_head_main", "男头像");
		UILabel nickname = Label(top, "label_nickname"), level = Label(top, "label_level");
		UISlider lv = Slider(top, "slider_lv");
		GameObject jewel = Button(top, "Button_jewel", "宝石", true), gold = Button(top, "Button_gold", "金币", true);
		UILabel labelJewel = Label(jewel, "label_jewel"), labelGold = Label(gold, "label_gold");
		GameObject gift = Button(top, "button_gift", "礼包", true);
		// The gift button fades to alpha 0.3 over one second; MainControl receives this tweener as
		// Tweener_gift.
		UITweener giftTween = Tween<TweenAlpha>(gift, 1f, t => t.to = 0.3f);

		GameObject center = Obj("Anchor_center", root);
		GameObject person = Button(center, "button_person");
		UISprite spritePerson = Sprite(person, "sprite_person");
		GameObject prompt = Obj("panel_prompt", center);
		UILabel promptLabel = Label(prompt, "prompt_lanel");
		prompt.SetActive(false);

		GameObject bottom = Obj("panel_bottom", root, 0, -300);
		GameObject model1 = Button(bottom, "button_model1", "无尽模式"), model2 = Button(bottom, "button_model2", "闯关模式");
		string[] menu = { "Button_bag", "Button_characters", "Button_friend", "Button_notice", "Button_setting" };
		// Substring(7) drops the seven characters of "Button_", so "Button_bag" passes "bag";
		// later code reaches the buttons by index (0 bag, 1 characters, 2 friend, 3 notice, 4
		// setting), so the order here matters.
		GameObject[] menuButtons = Each(menu.Length, i => Button(bottom, menu[i], menu[i].Substring(7), true));

		GameObject setting = Panel(root, "panel_setting", menuButtons[4]);
		GameObject music = Button(setting, "button_music"), exit = Button(setting, "button_exit", "退出");
		UILabel labelMusic = Label(music, "label_music");

		// Runs before MainControl is added because MainControl's sprite_people is the figure this
		// returns.
		UISprite people = BuildCharacters(root, menuButtons[1]);
		Add<MainControl>(root, m => {
			m.label_nickname = nickname; m.label_level = level; m.label_jewel = labelJewel; m.label_gold = labelGold;
			m.sprite_head_main = head; m.slider_lv = lv; m.sprite_person = spritePerson; m.button_person = person;
			m.button_exit = exit; m.sprite_people = people; m.panel_prompt = prompt;
			m.prompt_lanel = promptLabel; m.button_model1 = model1; m.button_model2 = model2; m.button_music = music;
			m.label_music = labelMusic; m.button_gift = gift; m.Tweener_gift = giftTween;
		});

		GameObject[] tabs = BuildBag(root, menuButtons[0]);
		BuildGifts(root, gift);
		BuildNotices(root, menuButtons[3]);
		BuildFriends(root, menuButtons[2]);
		// The tutorial is built after every other panel because its Named lookups find only
		// objects that already exist and would return null otherwise.
		UITweener shop = BuildShop(root, jewel, gold);
		BuildGuide(root, menuButtons[0], tabs, model2, shop);
	}

	// Returns the sheet's figure (MainControl's sprite_people).
	static UISprite BuildCharacters(GameObject root, GameObject open) {
		GameObject p = Panel(root, "panel_characters", open);
		UISprite figure = Sprite(p, "sprite_people");
		// The order of these names fixes the indexes of l used below, e.g. l[3] is
		// label_slider_exp.
		string[] names = { "label_nickname", "label_level", "label_hp", "label_slider_exp", "label_atn", "label_attack_s", "label_harm_s", "label_spd" };
		UILabel[] l = Each(names.Length, i => Label(p, names[i]));
		UISlider exp = Slider(p, "slider_exp");
		Add<CharactersContorl>(p, c => {
			c.label_nickname = l[0]; c.label_level = l[1]; c.label_hp = l[2]; c.label_slider_exp = l[3]; c.slider_exp = exp;
			c.label_atn = l[4]; c.label_attack_s = l[5]; c.label_harm_s = l[6]; c.label_spd = l[7];
		});
		GameObject play = Button(p, "button_01", "动画");
		tk2dSpriteAnimator anim = Add<tk2dSpriteAnimator>(Obj("anim", p));
		Add<OnClickPlaySpriteAnimator>(p, o => { o.anim = anim; o.button_01 = play; });
		return figure;
	}

	// The bag and its five tabs (weapons and items from BuildWeapons; talents, materials, boosts);
	// returns the tab buttons.
	static GameObject[] BuildBag(GameObject root, GameObject open) {
		// The close button is named "Button_close_" rather than the derived "Button_close_bag"
		// because BuildGuide looks for "panel_bag/Button_close_".
		GameObject bag = Panel(root, "panel_bag", open, "Button_close_");
		TabPanels tabPanels = Add<TabPanels>(bag);
		// BuildWeapons must run before the loop so that Child finds panel_weapon and panel_pops;
		// the other three panels do not exist yet and are created by Obj.
		BuildWeapons(bag);
		string[] names = { "weapon", "intensify", "pops", "material", "addition" };
		string[] texts = { "武器", "天赋", "道具", "材料", "加成" };
		GameObject[] tabs = new GameObject[5], panels = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// Every tab button gets the same sprite name; BagControl receives their UISprites
			// through Sprites(tabs).
			tabs[i] = Button(bag, "Button_" + names[i], "好友申请_顶栏灰色", true);
			Label(tabs[i], "Label_" + names[i], texts[i]);
			panels[i] = Child(bag, "panel_" + names[i]) ?? Obj("panel_" + names[i], bag);
		}
		Add<BagControl>(bag, b => { b.tab_buttons = tabs; b.sprite_tab = Sprites(tabs); });
		// tabs[i] and panels[i] pair by index, so the tab button at index i shows the panel at
		// index i.
		tabPanels.tabs = tabs;
		tabPanels.panels = panels;
		BuildIntensify(panels[1]);
		// The weapons panel (panels[0]) is passed on so MaterialControl and AdditionControl
		// receive it as panel_weapon.
		BuildMaterials(panels[3], panels[0]);
		BuildAdditions(panels[4], panels[0]);
		return tabs;
	}

	static void BuildIntensify(GameObject p) {
		string[] colours = { "红", "蓝", "绿" };
		GameObject[] tracks = Each(3, t => Button(p, "button_intensify" + (t + 1), colours[t]));
		UILabel[] labels = Each(3, t => Label(p, "label_intensify_" + (t + 1)));
		// Three tracks of seven stars each, all starting on the gray star sprite; stars[t][j] is
		// star j + 1 of track t + 1.
		UISprite[][] stars = Each(3, t => Each(7, j => Sprite(tracks[t], "star" + (j + 1), "星星灰")));
		GameObject strong = Button(p, "button_strong", "强化"), reset = Button(p, "button_reset", "重置");
		UISprite sprite = Sprite(p, "sprite");
		UILabel used = Label(p, "label_used"), remain = Label(p, "label_remain");
		GameObject sure = Obj("panel_makesure", p);
		UILabel sureLabel = Label(sure, "label_makesure");
		GameObject anim01 = Obj("panel_SpriteAnimator01", p), anim02 = Obj("panel_SpriteAnimator02", p);
		tk2dSpriteAnimator a1 = Add<tk2dSpriteAnimator>(Obj("anim1", anim01)), a2 = Add<tk2dSpriteAnimator>(Obj("anim2", anim02));
		GameObject back = Sprite(p, "sprite_back", "能量背景").gameObject;
		sure.SetActive(false);
		anim01.SetActive(false);
		anim02.SetActive(false);
		Add<IntensifyControl>(p, c => {
			c.buttons = tracks; c.label_intensify_1 = labels[0]; c.label_intensify_2 = labels[1]; c.label_intensify_3 = labels[2];
			c.star_1 = stars[0]; c.star_2 = stars[1]; c.star_3 = stars[2]; c.button_strong = strong; c.button_reset = reset;
			c.sprite = sprite; c.label_used = used; c.label_remain = remain; c.panel_makesure = sure; c.label_makesure = sureLabel;
			c.panel_SpriteAnimator01 = anim01; c.sprite_back = back; c.panel_SpriteAnimator02 = anim02; c.anim1 = a1; c.anim2 = a2;
		});
	}

	// Five materials for gold (buttons in the order material_1, 4, 2, 5, 3, each showing its own
	// count) and the mystery metal (material_6) for gems.
	static void BuildMaterials(GameObject p, GameObject weapons) {
		// buttons[i] follows display order, while counts and sprites are stored at key − 1: for i
		// = 1 the button is button_material_4 and its label lands in counts[3].
		int[] keys = { 1, 4, 2, 5, 3 };
		string[] stuff = { "强化金属", "晶合金", "秘银", "陨铁", "巫师之心" };
		GameObject[] buttons = new GameObject[5];
		UILabel[] counts = new UILabel[6];
		UISprite[] sprites = new UISprite[6];
		for (int i = 0; i < 5; i++) {
			buttons[i] = Button(p, "button_material_" + keys[i], stuff[i]);
			counts[keys[i] - 1] = Label(buttons[i], "label_material_" + keys[i]);
			sprites[keys[i] - 1] = buttons[i].GetComponent<UISprite>();
		}
		// The mystery metal takes the sixth slot, index 5, in counts and sprites.
		GameObject metal = Button(p, "button_material_6", "神秘金属", true);
		counts[5] = Label(metal, "label_material_6");
		sprites[5] = metal.GetComponent<UISprite>();

		GameObject sure = Obj("panel_makesure", p);
		UILabel[] sureLabels = { Label(sure, "label_status"), Label(sure, "label_gold"), Label(sure, "label_count"), Label(sure, "label_price") };
		GameObject[] sureButtons = { Button(sure, "button_close", "关闭"), Button(sure, "button_add", "加"), Button(sure, "button_decrease", "减"), Button(sure, "button_buy", "购买") };
		UISprite material = Sprite(sure, "sprite_material");
		sure.SetActive(false);
		Add<NewMaterialControl>(p, c => {
			// NewMaterialControl receives the five gold materials' labels in material-number order
			// (material_1 to material_5), not in the display order of buttons.
			c.buttons = buttons; c.lable_number = new[] { counts[0], counts[1], counts[2], counts[3], counts[4] };
			c.panel_makesure = sure; c.lable_makesure = sureLabels; c.button_makesure = sureButtons; c.sprite_material = material;
		});

		GameObject dialog = Obj("panel_metal", p);
		// This dialog is opened directly by the metal button; MaterialControl receives all six
		// counts and sprites.
		OnClick(metal, () => dialog.SetActive(true));
		GameObject yes = Button(dialog, "button_makesure", "购买"), no = Button(dialog, "button_cancel", "取消");
		GameObject minus = Button(dialog, "button_decrease", "减"), plus = Button(dialog, "button_add", "加");
		UILabel tip = Label(dialog, "Label_prompt"), title = Label(dialog, "Label", "确认购买 ?");
		UILabel content = Label(dialog, "Label_content", "未知的神秘金属，传说中神器的锻造中都会添加这种金属");
		UILabel price = Label(dialog, "label_price", "50点券"), count = Label(dialog, "label_count", "1");
		dialog.SetActive(false);
		Add<MaterialControl>(p, c => {
			c.label_nomber = counts; c.mater_sprite = sprites; c.panel_makesure = dialog; c.button_makesure = yes;
			c.button_cancel = no; c.Label_prompt = tip; c.Label = title; c.Label_content = content; c.label_price = price;
			c.button_decrease = minus; c.button_add = plus; c.label_count = count; c.panel_weapon = weapons; c.panel_material = p;
		});
	}

	// Boosts: 100 HP, gold, experience.
	static void BuildAdditions(GameObject p, GameObject weapons) {
		GameObject[] buttons = Each(3, i => Button(p, "button_addition" + (i + 1)));
		UILabel[] lines = { Label(p, "label_line1"), Label(p, "label_line2"), Label(p, "label_line3") };
		GameObject sure = Obj("panel_makesure", p);
		GameObject yes = Button(sure, "button_makesure", "确认"), no = Button(sure, "button_cancel", "取消");
		UILabel what = Label(sure, "label_makesure"), price = Label(sure, "label_price"), title = Label(sure, "Label", "确认购买 ?");
		GameObject prompt = Obj("panel_prompt", p);
		UILabel promptLabel = Label(prompt, "prompt_lanel");
		sure.SetActive(false);
		prompt.SetActive(false);
		Add<AdditionControl>(p, c => {
			c.button_addition = buttons; c.label_line1 = lines[0]; c.label_line2 = lines[1]; c.label_line3 = lines[2];
			c.panel_makesure = sure; c.button_makesure = yes; c.button_cancel = no; c.label_makesure = what;
			c.label_price = price; c.Label = title; c.panel_weapon = weapons; c.panel_addition = p;
			c.panel_prompt = prompt; c.prompt_lanel = promptLabel;
		});
	}

	static void BuildGifts(GameObject root, GameObject open) {
		GameObject p = Panel(root, "panel_giftpack", open);
		// Four gift buttons, each named and given a sprite from i + 1 (button_gift1 with lph1 up
		// to button_gift4 with lph4).
		GameObject[] packs = Each(4, i => Button(p, "button_gift" + (i + 1), "lph" + (i + 1)));
		GameObject detail = Obj("panel_gift", p);
		UILabel[] labels = { Label(detail, "label_tips"), Label(detail, "label_name"), Label(detail, "label_content"), Label(detail, "label_price") };
		UISprite picture = Sprite(detail, "sprite_gift");
		GameObject buy = Button(detail, "button_buy", "购买");
		// The close button hides only the detail view; the gift panel itself stays open until its
		// own close button slides it out.
		OnClick(Button(detail, "button_close_gift", "关闭", true), () => detail.SetActive(false));
		detail.SetActive(false);
		Add<GiftControl>(p, g => { g.button_gift = packs; g.panel_gift = detail; g.label_gift = labels; g.sprite_gift = picture; g.button_buy = buy; });
	}

	static void BuildNotices(GameObject root, GameObject open) {
		GameObject p = Panel(root, "panel_notice", open);
		// One notice per line, each row 120 high.
		UIGrid grid = Add<UIGrid>(Obj("Grid", p), g => { g.maxPerLine = 1; g.cellHeight = 120; });
		// The item prefab is the one Register created; it is null if Register has not run.
		Add<NoticeControl>(p, n => { n.listGrid = grid; n.itemPrefab = noticeItem; });
	}

	static void BuildFriends(GameObject root, GameObject open) {
		GameObject p = Panel(root, "panel_friend", open);
		UISprite background = Sprite(p, "backgroud");
		GameObject[] tabs = Each(3, i => Button(p, "tab_button" + (i + 1), "好友申请_顶栏灰色"));
		GameObject delete = Button(p, "button_mainDelete", "删除"), back = Button(p, "button_mainBack", "返回");
		// Back and each row's delete button start hidden; only the main delete button shows at
		// first.
		back.SetActive(false);
		GameObject[] rows = new GameObject[3], deletes = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject row = Obj("friend" + (i + 1), p);
			rows[i] = Sprite(row, "info", "好友").gameObject;
			deletes[i] = Button(row, "button_delete", "删除");
			deletes[i].SetActive(false);
		}
		Add<FriendControl>(p, f => {
			f.backgroud = background; f.sprite_tab = Sprites(tabs); f.tab_buttons = tabs;
			f.button_mainDelete = delete; f.button_mainBack = back; f.gameobject = rows; f.button_delete = deletes;
		});
	}

	// The jewel and gold shop; NotEnoughJewel opens it on the jewel page.
	static UITweener BuildShop(GameObject root, GameObject jewel, GameObject gold) {
		// The shop is not made with Panel because two buttons open it, each choosing which page to
		// show.
		GameObject shop = Obj("Panel_jewel+gold", root);
		UITweener tween = Slide(shop, 0.3f);
		GameObject pageJewel = Obj("panel_jewel", shop), pageGold = Obj("panel_gold", shop);
		pageGold.SetActive(false);
		// Each opening button shows its own page and hides the other, so the last button tapped
		// decides the page.
		OnClick(jewel, () => { tween.PlayForward(); pageJewel.SetActive(true); pageGold.SetActive(false); });
		OnClick(gold, () => { tween.PlayForward(); pageJewel.SetActive(false); pageGold.SetActive(true); });
		OnClick(Button(shop, "Button_close_shop", "关闭", true), tween.PlayReverse);
		Add<NotEnoughJewel>(shop, n => { n.tweener_NotEnoughJewel = tween; n.panel_jewel = pageJewel; n.panel_gold = pageGold; });
		return tween;
	}

	// The menu tutorial: overlays step_0..step_13 and the objects each step lifts above them.
	static void BuildGuide(GameObject root, GameObject bagButton, GameObject[] tabs, GameObject model2, UITweener shop) {
		GameObject guide = Obj("Guide", root);
		// The number of hints sets the number of steps (14); hint 6 is empty because step 6
		// carries its own tip labels and next button.
		string[] hints = { "欢迎来到游戏! 点击继续", "打开背包", "选择武器", "点击强化", "确认强化", "打开道具", "",
			"打开天赋", "打开材料", "打开加成", "关闭背包", "进入闯关模式", "新手奖励: 50宝石, 1000金币, 点击领取", "去商城看看吧" };
		GameObject[] steps = new GameObject[hints.Length];
		for (int i = 0; i < steps.Length; i++) {
			steps[i] = Button(guide, "step_" + i, "引导遮罩");
			Label(steps[i], "Label_step" + i, hints[i]);
			// Only step_0 is active at first.
			if (i > 0) steps[i].SetActive(false);
		}
		GameObject next = Button(steps[6], "guide_next", "知道了");
		GameObject tipBuy = Label(steps[6], "guide_tip_buy", "点击购买道具").gameObject;
		GameObject tipDrag = Label(steps[6], "guide_tip_drag", "长按道具拖到道具栏").gameObject;
		tipDrag.SetActive(false);
		GameObject toShop = Button(steps[13], "guide_shop", "商城");
		// NewGuideControl receives these 19 objects by position, so the order must match what that
		// script reads; an entry is null where Named found no object.
		GameObject[] objs = { bagButton, Named(root, "weapon_item_buttons0"), Named(root, "weapon_button_leftbottom"), Named(root, "weapon_label_title"),
			Named(root, "weapon_button_upgrade"), Named(root, "weapon_panel_makesure"), tabs[2], next, Named(root, "pops_button_buy0"),
			tabs[1], tabs[3], tabs[4], Child(root, "panel_bag/Button_close_"), model2, guide, toShop, steps[13], tipBuy, tipDrag };
		Add<NewGuideControl>(guide, g => { g.steps = steps; g.objs = objs; g.tweener_Shop = shop; });
	}
}

// NGUI's toggled tab panels: at Start only the first stays on; each tab's button shows its own.
public class TabPanels : MonoBehaviour {
	/// <summary>
	/// tabs[i] pairs with panels[i]; panels must have at least as many entries as tabs.
	/// </summary>
	public GameObject[] tabs, panels;

	void Start() {
		for (int i = 0; i < tabs.Length; i++) {
			// The panel is copied into a local so each closure keeps its own panel; capturing the
			// loop variable i would leave every closure with i equal to tabs.Length after the
			// loop.
			GameObject panel = panels[i];
			// Each tab needs a UIButton component, since its onClick list is read here.
			EventDelegate.Add(tabs[i].GetComponent<UIButton>().onClick, () => Show(panel));
		}
		// Only the first panel stays active at Start, whatever was active before.
		Show(panels[0]);
	}

	void Show(GameObject panel) {
		// Activates only the given panel and deactivates every other one; a panel not in the array
		// leaves all of them hidden.
		foreach (GameObject p in panels) p.SetActive(p == panel);
	}
}
