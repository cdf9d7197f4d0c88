/*
 * Xunit tests drive the menu scene through MenuScene.Step and check panels, button interactable
 * flags, saved PlayerPrefs and console output. Each test starts with Scene, which rewrites the
 * unlock flags for levels 2 to 20 and builds a fresh scene, so results don't depend on what
 * earlier runs saved. Output swaps Console.Out to capture what the ad, the URL opening, quitting
 * and scene loading print.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state (scene, prefs, console) is shared, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {
	// Saves exactly these unlock flags, since the prefs file outlives a run.
	static MenuScene Scene (params int[] open) {
		// Open levels store their own number and the rest store 0. For example, Scene(3, 7) saves
		// UnlockLevel3=3 and UnlockLevel7=7.
		for (int n = 2; n <= 20; n++)
			PlayerPrefs.SetInt ("UnlockLevel" + n, open.Contains (n) ? n : 0);
		return new MenuScene ();
	}

	/// <summary>
	/// Console.Out is swapped for the call and put back afterwards, so later prints go to the real
	/// console again.
	/// </summary>
	static string Output (Action action) {
		StringWriter output = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (output);
		action ();
		Console.SetOut (console);
		return output.ToString ();
	}

	/// <summary>
	/// The menu marks a chosen level, gun or tab by making its button not interactable.
	/// </summary>
	static bool Chosen (GameObject button) { return !button.GetComponent<Button> ().interactable; }

	[Fact]
	public void MenuStartOpensSavedLevelsUpToTheHighest () {
		MenuScene s = Scene (3, 7);
		GamePlayManager m = s.manager;
		Assert.False (m.LoadingPanel.active || m.SettingPanel.active || m.LevelGunPlayPanel.active);
		// Only the locks of levels 3 and 7 are hidden, and no other level opens.
		Assert.Equal (new[] { 3, 7 }, Enumerable.Range (2, 19).Where (n => !m.LockButn[n - 2].active));
		s.Step ("Level 7");
		Assert.True (Chosen (m.SceneLevel1Btn[6]));
		Assert.False (Chosen (m.SceneLevel1Btn[0]));
	}

	[Fact]
	public void PlayOpensLevelPageOneWithLevelAndGunOneAndAnAd () {
		MenuScene s = Scene ();
		GamePlayManager m = s.manager;
		// LevelActive is set to Active2 first, so the Active1 check below shows that Play writes
		// it.
		PlayerPrefs.SetString ("LevelActive", "Active2");
		Assert.Contains ("interstitial ad would show", Output (() => s.Step ("Play")));
		Assert.True (m.LevelGunPlayPanel.active && m.LevelButtons1.active);
		Assert.False (m.MainPlayPanel.active || m.LevelButtons2.active || m.GunsPanel.active);
		Assert.True (Chosen (m.SceneLevel1Btn[0]) && Chosen (m.GunsButon[0]) && !m.LevelsButn.interactable && !m.SceneLevelButn[0].interactable);
		Assert.Equal ("Active1", PlayerPrefs.GetString ("LevelActive"));
		// A scene built without the ad object prints nothing on Play. This also clears the earlier
		// scene's objects.
		Assert.Equal ("", Output (() => new MenuScene (false).Step ("Play")));
	}

	[Fact]
	public void MenuTabsSetPanelsAndTabButtons () {
		MenuScene s = Scene ();
		GamePlayManager m = s.manager;
		s.Step ("Setting");
		Assert.True (m.SettingPanel.active && !m.MainPlayPanel.active && !m.SettingBtn.interactable && m.SettingBackBtn.active);
		// Back returns from the settings panel to the main panel.
		s.Step ("Back");
		Assert.True (m.MainPlayPanel.active && !m.SettingPanel.active);
		s.Step ("Levels");
		Assert.True (m.LevelGunPlayPanel.active && m.LevelButtons1.active && !m.LevelsButn.interactable && !m.SettingBackBtn.active);
		s.Step ("GunPanel");
		Assert.True (m.GunsPanel.active && !m.LevelButtons1.active && !m.GunsButn.interactable && m.LevelsButn.interactable);
		s.Step ("Setting");
		// Opening Setting from the level/gun panel disables that panel's Image.
		Assert.False (m.LevelGunPlayPanel.GetComponent<Image> ().enabled);
	}

	[Fact]
	public void LevelPagesSwitchAndAreSaved () {
		MenuScene s = Scene ();
		GamePlayManager m = s.manager;
		s.Step ("Play");
		// Without a space this is a page switch through ButtonAction, and it saves Active2.
		s.Step ("Level2");
		Assert.True (m.LevelButtons2.active && !m.LevelButtons1.active && !m.SceneLevelButn[1].interactable && m.SceneLevelButn[0].interactable);
		Assert.Equal ("Active2", PlayerPrefs.GetString ("LevelActive"));
		s.Step ("Level1");
		Assert.True (m.LevelButtons1.active && !m.LevelButtons2.active && !m.SceneLevelButn[0].interactable);
		Assert.Equal ("Active1", PlayerPrefs.GetString ("LevelActive"));
	}

	[Fact]
	public void LevelChoiceTakesOnlyAnUnlockedLevel () {
		MenuScene s = Scene (2, 3);
		GamePlayManager m = s.manager;
		s.Step ("Play");
		s.Step ("Level 3");
		Assert.Equal (new[] { false, false, true }, m.SceneLevel1Btn.Take (3).Select (Chosen));
		// Level 4 is locked here, so the choice stays on level 3, which GamePlayScene then saves.
		s.Step ("Level 4");
		Assert.False (Chosen (m.SceneLevel1Btn[3]));
		s.Step ("GamePlayScene");
		Assert.Equal (3, PlayerPrefs.GetInt ("SceneLevel1"));
	}

	[Fact]
	public void GunChoiceNeedsItsUnlockFlag () {
		// Only UnlockLevel8 is saved. With it Gun 4 can be chosen, while Gun 3 leaves gun 4
		// chosen.
		MenuScene s = Scene (8);
		GamePlayManager m = s.manager;
		s.Step ("Play");
		s.Step ("Gun 4");
		Assert.True (Chosen (m.GunsButon[3]) && !Chosen (m.GunsButon[0]));
		s.Step ("Gun 3");
		s.Step ("GamePlayScene");
		Assert.True (Chosen (m.GunsButon[3]) && !Chosen (m.GunsButon[2]));
		Assert.Equal (4, PlayerPrefs.GetInt ("Gun"));
		Assert.Equal (4, PlayerPrefs.GetInt ("SlectedGun"));
		// After the scene load, Gun 2 still writes 2 to the Gun key.
		s.Step ("Gun 2");
		Assert.Equal (2, PlayerPrefs.GetInt ("Gun"));
	}

	[Fact]
	public void BattleStartSavesTheChoiceAndLoadsTheScene () {
		MenuScene s = Scene ();
		GamePlayManager m = s.manager;
		s.Step ("Play");
		s.Step ("Gun 2");
		s.Step ("GamePlayScene");
		Assert.True (m.LoadingPanel.active && !m.LevelGunPlayPanel.active && !m.SettingPanel.active);
		Assert.Equal ("Demo Scene", Application.loadedLevelName);
		Assert.Equal (2, PlayerPrefs.GetInt ("SlectedGun"));
		// Level 1 is saved because Play chose it and no other level was picked.
		Assert.Equal (1, PlayerPrefs.GetInt ("SceneLevel1"));
	}

	[Fact]
	public void VolumeFollowsTheSlider () {
		MenuScene s = Scene ();
		AudioSource music = s.menu.GetComponent<AudioSource> ();
		s.Step ("Volume 0.5");
		Assert.Equal (0.5f, music.volume);
		Assert.Equal ("0.5", s.manager.SliderValue.text);
		// Only the slider changes here, and Update alone carries the value to the volume.
		s.manager.slider.value = 0.25f;
		s.menu.SendMessage ("Update");
		Assert.Equal (0.25f, music.volume);
	}

	[Fact]
	public void MoreGamesOpensTheStoreAndExitQuits () {
		MenuScene s = Scene ();
		// The check covers only the store link's prefix.
		Assert.Contains ("OpenURL: would open https://play.google.com/store/apps/details?id=", Output (() => s.Step ("MoreGame")));
		Assert.Contains ("would quit", Output (() => s.Step ("Exit")));
	}

	[Fact]
	public void FireStickGivesTheClampedOffsetAndFallsBackToTheKeyboard () {
		MenuScene s = Scene ();
		RectTransform knob = s.fire.transform.GetChild (0).GetComponent<Image> ().rectTransform;
		// Local point (75, 80) is expected to give 0.5 with the knob at x 50.
		s.Step ("Drag 375 180");
		Assert.Equal (0.5f, s.fire.Horizontal (), 3);
		Assert.Equal (new Vector2 (50, 0), knob.anchoredPosition);
		// Local x of -800 is expected to be clamped to -1, with the knob at -100.
		s.Step ("Drag -500 100");
		Assert.Equal (-1f, s.fire.Horizontal ());
		Assert.Equal (-100f, knob.anchoredPosition.x, 3);
		s.Step ("Release");
		Assert.Equal (0f, knob.anchoredPosition.x);
		// With the stick released, the keyboard axis decides the value.
		s.Step ("Key 1");
		Assert.Equal (1f, s.fire.Horizontal ());
		// The axis dictionary is static, so it is reset to 0 for later tests.
		s.Step ("Key 0");
	}
}
