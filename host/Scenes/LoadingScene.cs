using UnityEngine;
using static SceneKit;

// The Loading scene: the loading animation that ends on "load最后", the tips label, the loading
// monster and hero prefabs, ResLoader, the cross-scene MediaPlayer and Loom.
public static class LoadingScene {

	public static void Register() {
		for (int i = 0; i < 14; i++) Prefab("Monster" + i, g => { }, "Prefabs/LoadingAnim/Monster" + i);
		for (int i = 0; i < 2; i++) Prefab("Player" + i, g => { }, "Prefabs/LoadingAnim/Player" + i);
		EngineHost.RegisterScene("Loading", Build);
	}

	static void Build() {
		GameObject root = Obj("UI Root");
		GameObject panel = Obj("Panel_loading", root);
		UISprite sprite = Sprite(panel, "Sprite_load", "load1");
		Add<UISpriteAnimation>(sprite.gameObject, a => {
			a.frames = new[] { "load1", "load2", "load3", "load4", "load5", "load6", "load最后" };
			a.framesPerSecond = 6;
			a.loop = false;
		});
		UILabel tips = Label(panel, "Label_tips");
		Add<Loading>(panel, l => { l.sprite = sprite; l.label_tips = tips; });
		Add<ResLoader>(Obj("ResLoader"));
		Add<MediaPlayer>(Obj("MediaPlayer"));
		Add<Loom>(Obj("Loom"));
	}
}
