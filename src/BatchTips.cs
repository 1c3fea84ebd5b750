/*
 * A full-screen banner that pauses the game while it is up: tweens[0] drives a background sprite
 * and tweens[1] a label. Show and ShowRampage set colour, text and duration, then ShowAll resets
 * both tweens and plays them forward. Hide and HideRampage play the background back and hide the
 * label and character at once, and TweenFinished unpauses only when that reverse ends.
 */
using UnityEngine;

public class BatchTips : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null once the banner is gone.
	/// </summary>
	public static BatchTips instance;

	public UITweener[] tweens;

	/// <summary>
	/// True from ShowAll until the reverse tween finishes.
	/// </summary>
	public bool isShow;
	public UISprite charater;

	private UISprite background;
	private UILabel label;

	void Awake(){
		instance = this;
		label = tweens[1].GetComponent<UILabel>();
		background = tweens[0].GetComponent<UISprite>();
	}

	void OnDestroy(){
		instance = null;
	}

	public void Show(){
		background.color = new Color(1,1,1,0.625f);
		label.text = "一大波怪物即将来袭";
		tweens[0].duration = 1;
		tweens[1].duration = 1;
		ShowAll();
	}

	void ShowAll(){
		isShow = true;
		GameControl.instance.PauseGame(true);
		tweens[0].gameObject.SetActive(true);
		tweens[1].gameObject.SetActive(true);
		tweens[0].ResetToBeginning();
		tweens[1].ResetToBeginning();
		
		tweens[0].PlayForward();
		tweens[1].PlayForward();
	}

	public void ShowRampage(){
		background.color = new Color(0,0,0,0.625f);
		label.text = "进入暴走模式！！！";
		charater.spriteName = PlayerData.instance.avatar == 0 ? "boy_failed" : "girl_failed";
		charater.MakePixelPerfect();
		charater.gameObject.SetActive(true);
		tweens[0].duration = 0.7f;
		tweens[1].duration = 0.7f;
		ShowAll();
	}

	public void Hide(){
		tweens[0].PlayReverse();
		tweens[1].gameObject.SetActive(false);
		charater.gameObject.SetActive(false);
	}

	public void HideRampage(){
		tweens[0].duration = 0.3f;
		tweens[1].duration = 0.3f;
		tweens[0].PlayReverse();
		tweens[1].gameObject.SetActive(false);
		charater.gameObject.SetActive(false);
	}

	public void TweenFinished(){
		if (UITweener.current.direction == AnimationOrTween.Direction.Reverse)
		{
			isShow = false;
			GameControl.instance.PauseGame(false);
			tweens[0].gameObject.SetActive(false);
		}
	}

}
