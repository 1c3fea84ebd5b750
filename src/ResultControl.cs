/*
 * Drives the end-of-stage results panel. Show fills the labels for a win, an endless-mode ending
 * or a loss. For wins and endless runs it also starts the experience bar, and when the bar
 * finishes, SaveData writes gold, jewels, materials, level, experience and bonus counters to
 * PlayerPrefs. For regular stages SaveData then rates the run by remaining health, reveals the
 * stars and records the rating in chapterData before showing the buttons; endless mode shows the
 * buttons at once. The Next button advances the stage, and past stage index 3 it requires a paid
 * unlock.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ResultControl : MonoBehaviour {

    public GameObject btRestart;
    public GameObject btNext;
    public GameObject btBack;
    public UISprite title;
    public UISprite charater;
	public GameObject pauseButton;
    public UILabel[] resultlabels;
    public UISprite stuffSprite;
    public UISprite jewelSprite;
    public int killCount;
    public int stuffCount;
    public int jewelCount;
    public GameObject[] stars;
    public UITweener tw;
    public GameObject panel_lock;
    public GameObject button_yes;
    private string[] tNames = {"闯关胜利","闯关失败"};
    /// <summary>
    /// Indices 0 and 1 are the girl's win and fail sprites, and 2 and 3 the boy's; avatar 0 picks
    /// the boy's pair.
    /// </summary>
    private string[] cNames = {"girl_win", "girl_failed", "boy_win", "boy_failed"};
    
    // Use this for initialization
    void Start () {
        // All four buttons share one handler, which tells them apart by reference.
        UIEventListener.Get(btRestart).onClick = OnClickButton;
        UIEventListener.Get(btNext).onClick = OnClickButton;
        UIEventListener.Get(btBack).onClick = OnClickButton;
        UIEventListener.Get(button_yes).onClick = OnClickButton;
    }

	public void Show(bool win){
		pauseButton.SetActive(false);
		gameObject.SetActive(true);
		tw.PlayForward();
		
		title.spriteName = win ? tNames[0] : tNames[1];
        title.MakePixelPerfect();
        

        if(PlayerData.instance.avatar == 0) {
            charater.spriteName = win ? cNames[2] : cNames[3];
        } else {
            charater.spriteName = win ? cNames[0] : cNames[1];
        }

        charater.MakePixelPerfect();

        // Label slots are: 0 time in seconds, 1 kills, 2 gold, 3 material count, 4 jewel count, 5
        // experience, and 6 and 7 the bonus texts that SaveData writes.
        resultlabels[0].text = ((int)Time.timeSinceLevelLoad).ToString();
        resultlabels[1].text = killCount.ToString();
        resultlabels[2].text = win ? DataManager.instance.gold.ToString() : "0";
        resultlabels[5].text = win ? ExpBar.instance.value.ToString() : "0";
		if(win){
			StartCoroutine(FireworkCoroutine());
            resultlabels[3].enabled = true;
            resultlabels[4].enabled = true;
            stuffSprite.enabled = true;
            jewelSprite.enabled = true;

			resultlabels[3].text = "x"+stuffCount;
			stuffSprite.spriteName = GameData.instance.stuffNames[GameData.instance.stuffId];
			stuffSprite.MakePixelPerfect();
			resultlabels[4].text = "x"+jewelCount;
            resultlabels[2].text = DataManager.instance.gold.ToString();
            resultlabels[5].text = GameData.instance.levelExp.ToString();

			// The buttons stay hidden until SaveData, or its star animation, reveals them.
			btRestart.SetActive(false);
			btBack.SetActive(false);
			btNext.SetActive(false);

            float expAdditon = 1f + PlayerData.instance.addition_2 * 0.5f * PlayerData.instance.addition_2time == 0 ? 0 : 1;
            GameData.instance.levelExp = (int)(GameData.instance.levelExp * expAdditon);
            Debug.Log("expAdditon = " + expAdditon);
            float goldAdditon = 1f + PlayerData.instance.addition_3 * 0.5f * PlayerData.instance.addition_3time == 0 ? 0 : 1;
            GameData.instance.levelGold = (int)(GameData.instance.levelGold * goldAdditon);
            Debug.Log("goldAdditon = " + goldAdditon);
            

            // SaveData runs only after this bar animation finishes.
            ExpBar.instance.PlayAdd(GameData.instance.levelExp);
			ExpBar.instance.onFinished += OnTweenFinished;
			
		}else if(PlayerData.instance.chapter_index == (int)PlayerData.eChapter.infinite){
            resultlabels[2].text = DataManager.instance.gold.ToString();
            resultlabels[4].enabled = true;
            resultlabels[4].text = "x" + jewelCount;
            jewelSprite.enabled = true;

            btRestart.SetActive(false);
            btBack.SetActive(false);
            btNext.SetActive(false);

		    int time = (int)Time.timeSinceLevelLoad;
            // Endless rewards grow with whole seconds survived. For 30 s, experience is 1 + 60 +
            // 100/10 = 71. Gold divides by 20 instead, giving 66.
            GameData.instance.levelExp = 1 + time * 2 + (time / 3) * (time / 3) / 10;
            resultlabels[5].text = GameData.instance.levelExp.ToString();
            float expAdditon = 1f + PlayerData.instance.addition_2 * 0.5f * PlayerData.instance.addition_2time == 0 ? 0 : 1;
            GameData.instance.levelExp = (int)(GameData.instance.levelExp * expAdditon);
            Debug.Log("expAdditon = " + expAdditon);
            GameData.instance.levelGold = 1 + time * 2 + (time / 3) * (time / 3) / 20;
            float goldAdditon = 1f + PlayerData.instance.addition_3 * 0.5f * PlayerData.instance.addition_3time == 0 ? 0 : 1;
            GameData.instance.levelGold = (int)(GameData.instance.levelGold * goldAdditon);
            Debug.Log("goldAdditon = " + goldAdditon);
            ExpBar.instance.PlayAdd(GameData.instance.levelExp);
            ExpBar.instance.onFinished += OnTweenFinished;
        }else{
            // On a regular loss no bar animation starts, so SaveData never runs and nothing is
            // stored.
            btNext.SetActive(false);
            resultlabels[2].text = "0";
            resultlabels[5].text = "0";
            resultlabels[3].enabled = false;
            resultlabels[4].enabled = false;
            stuffSprite.enabled = false;
            jewelSprite.enabled = false;
        }
	}

    IEnumerator FireworkCoroutine() {
        int i = 0;

        while(i<8){
            // Spawns eight pooled FX fireworks, half a second apart, at random local positions
            // within about ±300 by ±200.
            Vector3 pos = new Vector3(Random.Range(-300,300), Random.Range(-200, 200), 0f);
            var firework = PathologicalGames.PoolManager.Pools["FX"].Spawn(PathologicalGames.PoolManager.Pools["FX"].prefabs["Fireworks"]);
            firework.parent = transform;
            firework.localPosition = pos;
            firework.localScale = Vector3.one;
            yield return new WaitForSeconds(0.5f); 
            i++;
        }
    }
	
	void OnTweenFinished(){
		// The handler unsubscribes first, so it saves only once per bar animation.
		ExpBar.instance.onFinished -= OnTweenFinished;
		SaveData();
	}

	void ShowButtons(){
		btRestart.SetActive(true);
		btBack.SetActive(true);
		// Endless mode has no next stage, so Next stays hidden there.
		if (PlayerData.instance.chapter_index != (int)PlayerData.eChapter.infinite){
			btNext.SetActive(true);
		}
	}

	void SaveData(){
		//金币
        int gold = PlayerPrefs.GetInt("gold");
        gold += DataManager.instance.gold;
        gold += GameData.instance.levelGold;

        // base_gold is this run's earnings. While a gold bonus use remains, half of it is added on
        // top, so 100 earned stores 150 and shows "(+50)".
        int base_gold = DataManager.instance.gold + GameData.instance.levelGold;
        gold += PlayerPrefs.GetInt("addition_3time",0) == 0 ? 0 : (int)(base_gold * 0.5f);
        
        resultlabels[2].text = base_gold.ToString();
        DataManager.instance.SetGoldLabel2(resultlabels[2]);
        DataManager.instance.PlayAddGold(base_gold);
        PlayerPrefs.SetInt("gold", gold);
        resultlabels[6].text = PlayerPrefs.GetInt("addition_3time", 0) == 0 ? string.Empty : "(+" + (int)(base_gold * 0.5f) + ")";

		//宝石
        int jewel = PlayerPrefs.GetInt("jewel");
        jewel += jewelCount;
        PlayerPrefs.SetInt("jewel", jewel);
		//素材
        int stuff = PlayerPrefs.GetInt(Constants.MATERIALS[GameData.instance.stuffId]);
        stuff += stuffCount;
        PlayerPrefs.SetInt(Constants.MATERIALS[GameData.instance.stuffId], stuff);
        //等级
        PlayerPrefs.SetInt("level", PlayerData.instance.level);

        //经验
        int exp = PlayerData.instance.exp;
        // Starts from PlayerData.exp and adds half of levelExp only while an experience bonus use
        // remains.
        exp += PlayerPrefs.GetInt("addition_2time", 0) == 0 ? 0 : (int)(GameData.instance.levelExp * 0.5f);
        PlayerPrefs.SetInt("exp", exp);
        resultlabels[7].text = PlayerPrefs.GetInt("addition_2time", 0) == 0 ? string.Empty : "(+" + (int)(GameData.instance.levelExp * 0.5f) + ")";

        //双倍经验次数
        int exp_time = PlayerPrefs.GetInt("addition_2time", 0);
        // Each saved run uses up one use of each bonus counter, never going below zero.
        if(exp_time > 0) {
            exp_time--;
        }
        PlayerPrefs.SetInt("addition_2time", exp_time);

        //双倍金币
        int gold_time = PlayerPrefs.GetInt("addition_3time", 0);
        if(gold_time > 0) {
            gold_time--;
        }
        PlayerPrefs.SetInt("addition_3time", gold_time);

		if (PlayerData.instance.chapter_index == (int)PlayerData.eChapter.infinite){
			ShowButtons();
		}else{
			//星星更新
			char star = '1';
			// The rating comes from the health bar fill: below 0.5 gives 1 star, 0.5 up to 0.9
			// gives 2, and 0.9 or more gives 3.
			float hp = GameControl.instance.selfHP.value;
			if(hp >= 0.5f && hp < 0.9f) {
                star = '2';

            }else if(hp >= 0.9f){
                star = '3';     
            }
			int starCount = star-'0';
			StartCoroutine(ShowStars(starCount));
			Debug.Log("starCount is "+ starCount);

			// chapterData holds one star digit per stage. With "21", stage_index 1 and 3 stars,
			// digit two becomes '3' and, being the last digit, gets a '0' appended, giving "230".
			// A string shorter than the stage number is left unchanged.
			string progress = PlayerPrefs.GetString("chapterData", "0");
			Debug.Log(progress);
			int length = PlayerData.instance.stage_index + 1;
			if(progress.Length < length){
				Debug.Log("progress.Length < length");
			}else{
				char[] digits = progress.ToCharArray();
				digits[length-1] = star;//修改某位
				progress = new string(digits);
				if(progress.Length == length){
					progress += '0';//增长0
				}
			}
			Debug.Log(progress);

			PlayerPrefs.SetString("chapterData", progress);
		}
	}

	IEnumerator ShowStars(int count){
		for(int i=0; i<count; i++){
			// stars needs at least three entries, because count can be 3.
			stars[i].SetActive(true);
			yield return new WaitForSeconds(0.5f);
		}
		ShowButtons();

        if(NewGuideControl2.instance) {
            NewGuideControl2.instance.ShowS3();
        }
	}

	void OnClickButton(GameObject go){
		if( go == btRestart){//restart
			Constants.targetSence = "Game2D";
            Application.LoadLevel("Loading");
		}else if(go == btNext){//next
            // Moving on from stage index 3 needs the ChapterLock flag. Without it the lock panel
            // opens, and PaySuccess sets the flag and continues.
            if(PlayerData.instance.stage_index == 3) {
                if(PlayerPrefs.GetInt("ChapterLock", 0) == 0) {
                    panel_lock.SetActive(true);
                } else {
                    NextGame();
                }
            } else {
                NextGame();
            }
		}else if( go == btBack){//back
			Constants.targetSence = "Main";
            Application.LoadLevel("Loading");
		}else if( go == button_yes) {
            // The lock panel's Yes button starts a payment through MMBillingAndroid.
            MMBillingAndroid.shopChoose = 1;
            MMBillingAndroid.Instance.Pay(0);
        } 
	}

    public void PaySuccess() {
        PlayerPrefs.SetInt("ChapterLock", 1);
        panel_lock.SetActive(false);
        NextGame();
    }

    void NextGame() {
        PlayerData.instance.stage_index++;
        // There are twelve stages per chapter, so stage_index 13 is in chapter 1. Past 59 the
        // index is clamped to the last stage, in chapter 4, and no scene is loaded.
        PlayerData.instance.chapter_index = PlayerData.instance.stage_index / 12;
        if(PlayerData.instance.stage_index > 59) {
            PlayerData.instance.stage_index = 59;
            PlayerData.instance.chapter_index = 4;
            //游戏结束
            return;
        }
        Constants.targetSence = "Game2D";
        Application.LoadLevel("Loading");
    }

}
