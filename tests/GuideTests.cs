/*
 * Drives the game through Play's text commands and checks the tutorials that the saved guide value
 * selects. With 0 the game shows the menu tour and then the map and battle steps; with 2 a battle
 * still shows its tutorial; with 1 no tutorial shows. Each test starts on a fresh save, so the
 * guide value written at the start decides what appears. Taps, presses and waits then move the
 * game on, and the tests check the listings, prefs and scene names that are left.
 */
using UnityEngine;
using Xunit;

// The chapter map's tutorial and a new player's tutorials (guide 0), the starter
// reward after the first battle (guide 2), and none once they are done (guide 1).
public class GuideTests {

	// The step's overlay is on and holds the button it highlights.
	static void Highlights(Play play, string step, string button) =>
		Assert.Contains("/" + step + "/" + button + " active", play.Run("list " + step));

	[Fact]
	public void TheMenuTutorialLeadsThroughTheBagToTheChapterMap() {
		// Guide 0 opens the menu on step_0, and a tap on its overlay moves on to step_1.
		Play play = Play.ToMain(("guide", 0));
		play.Run("tap step_0");
		(string, string, string)[] tour = {
			("step_1", "Button_bag", "wait 1.5"), ("step_2", "weapon_item_buttons0", ""), ("step_3", "weapon_button_leftbottom", ""),
			("step_4", "weapon_button_upgrade", "wait 1.5"), ("step_5", "Button_pops", "wait 1"), ("step_6", "pops_button_buy0", ""),
			("step_6", "guide_next", "wait 5"), ("step_7", "Button_intensify", ""), ("step_8", "Button_material", ""),
			("step_9", "Button_addition", ""), ("step_10", "Button_close_", "wait 1.5"), ("step_11", "button_model2", "wait 3") };
		// Each entry holds a step, the button it must highlight, and what to run after that button
		// is tapped. step_6 comes twice because it highlights the buy button first and then
		// guide_next.
		foreach (var (step, button, wait) in tour) {
			Highlights(play, step, button);
			if (step == "step_4")                                        // the upgrade dialog's text is lifted with it
				Assert.All(GameObject.Find("weapon_panel_makesure").GetComponentsInChildren<UILabel>(), l => Assert.Equal(10, l.depth));
			play.Run("tap " + step);                                     // beside the button: the step stays
			Highlights(play, step, button);
			// The wait gives the next panel or scene time to come up before the next step is
			// checked.
			play.Run("tap " + button, wait);
		}
		Assert.Equal(1, Play.Pref("Upgrading_1"));                      // the upgrade it showed was started
		// The tour ends on the chapter map with guide still at 0, and the map's own tutorial takes
		// over from there.
		Assert.Equal(("Chapters", 0), (Application.loadedLevelName, Play.Pref("guide")));
	}

	[Fact]
	public void TheMapAndBattleTutorialsLeadThroughStage1ToTheStarterReward() {
		Play play = Play.ToChapters(("guide", 0));
		// Seeds the random draws so the battle plays out the same on each run.
		UnityEngine.Random.seed = 1;
		Highlights(play, "step_5", "Stage_1");
		Assert.Contains("no enabled collider", play.Run("tap Stage_2")); // locked: the step stays
		Assert.False(play.Shows("step_6"));
		play.Run("tap Stage_1", "wait 1");
		Assert.False(play.Shows("step_5"));
		Highlights(play, "step_6", "Button_startGame");
		play.Run("tap Button_startGame", "wait 4");
		Assert.Equal("Game2D", Application.loadedLevelName);
		Highlights(play, "Step1", "Joystick");
		// Time.time stops while Time.timeScale is 0, so an unchanged value after the wait shows
		// the battle is held.
		float time = Time.time;
		play.Run("tap EnergyBar", "wait 2");                           // empty bar: the game still waits
		Assert.Equal(time, Time.time);
		Assert.False(play.Shows("Step2") || play.Shows("Panel_bomb"));
		play.Run("tap Step1");
		Highlights(play, "Step2", "EnergyBar");
		Assert.Contains("slider=1", play.Run("show EnergyBar"));
		play.Run("tap EnergyBar", "tap Button_bombYes");
		// Using the bomb saves guide 2: the battle's tutorial is done, but the reward is not yet
		// taken.
		Assert.Equal(2, Play.Pref("guide"));
		Assert.False(play.Shows("NewGuide") || play.Shows("Panel_bomb"));

		play.Run("press ShootButton");
		// Polls one second at a time and fails after 300 rounds if the result panel never shows.
		for (int i = 0; !play.Shows("Panel_result"); i++) {
			Assert.True(i < 300, "no win");
			play.Run("wait 1");
		}
		play.Run("wait 3");
		Highlights(play, "Step3", "Button_back");
		play.Run("tap Button_back", "wait 3");
		// Read after the return so the reward can be checked as exact sums.
		int gold = Play.Pref("gold"), jewel = Play.Pref("jewel");
		Assert.True(play.Shows("step_12") && !play.Shows("step_0"));
		play.Run("tap step_12", "wait 1");
		Assert.Equal((gold + 1000, jewel + 50, 1), (Play.Pref("gold"), Play.Pref("jewel"), Play.Pref("guide"))); // once: a restart shows none
		Assert.Contains("label=\"" + (gold + 1000) + "\"", play.Run("show label_gold"));
		Assert.Contains("label=\"" + (jewel + 50) + "\"", play.Run("show label_jewel"));
		// Leaving through guide_shop keeps guide at 1, removes the overlay and slides the shop
		// panel to the origin.
		play.Run("tap guide_shop", "wait 1");
		Assert.Equal(1, Play.Pref("guide"));
		Assert.False(play.Shows("Guide"));
		Assert.Contains("Panel_jewel+gold active at (0.0, 0.0", play.Run("show Panel_jewel+gold"));
	}

	[Fact]
	public void ABattleAfterTheTutorialSavedItsEndShowsItAgainAndLetsThePlayerOn() {
		Play play = Play.ToStage(1, ("chapterData", "3"));
		play.Run("pref guide 2", "wait 4");                             // before the reward is taken
		Highlights(play, "Step1", "Joystick");
		// Time stands still while the battle tutorial shows.
		Assert.Equal(0f, Time.timeScale);
		play.Run("tap Step1", "tap EnergyBar", "tap Button_bombYes", "wait 3");
		Assert.False(play.Shows("NewGuide") || play.Shows("Panel_bomb"));
		// Guide stays at 2 here, so the reward is still waiting.
		Assert.Equal((1f, 2), (Time.timeScale, Play.Pref("guide")));
	}

	[Fact]
	public void AFinishedTutorialShowsNeitherInTheMenuNorOnTheMap() {
		// Registered saves guide 1, which is the finished state.
		Play play = Play.ToMain();
		Assert.DoesNotContain("Guide", play.Run("list UI Root"));
		Assert.DoesNotContain("Guide2", play.Run("tap button_model2", "wait 3", "list UI Root"));
		Assert.Contains("Stages/Stage_1 active", play.Run("show Stage_1"));
	}
}
