/*
 * Registers the Guide2 tutorial prefab, whose second step starts hidden, and the Chapters scene
 * builder. Build lays out the stage buttons in pages, adds the arrows, the drag area, the info
 * panel sliding up from below, the hidden lock panel and the back button, then hands all of them
 * to ChapterControl.
 */
using UnityEngine;
using static SceneKit;

// The chapter map: 60 stage buttons on 5 scrolling pages, the stage info panel, the paid lock
// and the map's tutorial.
public static class ChaptersScene {

	static GameObject guide;

	public static void Register() {
		guide = Prefab("Guide2", g => {
			GameObject step5 = Obj("step_5", g);
			Sprite(step5, "Sprite_hand", "手");
			Label(step5, "Label_step5", "点击进入第一关");
			GameObject step6 = Obj("step_6", g);
			Sprite(step6, "Sprite_hand", "手");
			Label(step6, "Label_step6", "点击开始游戏");
			step6.SetActive(false);
			Add<GuideControl2>(g, c => { c.step_5 = step5; c.step_6 = step6; });
		});
		EngineHost.RegisterScene("Chapters", Build);
	}

	static void Build() {
		GameObject root = Obj("UI Root");
		GameObject panel = Obj("Panel_chapters", root);
		GameObject stages = Obj("Stages", panel);
		GameObject[] buttons = Each(60, i => {
			GameObject b = Button(stages, "Stage_" + (i + 1), "点3");
			// Twelve buttons per page in 4 columns and 3 rows, pages 600 apart: i = 13 sits on
			// page 1, column 1, row 0, at (530, 150).
			b.transform.localPosition = new Vector3(i / 12 * 600 + i % 4 * 140 - 210, 150 - i % 12 / 4 * 150, 0);
			UISprite[] stars = Each(3, j => Sprite(b, "star" + (j + 1), "星星灰"));
			Add<StageStar>(b, s => { s.stage_number = i + 1; s.sprite_star = stars; });
			return b;
		});
		UIButton left = Button(panel, "Button_left", "左箭头", true).GetComponent<UIButton>();
		UIButton right = Button(panel, "Button_right", "右箭头", true).GetComponent<UIButton>();
		// The left arrow starts hidden, because the map opens on the first page.
		left.gameObject.SetActive(false);
		UILabel chapter = Label(panel, "Label_chapter", "哥布林区域");
		Tween<TweenPosition>(stages, 0.3f);
		Add<SimpleScrollView>(stages, v => {
			v.label_chapter = chapter; v.scrollLeft = left; v.scrollRight = right;
			// Five pages and padding -600 match the 600-unit page spacing of the buttons.
			v.pageCount = 5; v.padding = -600; v.nextPageThreshold = 100;
		});
		// An invisible tappable area; dragging it moves the Stages object that SimpleScrollView
		// pages.
		GameObject drag = Button(panel, "Drag");
		Add<UIDragObject>(drag, d => d.target = stages.transform);
		Add<FixedPos>(drag);

		GameObject info = Obj("Panel_info", root);
		UITweener infoTween = Slide(info, 0.4f);
		string[] infoNames = { "Label_chapterNo", "Label_stageNo", "Label_recommend", "Label_monsters", "Label_tip", "Label_loot" };
		UILabel[] labels = Each(infoNames.Length, i => Label(info, infoNames[i]));
		UISprite[] infoStars = Each(3, j => Sprite(info, "Sprite_star" + (j + 1), "星星灰"));
		UISprite loot = Sprite(info, "Sprite_loot");
		GameObject start = Button(info, "Button_startGame", "开始");
		GameObject back2 = Button(info, "Button_back2", "关闭");

		GameObject panelLock = Obj("Panel_lock", root);
		Label(panelLock, "Label_lock", "解锁后续关卡");
		GameObject buttonLock = Button(panelLock, "Button_lock", "解锁");
		panelLock.SetActive(false);

		GameObject back = Button(root, "Button_back", "返回");
		Add<ChapterControl>(panel, c => {
			c.button_back = back; c.button_back2 = back2; c.info_tweener = infoTween;
			c.label_info = labels; c.sprite_loot = loot; c.sprite_star = infoStars;
			c.button_startGame = start; c.button_stage = buttons;
			c.panel_lock = panelLock; c.button_lock = buttonLock;
		});

		// The scene's Guide receives the Guide2 prefab registered above.
		Add<Guide>(Obj("Guide", root), g => g.prefabs_guide = guide);
	}
}
