/*
 * Drives the menus through commands: the ball carousel and buying with coins, the lottery machine,
 * timed and question popups, switching language, the tweak and vehicle panels, the store test
 * scene and the Setter helpers. Most tests make changes and then call Restart, so values held only
 * in memory fail and values stored in PlayerPrefs pass. Each test starts from GameTest's fresh
 * data folder and scene, with no coins and ball 0 chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Always English, whatever language the game is set to.
	/// </summary>
	static string En(SBStrings.eString e) => SBStrings.englishStrings[(int)e];

	// one of the lottery machine's balls drops into its box
	static string Lotto(string name) => Do("contact enter " + name + " LottoCaptureBox", "wait 0.5");

	[Fact]
	public void ChoosingABallOnTheBallScreen()
	{
		BallSelection bs = Get<BallSelection>();
		GameControl gc = Get<GameControl>();
		// Three left swipes move the highlight from ball 0 to Ball03, with waits so the carousel
		// settles between swipes.
		string s = Do("click BallSelection.ShowSelector", "wait 1", "swipe left", "wait 0.5", "swipe left", "wait 0.5", "swipe left", "wait 1", "show");
		Assert.True(bs.isShowing());
		Assert.Contains("BallNameText: Ball03", s);
		Assert.Contains("BSMaxSpeedText: ????", s);
		// The highlighted ball is scaled up past 1.1.
		Assert.True(GameObject.Find("Ball03").transform.localScale.x > 1.1f);
		// The padlock shows because Ball03 is locked.
		Assert.NotNull(GameObject.Find("BSPadlock"));

		// Back to Ball01. Selecting it with no coins fails with a message and leaves it locked.
		s = Do("swipe right", "wait 0.5", "swipe right", "wait 1", "click BallSelection.selectBall 2", "show");
		Assert.Contains("BSItemText: Ball01", s);
		Assert.Contains("BSWeightText: 11", s);
		Assert.Contains("BallInfoText: " + En(SBStrings.eString.eNOTENOUGHCOINS), s);
		Assert.Equal(1, bs.theballs_locked[1]);

		Lotto("LottoBall");
		// The lottery pays 250 coins, and buying Ball01 then spends 100, leaving 0 + 250 - 100 =
		// 150.
		Do("click BallSelection.selectBall 2", "wait 1");
		Assert.Equal(150, gc.coinscollected);
		Assert.Equal(0, bs.theballs_locked[1]);
		Assert.Null(GameObject.Find("BSPadlock"));

		// Colour 3 is picked and the tap confirms the choice, which closes the screen and logs the
		// ball and its green trail.
		s = Do("click BallSelection.colorSelect 3", "tap", "wait 1");
		Assert.Contains("Analytics: BallSelect {ball=Ball01, trailcolor=0.00,1.00,0.00}", s);
		Assert.False(bs.isShowing());
		Assert.True(gc.menu.activeSelf);
		Assert.Equal(1, bs.currentlyplayingwith);
		// Child 3 of the player is Trail3, the trail picked above.
		Assert.True(gc.playerobj.transform.GetChild(3).gameObject.activeSelf);	// Trail3

		Restart();
		Assert.Equal(1, Get<BallSelection>().currentlyplayingwith);
		Assert.Equal(0, Get<BallSelection>().theballs_locked[1]);
		// The chosen ball, its unlock and the coin count all survive Restart.
		Assert.Equal(150, Get<GameControl>().coinscollected);
	}

	[Fact]
	public void ALockedBallIsNotChosenAndBackRestoresTheTrail()
	{
		BallSelection bs = Get<BallSelection>();
		Transform player = Get<GameControl>().playerobj.transform;
		// Tapping a locked ball (Ball01) does not choose it. The screen stays open and no
		// "ballselected" key is written.
		Do("click BallSelection.ShowSelector", "wait 1", "swipe left", "wait 1", "tap", "wait 1");
		Assert.True(bs.isShowing());
		Assert.False(PlayerPrefs.HasKey("ballselected"));
		// Back throws away the colour picked on the screen: the trail returns to Trail0 and child
		// 5 stays off.
		Do("click BallSelection.colorSelect 5", "click BallSelection.backPressed", "wait 1");
		Assert.False(bs.isShowing());
		Assert.True(Get<GameControl>().menu.activeSelf);
		Assert.Equal(0, bs.currentlyplayingwith);
		Assert.True(player.GetChild(0).gameObject.activeSelf);	// Trail0
		Assert.False(player.GetChild(5).gameObject.activeSelf);
	}

	[Fact]
	public void TheLotteryUnlocksTheCapturedBallOrPays()
	{
		Transform drum = GameObject.Find("LottoMachine").GetComponent<LottoMachineController>().drum;
		float z0 = drum.rotation.eulerAngles.z;
		string s = Lotto("Ball05");
		// Checked after Lotto because z0 was read before it. A non-zero angle means the drum has
		// turned since the scene was built.
		Assert.NotEqual(0f, z0);	// spinning since the start
		Assert.Contains("Analytics: LotteryResult {result=Ball05}", s);
		Assert.Equal(0, Get<BallSelection>().theballs_locked[5]);
		// Unlocking by lottery is saved to PlayerPrefs as 0 under the ball's name and costs no
		// coins.
		Assert.Equal(0, PlayerPrefs.GetInt("Ball05"));
		Assert.Equal(0, Get<GameControl>().coinscollected);
		float z1 = drum.rotation.eulerAngles.z;
		Do("wait 1");
		// The drum stops once a ball has been captured.
		Assert.Equal(z1, drum.rotation.eulerAngles.z);

		Restart();
		Assert.Contains("Analytics: LotteryResult {result=COINS}", Lotto("LottoBall"));
		// A capture of LottoBall pays 250 coins, and they are saved.
		Assert.Equal(250, Get<GameControl>().coinscollected);
		Assert.Equal(250, PlayerPrefs.GetInt("coins"));
		// the box holds one ball: a second one is not captured
		Assert.Equal("", Lotto("Ball07"));
		// The refused second ball stays locked.
		Assert.Equal(1, Get<BallSelection>().theballs_locked[7]);
	}

	[Fact]
	public void PopupsCloseThemselvesOrAnswerYesAndNo()
	{
		UIController ui = Get<UIController>();
		ui.ShowUIPopup("Hello there");
		// A plain popup stays up until between 3.9 and 4.1 s.
		Assert.Contains("PopupText: Hello there", Do("wait 3.9", "show"));
		Assert.DoesNotContain("PopupText", Do("wait 0.2", "show"));
		// closing a popup stops its timer, which would otherwise close the next one early
		ui.ShowUIPopup("First");
		// First shown at 0 s and closed at 1 s, then Second shown at 3 s and checked at 5 s. A
		// leftover 4 s timer from First would have closed Second at 4 s.
		Do("wait 1", "click UIController.CloseUIPopup", "wait 2");
		ui.ShowUIPopup("Second");
		Do("wait 2");
		Assert.Contains("PopupText: Second", Do("show"));
		Do("click UIController.CloseUIPopup");
		// a question shown over a timed popup waits for its answer
		ui.ShowUIPopup("Timed");
		Do("wait 1");
		// Type 1 makes this a yes/no question. It is still up 5 s after the timed popup appeared,
		// so the timed popup's timer no longer closes it.
		ui.ShowUIPopup(En(SBStrings.eString.eRatePopup), 1);
		Assert.Contains("PopupText: " + En(SBStrings.eString.eRatePopup), Do("wait 4", "show"));
		Do("click UIController.popupNo");

		// nothing in the game shows the two questions yet: the test asks them
		ui.ShowUIPopup(En(SBStrings.eString.eRatePopup), 1);
		Assert.Contains("PopupText: " + En(SBStrings.eString.eRatePopup), Do("wait 5", "show"));
		// Yes on the rating question opens the store listing and closes the popup.
		Assert.Contains("OpenURL: market://details?id=com.example.app", Do("click UIController.popupYes"));
		Assert.DoesNotContain("PopupText", Do("show"));
		ui.ShowUIPopup(En(SBStrings.eString.eLovePopup), 2);
		// Type 2 logs the answer as a LoveGame event. No logs false and opens nothing.
		Assert.Contains("Analytics: LoveGame {love=True}", Do("click UIController.popupYes"));
		ui.ShowUIPopup(En(SBStrings.eString.eLovePopup), 2);
		string s = Do("click UIController.popupNo");
		Assert.Contains("Analytics: LoveGame {love=False}", s);
		Assert.DoesNotContain("OpenURL", s);
	}

	[Fact]
	public void ChangingTheLanguageRefillsTheTextsAndSwapsTheFonts()
	{
		GameControl gc = Get<GameControl>();
		// Index 4 selects Russian. The 2 s wait lets the ball screen go off first.
		string s = Do("wait 2", "click LanguageChanges.changeLanguage 4", "show");	// the ball screen has gone off
		string[] ru = SBStrings.russianStrings;
		Assert.Contains("PracticeTitleText: " + ru[(int)SBStrings.eString.ePRACTICETITLE], s);
		Assert.Equal(ru[(int)SBStrings.eString.eChooseAShip], Get<LanguageChanges>().objShipText.GetComponent<Text>().text);
		Assert.StartsWith(ru[(int)SBStrings.eString.eKEEPTAPPING], gc.instructiontext.text);
		Assert.Equal(ru[(int)SBStrings.eString.ePAUSED], gc.pausedtext.text);
		// The font is swapped along with the text, and the graphics switch to their _russian
		// sprites.
		Assert.Equal("RussianFont", gc.pausedtext.font.name);
		Assert.Equal("Graphic_russian00", GameObject.Find("Graphic00").GetComponent<Image>().sprite.name);
		Assert.Equal("EarnCoinIcon_russian00", gc.coinbutton.sprite.name);

		// Index 0 selects French, and the texts are refilled again.
		s = Do("click LanguageChanges.changeLanguage 0", "show");
		Assert.Contains("PracticeTitleText: " + SBStrings.frenchStrings[(int)SBStrings.eString.ePRACTICETITLE], s);
		Assert.Equal(SBStrings.frenchStrings[(int)SBStrings.eString.ePAUSED], gc.pausedtext.text);
		// Test button 0 is expected to be off after the switch.
		Assert.False(gc.testbuttons[0].activeSelf);
	}

	[Fact]
	public void TweakPanelsPauseEditSaveAndTakeEffect()
	{
		GameSettings gs = Get<GameSettings>();
		Text label = gs.uibutton[0].transform.GetChild(0).GetComponent<Text>();
		Do("click GameSettings.tweakerButtonPressed");
		// Opening the tweak panel pauses the game with timeScale 0.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("InputText: 30", Do("click GameSettings.buttonPressed 0", "show"));
		Assert.Equal(30f, gs.slider.GetComponent<Slider>().value);
		// The slider updates the label only; the value is changed and saved by the input edit that
		// follows.
		Do("click GameSettings.sliderPressed 45");
		Assert.Equal("Start Time 45", label.text);
		Do("click GameSettings.inputValueChanged 40");
		Assert.Equal(40, gs.starttime);
		Assert.Equal("Start Time 40", label.text);
		// The edit is saved under the setting's label, "Start Time".
		Assert.Equal(40, PlayerPrefs.GetInt("Start Time"));
		Assert.Contains("Default00: 30", Do("show"));
		// Toggling hides the default values shown beside the settings.
		Assert.DoesNotContain("Default00", Do("click GameSettings.toggleShowDefaults", "show"));
		Do("click GameSettings.tweakerButtonPressed");
		// Closing the panel resumes time and hides it.
		Assert.Equal(1f, Time.timeScale);
		Assert.False(gs.tweakUI.activeSelf);

		Restart();
		Assert.Equal(40, Get<GameSettings>().starttime);
		// Saved 40, two seconds into the run, shows 40 - 2 = 38.
		Assert.Contains("TimeText: 38", Do("click GameControl.playPressed", "tap", "tap", "wait 2", "show"));
		Do("click GameSettings.resetDefaultsPressed");
		// Reset restores the default 30 both in memory and in PlayerPrefs.
		Assert.Equal(30, Get<GameSettings>().starttime);
		Assert.Equal(30, PlayerPrefs.GetInt("Start Time"));
	}

	[Fact]
	public void TheVehiclePanelEditsFloatsAndSwitchesPanels()
	{
		GameSettings gs = Get<GameSettings>();
		// The vehicle panel replaces the tweak panel while the game stays paused.
		Do("click GameSettings.tweakerButtonPressed", "click GameSettings.twerkerButtonPressed");
		Assert.False(gs.tweakUI.activeSelf);
		Assert.True(gs.twerkUI.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// With no vehicle setting chosen, a float edit leaves tweak 0's label unchanged.
		Do("click GameSettings.inputValueChangedFloat 5");	// no vehicle setting chosen yet
		Assert.Equal("Start Time 30", gs.uibutton[0].transform.GetChild(0).GetComponent<Text>().text);
		// Setting 33 is Taxi Minspeed, saved as a float under its label.
		Do("click GameSettings.buttonPressed 33", "click GameSettings.inputEndEditFloat 7.5");
		Assert.Equal(7.5f, gs.SV01_Minspeed);
		Assert.Equal(7.5f, PlayerPrefs.GetFloat("Taxi Minspeed"));
		Assert.Equal("Taxi Minspeed 7.5", gs.uibutton[33].transform.GetChild(0).GetComponent<Text>().text);
		// Reset returns it to 10, and pressing the vehicle button again closes the panel and
		// resumes time.
		Do("click GameSettings.resetTwerkerPressed", "click GameSettings.twerkerButtonPressed");
		Assert.Equal(10f, gs.SV01_Minspeed);
		Assert.Equal(1f, Time.timeScale);
		Restart();
		// After Restart the reset value holds and the start time is untouched.
		Assert.Equal(10f, Get<GameSettings>().SV01_Minspeed);
		Assert.Equal(30, Get<GameSettings>().starttime);
	}

	[Fact]
	public void TheStoreTestSceneOpensTheListingForViewAppOnly()
	{
		Assert.Equal("OpenURL: market://details?id=com.example.app", Do("click AppstoreTestScene.OnButtonClick ViewApp").Trim());
		// RateApp prints nothing, so it opens no URL.
		Assert.Equal("", Do("click AppstoreTestScene.OnButtonClick RateApp"));
	}

	[Fact]
	public void SettersChangeTheNamedObjectsOrReportMissing()
	{
		// Objects are created below and then found by name; each setter returns 1 when it finds
		// its target and -1 when it does not.
		Setter st = Get<Setter>();
		TextMesh sign = new GameObject("Sign").AddComponent<TextMesh>();
		SpriteRenderer sr = new GameObject("Spr").AddComponent<SpriteRenderer>();
		sr.transform.position = new Vector3(1f, 2f, 3f);
		Sprite star = new Sprite { name = "Star" };
		ParticleSystem ps = new GameObject("Sparks").AddComponent<ParticleSystem>();
		GameObject holder = new GameObject("Holder");
		GameObject child = new GameObject("Child");
		child.transform.SetParent(holder.transform, false);
		iTweenEvent tween = child.AddComponent<iTweenEvent>();
		tween.tweenName = "pop";

		Assert.Equal(1, st.SetTextMeshText("Sign", "Hi"));
		Assert.Equal("Hi", sign.text);
		Assert.Equal(1, st.SetSpriteColor("Spr", Color.red));
		Assert.Equal(Color.red, sr.color);
		Assert.Equal(1, st.SetSpriteY("Spr", 5f));
		Assert.Equal(new Vector3(1f, 5f, 3f), sr.transform.position);
		Assert.Equal(1, st.SetSpriteXY("Spr", 7f, 8f));
		Assert.Equal(new Vector3(7f, 8f, 3f), sr.transform.position);
		Assert.Equal(1, st.SetSprite("Spr", "Star"));
		// SetSprite finds the Star sprite created above by its name.
		Assert.Same(star, sr.sprite);
		Assert.Equal(1, st.SetParticleColor("Sparks", Color.blue));
		Assert.Equal(Color.blue, ps.startColor);
		st.playTween("Holder", "pop");
		Assert.True(tween.isPlaying);
		st.setChildrenLayerMaskOf("Holder", "UI");
		// Layer 5 is Unity's built-in UI layer.
		Assert.Equal(5, child.layer);
		st.setRendererEnabled(sr.gameObject, false);
		Assert.False(sr.enabled);

		Assert.Equal(-1, st.SetTextMeshText("Nobody", "Hi"));
		// "Sign" exists but has no SpriteRenderer, which counts as missing.
		Assert.Equal(-1, st.SetSpriteColor("Sign", Color.red));
		Assert.Equal(-1, st.SetSpriteY("Nobody", 1f));
		Assert.Equal(-1, st.SetSprite("Spr", "NoSuchSprite"));
		Assert.Equal(-1, st.SetSprite("Nobody", star));
		Assert.Equal(-1, st.SetParticleColor("Nobody", Color.blue));
		// The failed sprite calls leave the earlier sprite in place.
		Assert.Same(star, sr.sprite);
	}
}
