/*
 * Runs the main-menu screen of a level-select menu: it switches panels and button states in
 * response to named UI actions, tracks the chosen level and gun, and reads saved unlock flags from
 * PlayerPrefs to open level buttons. Start reads the flags once to set totalUnlockLevel and hide
 * lock overlays, and later SceneLevel1 calls enable only buttons up to that bound. ButtonAction is
 * the single entry point for menu buttons. It hands level and gun choices to SceneLevel1 and
 * GunSlection, which store them in fields. The "GamePlayScene" action writes those fields to
 * PlayerPrefs before loading the play scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {
	public GameObject MainPlayPanel;
	public GameObject SettingPanel;
	public GameObject LevelGunPlayPanel;
	public GameObject GunsPanel;
	public GameObject LevelButtons1;
	public GameObject LevelButtons2;
	public Button[] SceneLevelButn;
	public Button LevelsButn;
	public Button GunsButn;
	public Button SettingBtn;
	public GameObject[] SceneLevel1Btn;
	public GameObject[] GunsButon;
	public GameObject[] SceneLevel2Btn;
	public Slider slider;
	public Text SliderValue;
	/// <summary>
	/// Levels1 and GunSlected hold the current menu choice; they reach PlayerPrefs only when the
	/// "GamePlayScene" action runs, and stay 0 until a level or gun is picked.
	/// </summary>
	int Levels1,GunSlected,Levels2;
	/// <summary>
	/// The highest level number whose saved flag is set, with level 1 always counted; it bounds
	/// which SceneLevel1Btn entries SceneLevel1 touches.
	/// </summary>
	int totalUnlockLevel;
	/// <summary>
	/// The overlay for level n sits at index n - 2, since level 1 has none; the array needs 19
	/// entries for levels 2 to 20.
	/// </summary>
	public GameObject[] LockButn;
	public GameObject SettingBackBtn;
	public GameObject LoadingPanel;
	public AudioSource volumeAudio;
	/// <summary>
	/// Stays null when no object with that name exists in the scene, so every showInterstitial call
	/// is guarded.
	/// </summary>
	private AdmobVNTIS_Interstitial admobobj;

	public void VolumeController(){
		volumeAudio.volume=slider.value;
	}
	// Use this for initialization
	void Start () {
			// Set to 1 before reading the flags, because UnlocklLevelScene only raises it and
			// level 1 must stay playable with no saved progress.
			totalUnlockLevel=1;
		UnlocklLevelScene ();
		LoadingPanel.SetActive (false);
		// Replaces any AudioSource assigned in the inspector with the one on this object, which
		// the slider then drives every frame.
		volumeAudio=GetComponent<AudioSource>();
		SettingPanel.SetActive (false);
		LevelGunPlayPanel.SetActive (false);

		if (GameObject.Find ("AdmobVNTISInterstitialObject") != null)
		{
			
			// yes, so just grab a reference to that
			admobobj = (AdmobVNTIS_Interstitial)GameObject.Find("AdmobVNTISInterstitialObject").GetComponent(typeof(AdmobVNTIS_Interstitial));
			
		}
	}

	// Update is called once per frame
	void Update () {
		// Shows one decimal place; for example, a slider value of 1 displays "1.0" and 0.5
		// displays "0.5".
		SliderValue.text=slider.value.ToString("0.0");
		volumeAudio.volume=slider.value;
		UnlocklLevelScene2 ();
	
		// The settings back button is hidden while the level and gun panel is open and shown
		// otherwise, and this is enforced every frame.
		if (LevelGunPlayPanel.active == true) {
			SettingBackBtn.SetActive(false);
			
		} else {
			SettingBackBtn.SetActive(true);
		}
	}

	/// <summary>
	/// Each branch compares A exactly and case-sensitively against a fixed action name; an
	/// unmatched string changes nothing.
	/// </summary>
	public void ButtonAction(string A){
		if (A == "Play") {
			// Every Play press resets the selection to level 1 and gun 1, whatever was chosen
			// before.
			SceneLevel1 (1);
			MainPlayPanel.SetActive (false);
			SettingPanel.SetActive (false);
			GunsPanel.SetActive (false);
			LevelGunPlayPanel.SetActive(true);
			LevelButtons2.SetActive(false);
			LevelButtons1.SetActive(true);
			
			SceneLevelButn[0].interactable=false;
			SceneLevelButn[1].interactable=true;
			SettingBtn.interactable=true;
			GunsButn.interactable=true;
			LevelsButn.interactable=false;
			LevelGunPlayPanel.GetComponent<Image>().enabled =true;
			GunSlection(1);
			// Records which level page is showing as "Active1" or "Active2"; the "Level1" and
			// "Level2" actions write the same key.
			PlayerPrefs.SetString("LevelActive","Active1");
			if (admobobj != null)
				admobobj.showInterstitial ();
		}

		if (A == "MoreGame") {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tankgame");
		}
		if (A == "Exit") {
			Application.Quit();
		}
		if (A == "Setting") {
			
			MainPlayPanel.SetActive (false);
			SettingPanel.SetActive (true);
			GunsPanel.SetActive (false);
			LevelButtons1.SetActive(false);
			LevelButtons2.SetActive(false);
			GunsButn.interactable=true;
			LevelsButn.interactable=true;
			SettingBtn.interactable=false;
			if (admobobj != null)
				admobobj.showInterstitial ();
			LevelGunPlayPanel.GetComponent<Image>().enabled =false;
		}
		if (A == "Back") {
			
			MainPlayPanel.SetActive (true);
			SettingPanel.SetActive (false);
			LevelGunPlayPanel.SetActive(false);
			if (admobobj != null)
				admobobj.showInterstitial ();
		}

		if (A == "GunPanel") {
			SettingPanel.SetActive (false);
			GunsButn.interactable=false;
			LevelsButn.interactable=true;
			SettingBtn.interactable=true;
			GunsPanel.SetActive(true);
			LevelButtons1.SetActive(false);
			LevelButtons2.SetActive(false);
			LevelGunPlayPanel.GetComponent<Image>().enabled =true;
		}

		if (A == "Levels") {
			GunsButn.interactable=true;
			LevelsButn.interactable=false;
			SettingBtn.interactable=true;
			MainPlayPanel.SetActive (false);
			SettingPanel.SetActive (false);
			GunsPanel.SetActive (false);
			LevelGunPlayPanel.SetActive(true);
			LevelButtons1.SetActive(true);
			LevelButtons2.SetActive(false);
			LevelGunPlayPanel.GetComponent<Image>().enabled =true;

		}

		if (A == "Level1") {
			PlayerPrefs.SetString("LevelActive","Active1");
			LevelButtons1.SetActive(true);
			LevelButtons2.SetActive(false);
			SceneLevelButn[0].interactable=false;
			SceneLevelButn[1].interactable=true;
		}

		if (A == "Level2") {
			PlayerPrefs.SetString("LevelActive","Active2");
			LevelButtons1.SetActive(false);
			LevelButtons2.SetActive(true);
			SceneLevelButn[1].interactable=false;
			SceneLevelButn[0].interactable=true;
		}

		if (A == "GamePlayScene") {
			
			LoadingPanel.SetActive(true);
			// Stores the gun and level chosen in this menu under "SlectedGun" and "SceneLevel1";
			// SceneLevel1 leaves Levels1 at 0 if level 1 was never selected.
			PlayerPrefs.SetInt("SlectedGun",GunSlected);
			Application.LoadLevel("Demo Scene");
			PlayerPrefs.SetInt("SceneLevel1",Levels1);
			SettingPanel.SetActive (false);
			LevelGunPlayPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Guns 1 and 2 are always selectable; 3 needs the level 5 flag and 4 the level 8 flag. A
	/// locked gun leaves GunSlected, the saved "Gun" value and the buttons unchanged.
	/// </summary>
	public void GunSlection(int Guns){
		
		if (Guns == 1) {
			PlayerPrefs.SetInt("Gun",1);
			GunSlected = Guns;
			GunsButon[0].GetComponent<Button>().interactable=false;
			GunsButon[1].GetComponent<Button>().interactable=true;
			GunsButon[2].GetComponent<Button>().interactable=true;
			GunsButon[3].GetComponent<Button>().interactable=true;
			
		}
		if (Guns == 2) {
			PlayerPrefs.SetInt("Gun",2);
			GunSlected = Guns;
			GunsButon[0].GetComponent<Button>().interactable=true;
			GunsButon[1].GetComponent<Button>().interactable=false;
			GunsButon[2].GetComponent<Button>().interactable=true;
			GunsButon[3].GetComponent<Button>().interactable=true;
			
		}
		if (Guns == 3) {
			// Gun 3 shares the level 5 unlock flag that UnlocklLevelScene reads, so both open
			// together.
			if(PlayerPrefs.GetInt("UnlockLevel5")==5)
			{
			PlayerPrefs.SetInt("Gun",3);
			GunSlected = Guns;
			GunsButon[0].GetComponent<Button>().interactable=true;
			GunsButon[1].GetComponent<Button>().interactable=true;
			GunsButon[2].GetComponent<Button>().interactable=false;
			GunsButon[3].GetComponent<Button>().interactable=true;
			}
		}
		if (Guns == 4) {
			if(PlayerPrefs.GetInt("UnlockLevel8")==8)
			{
			PlayerPrefs.SetInt("Gun",4);
			GunSlected = Guns;
			GunsButon[0].GetComponent<Button>().interactable=true;
			GunsButon[1].GetComponent<Button>().interactable=true;
			GunsButon[2].GetComponent<Button>().interactable=true;
			GunsButon[3].GetComponent<Button>().interactable=false;
			}
		}
	}

	public void SceneLevel1(int level)
	{

	

		// Only buttons 1 to totalUnlockLevel are touched. With totalUnlockLevel 3 and level 2,
		// buttons 0 and 2 become interactable, button 1 does not, and Levels1 becomes 2. A level
		// above the bound leaves Levels1 unchanged and every unlocked button interactable.
		for (int i=1; i<=totalUnlockLevel; i++) {
			if(i==level)
			{
			Levels1=level;
			SceneLevel1Btn[i-1].GetComponent<Button>().interactable=false;
			}
			else if(i!=level)
			{
			SceneLevel1Btn[i-1].GetComponent<Button>().interactable=true;
		    }
		}
	}

	void UnlocklLevelScene()
	{
		// Each flag must hold its own level number, and a missing key reads as 0. The checks are
		// independent and later ones overwrite totalUnlockLevel, so it ends at the highest set
		// flag. With only levels 2 and 5 set, totalUnlockLevel becomes 5 and LockButn[0] and [3]
		// are hidden, while levels 3 and 4 keep their overlays but fall inside the SceneLevel1
		// range.
		if(PlayerPrefs.GetInt("UnlockLevel2")==2)
		{
			totalUnlockLevel=2;
			LockButn[0].SetActive(false);

		}
		if(PlayerPrefs.GetInt("UnlockLevel3")==3)
		{
			totalUnlockLevel=3;
			LockButn[1].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel4")==4)
		{
			totalUnlockLevel=4;
			LockButn[2].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel5")==5  )
		{  
			totalUnlockLevel=5;
			LockButn[3].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel6")==6)
		{
			totalUnlockLevel=6;
			LockButn[4].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel7")==7)
		{
			totalUnlockLevel=7;
			LockButn[5].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel8")==8)
		{
			totalUnlockLevel=8;
			LockButn[6].SetActive(false);
		}

		if(PlayerPrefs.GetInt("UnlockLevel9")==9)
		{
			totalUnlockLevel=9;
			LockButn[7].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel10")==10)
		{
			totalUnlockLevel=10;
			LockButn[8].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel11")==11)
		{
			totalUnlockLevel=11;
			LockButn[9].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel12")==12)
		{
			totalUnlockLevel=12;
			LockButn[10].SetActive(false);
		}

		if(PlayerPrefs.GetInt("UnlockLevel13")==13)
		{
			totalUnlockLevel=13;
			LockButn[11].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel14")==14)
		{
			totalUnlockLevel=14;
			LockButn[12].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel15")==15)
		{
			totalUnlockLevel=15;
			LockButn[13].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel16")==16)
		{
			totalUnlockLevel=16;
			LockButn[14].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel17")==17)
		{
			totalUnlockLevel=17;
			LockButn[15].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel18")==18)
		{
			totalUnlockLevel=18;
			LockButn[16].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel19")==19)
		{
			totalUnlockLevel=19;
			LockButn[17].SetActive(false);
		}
		if(PlayerPrefs.GetInt("UnlockLevel20")==20)
		{
			totalUnlockLevel=20;
			LockButn[18].SetActive(false);
		}



	}

	void UnlocklLevelScene2()
	{
	}
	
}
