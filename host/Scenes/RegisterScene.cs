/*
 * Registers a builder for the Register scene that puts a nickname input, boy and girl buttons, a
 * confirm button, a role sprite and a tips label under one panel, then hands them all to the
 * Register script.
 */
using UnityEngine;
using static SceneKit;

// The first start's Register scene: nickname input, boy and girl buttons, the chosen look, confirm.
public static class RegisterScene {

	public static void Register() {
		EngineHost.RegisterScene("Register", Build);
	}

	static void Build() {
		GameObject panel = Obj("Panel_register", Obj("UI Root"));
		GameObject input = Button(panel, "Input_nickname", "输入框");
		UILabel inputLabel = Label(input, "Label");
		UIInput nickname = Add<UIInput>(input, i => i.label = inputLabel);
		GameObject boy = Button(panel, "Button_boy", "男头像");
		GameObject girl = Button(panel, "Button_girl", "女头像");
		GameObject ok = Button(panel, "Button_ok", "确定");
		UISprite role = Sprite(panel, "Sprite_role");
		UILabel tips = Label(panel, "Label_tips");
		// global:: is needed because inside this class the name Register refers to the static
		// method.
		Add<global::Register>(panel, r => {
			r.input_nickname = nickname; r.button_boy = boy; r.button_girl = girl;
			r.button_ok = ok; r.sprite_role = role; r.label_tips = tips;
		});
	}
}
