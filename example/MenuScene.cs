// The engine's part, which Unity does in the game: builds the main menu scene and the fire stick as
// the scenes hold them, calls Start, routes each step as the event system would, calls Update after
// each and prints what the screen then shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Holds one scene's objects: the menu object carrying the GamePlayManager and an AudioSource, and
/// the fire stick carrying JoyStickFire. Step drives them and Screen reads them back as one line.
/// </summary>
public class MenuScene {
	public GameObject menu;
	public GamePlayManager manager;
	public JoyStickFire fire;
	/// <summary>
	/// One pointer is reused across steps, so Release reports the position given by the last Drag.
	/// </summary>
	PointerEventData pointer = new PointerEventData ();

	public MenuScene (bool withAd = true) {
		// Clearing the live list first keeps Screen's button scan and GameObject.Find to this
		// scene's objects. With withAd false no interstitial object is made, and a test uses that
		// to expect no output from Play.
		GameObject.live.Clear ();
		menu = new GameObject ("Menu");
		menu.AddComponent<AudioSource> ();
		manager = menu.AddComponent<GamePlayManager> ();
		manager.MainPlayPanel = new GameObject ("MainPlayPanel");
		manager.SettingPanel = new GameObject ("SettingPanel");
		// This panel gets an Image so that a test can read its enabled flag.
		manager.LevelGunPlayPanel = Add<Image> ("LevelGunPlayPanel").gameObject;
		manager.GunsPanel = new GameObject ("GunsPanel");
		manager.LevelButtons1 = new GameObject ("LevelPage1");
		manager.LevelButtons2 = new GameObject ("LevelPage2");
		manager.LoadingPanel = new GameObject ("LoadingPanel");
		manager.SettingBackBtn = new GameObject ("SettingBackBtn");
		manager.SceneLevelButn = new[] { Add<Button> ("Page 1"), Add<Button> ("Page 2") };
		manager.LevelsButn = Add<Button> ("Levels tab");
		manager.GunsButn = Add<Button> ("Guns tab");
		manager.SettingBtn = Add<Button> ("Setting tab");
		// There are twenty level buttons, named Level 1 to Level 20, at indexes 0 to 19.
		manager.SceneLevel1Btn = Enumerable.Range (1, 20).Select (n => Add<Button> ("Level " + n).gameObject).ToArray ();
		// The second page reuses the same objects from index 10, so Level 11 is both
		// SceneLevel1Btn[10] and SceneLevel2Btn[0].
		manager.SceneLevel2Btn = manager.SceneLevel1Btn.Skip (10).ToArray ();
		manager.GunsButon = Enumerable.Range (1, 4).Select (n => Add<Button> ("Gun " + n).gameObject).ToArray ();
		// There are nineteen locks, for levels 2 to 20, with LockButn[n - 2] belonging to level n.
		// For example, Lock 7 is at index 5. Level 1 has no lock.
		manager.LockButn = Enumerable.Range (2, 19).Select (n => new GameObject ("Lock " + n)).ToArray ();
		manager.slider = Add<Slider> ("Volume");
		// The slider starts at 1, the same as the AudioSource's starting volume.
		manager.slider.value = 1;
		manager.SliderValue = Add<Text> ("VolumeLabel");
		if (withAd)
			Add<AdmobVNTIS_Interstitial> ("AdmobVNTISInterstitialObject");

		Image stick = Add<Image> ("FireStick");
		// With the stick at (300, 100), a drag to screen point (375, 180) becomes local point (75,
		// 80) through RectTransformUtility.
		stick.transform.position = new Vector3 (300, 100, 0);
		stick.rectTransform.sizeDelta = new Vector2 (300, 100);
		// The knob must be child 0, because Screen and the tests read it with GetChild(0).
		Add<Image> ("Knob").transform.SetParent (stick.transform);
		fire = stick.gameObject.AddComponent<JoyStickFire> ();

		// Start is sent only after every field above is set, first to the menu and then to the
		// stick.
		menu.SendMessage ("Start");
		stick.gameObject.SendMessage ("Start");
	}

	static T Add<T> (string name) where T : Component, new () {
		return new GameObject (name).AddComponent<T> ();
	}

	/// <summary>
	/// The first word picks the action and the optional second word is its value. Any other first
	/// word passes the whole step to ButtonAction. So "Level 2" chooses a level, while "Level2",
	/// with no space, goes to ButtonAction.
	/// </summary>
	public void Step (string step) {
		string[] words = step.Split (' ');
		// A missing second word gives 0. Drag also reads a third word for y.
		float value = words.Length > 1 ? float.Parse (words[1], CultureInfo.InvariantCulture) : 0;
		if (words[0] == "Gun")
			manager.GunSlection ((int)value);
		else if (words[0] == "Level")
			manager.SceneLevel1 ((int)value);
		else if (words[0] == "Volume") {
			// The slider is set before VolumeController runs, so that call sees the new value.
			manager.slider.value = value;
			manager.VolumeController ();
		} else if (words[0] == "Drag") {
			pointer.position = new Vector2 (value, float.Parse (words[2], CultureInfo.InvariantCulture));
			// The stick gets a press followed by one move to the same point.
			fire.OnPointerDown (pointer);
			fire.OnDrag (pointer);
		} else if (words[0] == "Release")
			fire.OnPointerUp (pointer);
		else if (words[0] == "Key")
			Input.axes["Horizontal"] = value;
		else
			manager.ButtonAction (step);
		// Update follows every step, so per-frame code also sees the change.
		menu.SendMessage ("Update");
	}

	// Shown panels, chosen (not interactable) buttons, open levels, volume, settings back button, stick.
	public string Screen () {
		GamePlayManager m = manager;
		// The level pages and the guns panel lie inside the level/gun panel.
		GameObject[] inner = m.LevelGunPlayPanel.active ? new[] { m.GunsPanel, m.LevelButtons1, m.LevelButtons2 } : new GameObject[0];
		string shown = string.Join (" ", new[] { m.MainPlayPanel, m.SettingPanel, m.LevelGunPlayPanel, m.LoadingPanel }.Concat (inner).Where (g => g.active).Select (g => g.name));
		// Any button in the scene that is not interactable counts as chosen, tab buttons included.
		string chosen = string.Join (", ", GameObject.live.Select (g => g.GetComponent<Button> ()).Where (b => b != null && !b.interactable).Select (b => b.gameObject.name));
		// Level 1 is always open, and level n is listed when its lock is hidden. For example, with
		// Lock 3 and Lock 7 hidden this gives "1 3 7".
		string open = string.Join (" ", new[] { 1 }.Concat (Enumerable.Range (2, 19).Where (n => !m.LockButn[n - 2].active)));
		return string.Format (CultureInfo.InvariantCulture, "shown: {0} | chosen: {1} | open: {2} | volume {3} label {4} | back button {5} | stick {6:0.00} knob x {7:0.0}",
			shown, chosen, open, menu.GetComponent<AudioSource> ().volume, m.SliderValue.text, m.SettingBackBtn.active ? "shown" : "hidden",
			fire.Horizontal (), fire.transform.GetChild (0).GetComponent<Image> ().rectTransform.anchoredPosition.x);
	}

	/// <summary>
	/// Each command-line argument is one step, so "Level 3" has to arrive as a single argument.
	/// </summary>
	static void Main (string[] steps) {
		MenuScene scene = new MenuScene ();
		Console.WriteLine ("Start: " + scene.Screen ());
		foreach (string step in steps) {
			scene.Step (step);
			Console.WriteLine (step + ": " + scene.Screen ());
		}
	}
}
