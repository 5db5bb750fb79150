/*
 * Builds the game's main scene in code and records which UI handlers the scene's controls call.
 * Build resets the engine host, hands BuildObjects to LoadScene as the loader, then steps two
 * frames. BuildObjects creates every object through a few small helpers (Obj, UI, Canvas, Label,
 * Img, Particles, Prefab) and then fills each game component's fields with references to the
 * objects made before it. The statics uifont, screenmid and Controls are shared by the helpers, so
 * uifont must be set before the first Label call. The click command reads Controls, so only
 * handlers passed to Control here can be invoked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Builds the main scene in code, as the engine would load it: the objects with the names, tags and
/// layers the scripts look for, the game's components and their inspector fields. Art is missing, so
/// meshes, sprites, fonts, clips and materials are blank placeholders; inspector data takes the
/// plainest values.
/// </summary>
public static class SceneBuilder
{
	/// <summary>
	/// Sizes every per-ball array below (balls, their particles, and BallSelection's locked, buy,
	/// coin, code, flying, night and sprite tables). SelfieBall must be an index in 0..62; that
	/// slot is named "Selfieball" instead of "Ball58".
	/// </summary>
	public const int NumBalls = 63;
	public const int SelfieBall = 58;
	/// <summary>
	/// Number of trial buttons (TrialButton00..TrialButton12) and of trial icon sprites, both for
	/// the default language and for each language in LanguageChanges.
	/// </summary>
	const int NumStages = 13;	// LevelSpawner's stage table
	/// <summary>
	/// Number of tweak buttons: TweakButton00..TweakButton32 go under TweakUI and
	/// TweakButton33..TweakButton51 under TwerkUI, each with a "Label" and a "DefaultNN" child.
	/// </summary>
	const int NumSettings = 52;	// GameSettings' tweak slots
	/// <summary>
	/// Used for the Trail0..Trail7 children of the player and for TrailButton0..TrailButton7; the
	/// eight trailcolors set on BallSelection match this count.
	/// </summary>
	const int NumTrails = 8;
	/// <summary>
	/// Only the player object is put on this layer.
	/// </summary>
	const int PlayerLayer = 9;	// left out of the lane and guide casts

	/// <summary>
	/// A new Font is made on each build. Label, the buy buttons' Text and LanguageChanges.blueberry
	/// all share this one instance.
	/// </summary>
	static Font uifont;
	/// <summary>
	/// Every UI helper places its object here in world space. The popup's side panels and the ball
	/// card's left and right anchors are placed relative to it: 540 ± 1620 on x for the sides, 960
	/// ± 1920 on y for top and bottom, and 540 ± 270 for the cards.
	/// </summary>
	static Vector3 screenmid = new Vector3(540f, 960f, 0f);

	/// <summary>The handlers, as `Class.method`, that the scene's buttons, sliders and input fields call.</summary>
	public static readonly HashSet<string> Controls = new HashSet<string>();

	/// <summary>
	/// Drops whatever scene there was and loads a new main scene (Awake and OnEnable run once every
	/// field is set), then runs the two frames the engine shows before a finger can reach the screen:
	/// Start everywhere, then the game's setup that waits a frame for it.
	/// </summary>
	public static void Build()
	{
		// Reset comes first so the objects and handlers of a previous build do not survive into
		// the new scene.
		EngineHost.Reset();
		EngineHost.LoadScene(BuildObjects);
		// Program.Main calls Build once before it reads any command, so the first command's frame
		// follows these two.
		EngineHost.Step();
		EngineHost.Step();
	}

	static void BuildObjects()
	{
		// Set before any Label call, because Label reads it.
		uifont = new Font { name = "Blueberry" };
		// Cleared so that a rebuild does not leave handlers from the last scene clickable.
		Controls.Clear();

		// ---- world
		GameObject cam = Obj("Main Camera");
		// The "MainCamera" tag is what Unity's Camera.main looks up.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 4f, -6f);
		cam.AddComponent<Camera>();
		AutoCam autocam = cam.AddComponent<AutoCam>();
		autocam.height = 2f;	// the menu's: level with the ball screen's middle ball (a run sets 3)

		Light sun = Obj("Directional Light").AddComponent<Light>();
		sun.transform.rotation = Quaternion.Euler(50f, -30f, 0f);

		GameObject playerobj = Obj("Player");
		// Only the layer number is set here; LayerMask tests elsewhere compare against it.
		playerobj.layer = PlayerLayer;
		// at rest until a run starts and Player.reset frees it: the stand-in has no contacts to hold
		// it on the ground, and the menu camera follows it
		playerobj.transform.position = new Vector3(0f, 1f, 0f);
		playerobj.AddComponent<Rigidbody>().isKinematic = true;
		playerobj.AddComponent<SphereCollider>();
		playerobj.AddComponent<MeshFilter>();
		playerobj.AddComponent<Renderer>();
		// Trail0..Trail7 are plain children with no components; NumTrails must stay equal to the
		// length of the trail colours.
		for (int i = 0; i < NumTrails; i++)
			Obj("Trail" + i, playerobj);
		GameObject hat = Obj("Hat", playerobj);
		hat.AddComponent<MeshFilter>();
		hat.AddComponent<Renderer>();
		// The menu camera follows the player object from the first frame.
		autocam.target = playerobj.transform;

		GameObject effects = Obj("PlayerEffects");
		Obj("PlayerLight", effects).AddComponent<SetPosToPlayer>();
		Obj("BallChain", effects).AddComponent<BallChain>();
		GameObject wormhole = Obj("WormHole", effects);
		wormhole.AddComponent<Renderer>();
		wormhole.AddComponent<WormHole>();
		// The shot starts inactive and is only reachable through Player.weaponArray, which is set
		// further down.
		GameObject shot = Obj("PlasmaShot", effects, false);
		shot.AddComponent<BoxCollider>().isTrigger = true;
		// The hit particles are a child of the shot, so they are inactive along with it.
		shot.AddComponent<WeaponFire>().hitparticle = Particles("ShotHit", shot);

		// ---- canvases
		GameObject hud = Canvas("HUDCanvas");
		GameObject menucanvas = Canvas("MenuCanvas");
		GameObject resultscanvas = Canvas("ResultsCanvas");
		GameObject popupcanvas = Canvas("PopupCanvas");
		GameObject tweakcanvas = Canvas("TweakCanvas");

		Text timetext = Label("TimeText", hud);
		Text cointext = Label("CoinText", hud);
		Text mphtext = Label("MphText", hud);
		// The boards start inactive; GameControl receives references to them further down.
		GameObject messageboard = UI("MessageBoard", hud, false);
		Text messagetext = Label("MessageText", messageboard);
		GameObject thumbupboard = UI("ThumbUpBoard", hud, false);
		GameObject thumbdownboard = UI("ThumbDownBoard", hud, false);
		GameObject welldoneboard = UI("WellDoneBoard", hud, false);
		GameObject noticeboard = UI("NoticeBoard", hud, false);
		Text noticetitle = Label("NoticeTitleText", noticeboard);
		Text noticebody = Label("NoticeBodyText", noticeboard);
		GameObject pausepanel = UI("PausePanel", hud, false);
		Text pausedtext = Label("PausedText", pausepanel);
		// Img has no active parameter, so the overlay is switched off in a separate step after it
		// is made.
		GameObject hitstopoverlay = Img("HitStopOverlay", hud).gameObject;
		hitstopoverlay.SetActive(false);
		GameObject finger = UI("Finger", hud);
		// The Animator is the only component on the finger; TutorialController.finger points here.
		finger.AddComponent<Animator>();

		GameObject menu = UI("Menu", menucanvas);
		// These objects share the "UITween" tag: the menu, the results board, the two buy buttons
		// and the two price panels.
		menu.tag = "UITween";
		// Only the play button gets a Button component; the other menu entries only register their
		// handler names.
		Control(UI("PlayButton", menu), "GameControl.playPressed").AddComponent<Button>();
		Control(UI("BallsButton", menu), "BallSelection.ShowSelector");
		Control(UI("LanguageButton", menu), "LanguageChanges.changeLanguage");
		Control(UI("RestoreButton", menu), "Purchaser.RestorePurchases");
		Image coinbutton = Img("CoinButton", menu);
		Text instructiontext = Label("InstructionText", menu);
		GameObject practice = UI("PracticePanel", menu);
		Text practicetext = Label("PracticeText", practice);
		Text practicetitle = Label("PracticeTitleText", practice);
		Text unlockpractice = Label("UnlockPracticeText", practice);
		Image[] trialbuttons = new Image[NumStages];
		for (int i = 0; i < NumStages; i++)
			trialbuttons[i] = Control(UI("TrialButton" + i.ToString("D2"), practice), "GameControl.trialPressed").AddComponent<Image>();
		// Eighteen menu graphics; graphics.Length also sets how many sprites each language gets in
		// its graphics_ array.
		GameObject[] graphics = new GameObject[18];
		for (int i = 0; i < graphics.Length; i++)
			graphics[i] = Img("Graphic" + i.ToString("D2"), menu).gameObject;
		GameObject lotterypanel = UI("LotteryPanel", menu, false);
		Text lotterytext = Label("LotteryText", lotterypanel);
		// Both test buttons also go to GameSettings and to GameControl.testbuttons.
		GameObject tweakerbutton = Control(UI("TweakerButton", menu), "GameSettings.tweakerButtonPressed");
		GameObject twerkerbutton = Control(UI("TwerkerButton", menu), "GameSettings.twerkerButtonPressed");

		GameObject resultsboard = UI("ResultsBoard", resultscanvas, false);
		resultsboard.tag = "UITween";
		Text resultstext = Label("ResultsText", resultsboard);
		Text scoreboardtext = Label("ScoreboardText", resultsboard);
		Text scorestext = Label("ScoresText", resultsboard);
		Text thisgotext = Label("ThisGoText", resultsboard);
		Text yourbesttext = Label("YourBestText", resultsboard);
		Text alltimetext = Label("AllTimeText", resultsboard);
		Text signintext = Label("SignInText", resultsboard);
		Text signintoviewtext = Label("SignInToViewText", resultsboard);
		GameObject progress = UI("ProgressPanel", resultsboard);
		Text weighttext = Label("WeightText", progress);
		Text maxspeedtext = Label("MaxSpeedText", progress);
		Text coinmagnettext = Label("CoinMagnetText", progress);
		Text sidepowertext = Label("SidePowerText", progress);
		Text shieldtext = Label("ShieldStrengthText", progress);
		Text droppowertext = Label("DropPowerText", progress);
		GameObject cardimage = Img("CardImage", progress).gameObject;
		GameObject cardbounce = UI("CardBounce", progress);
		Control(UI("ProgressSelectButton", progress), "BallSelection.progressUIselectBall");
		GameObject scorepanel = UI("ScorePanel", resultsboard);
		// This order maps to Scoring's fields by index (0 clouds … 7 money); reordering the names
		// swaps which text each score writes to.
		string[] scorenames = { "Clouds", "Strikes", "Animals", "Humans", "Damage", "Score", "Distance", "Money" };
		Text[] scoretexts = new Text[scorenames.Length];
		for (int i = 0; i < scorenames.Length; i++)
			scoretexts[i] = Label(scorenames[i] + "Text", scorepanel);

		GameObject uiPopup = UI("UIPopup", popupcanvas);
		GameObject popuppanel = UI("PopupPanel", uiPopup);
		Text popuptext = Label("PopupText", popuppanel);
		GameObject yesbutton = Control(UI("YesButton", uiPopup), "UIController.popupYes");
		GameObject nobutton = Control(UI("NoButton", uiPopup), "UIController.popupNo");
		GameObject closebutton = Control(UI("CloseButton", uiPopup), "UIController.CloseUIPopup");
		GameObject[] sides = {
			UI("SideLeft", popupcanvas), UI("SideRight", popupcanvas), UI("SideTop", popupcanvas), UI("SideBottom", popupcanvas) };
		// Left and right sit 1620 units either side of screenmid's x of 540; top and bottom sit
		// 1920 units above and below its y of 960.
		sides[0].transform.position = new Vector3(-1080f, 960f, 0f);
		sides[1].transform.position = new Vector3(2160f, 960f, 0f);
		sides[2].transform.position = new Vector3(540f, 2880f, 0f);
		sides[3].transform.position = new Vector3(540f, -960f, 0f);

		GameObject tweakUI = UI("TweakUI", tweakcanvas, false);
		GameObject twerkUI = UI("TwerkUI", tweakcanvas, false);
		Button[] uibuttons = new Button[NumSettings];
		GameObject[] defaulttext = new GameObject[NumSettings];
		for (int i = 0; i < NumSettings; i++)
		{
			// Example: i = 32 lands in TweakUI and i = 33 in TwerkUI, so 33 buttons go to one
			// panel and 19 to the other.
			GameObject b = Control(UI("TweakButton" + i.ToString("D2"), i < 33 ? tweakUI : twerkUI), "GameSettings.buttonPressed");
			uibuttons[i] = b.AddComponent<Button>();
			Label("Label", b);
			defaulttext[i] = Label("Default" + i.ToString("D2"), b).gameObject;
		}
		GameObject slider = Control(UI("Slider", tweakUI), "GameSettings.sliderPressed");
		// The tweak slider runs to 100 and the twerker slider to 200; both keep Slider's default
		// minimum.
		slider.AddComponent<Slider>().maxValue = 100f;
		Text inputtext = Label("InputText", tweakUI);
		// The input text registers two handlers, one for value changes and one for end of edit.
		Control(inputtext.gameObject, "GameSettings.inputValueChanged", "GameSettings.inputEndEdit");
		Control(UI("ResetDefaultsButton", tweakUI), "GameSettings.resetDefaultsPressed");
		Control(UI("ShowDefaultsButton", tweakUI), "GameSettings.toggleShowDefaults");
		GameObject twerkerslider = UI("TwerkerSlider", twerkUI);
		twerkerslider.AddComponent<Slider>().maxValue = 200f;
		GameObject twerkerinput = Control(Label("TwerkerInputText", twerkUI).gameObject, "GameSettings.inputValueChangedFloat", "GameSettings.inputEndEditFloat");
		Control(UI("ResetTwerkerButton", twerkUI), "GameSettings.resetTwerkerPressed");

		// ---- the ball screen: the balls and their UI hide with the selector (once its Start has run)
		GameObject selector = Obj("BallSelection");
		selector.AddComponent<LineRenderer>();
		GameObject[] balls = new GameObject[NumBalls];
		for (int i = 0; i < NumBalls; i++)
		{
			balls[i] = Obj(i == SelfieBall ? "Selfieball" : "Ball" + i.ToString("D2"), selector);
			// Balls stand in a row 1.32 units apart at height 2.44: Ball00 at x 0, Ball05 at x
			// 6.6, Ball62 at x 81.84.
			balls[i].transform.position = new Vector3(i * 1.32f, 2.44f, 0f);
			balls[i].tag = "BallSelectObject";
			balls[i].AddComponent<MeshFilter>();
			balls[i].AddComponent<Renderer>();
			balls[i].AddComponent<SphereCollider>();
		}
		// Only the selfie ball gets a texture, a blank 64×64 one on its material.
		balls[SelfieBall].GetComponent<Renderer>().material.mainTexture = new Texture2D(64, 64);
		GameObject selfieitem = Obj("SelfieItem", balls[SelfieBall]);
		selfieitem.AddComponent<MeshFilter>();
		selfieitem.AddComponent<Renderer>();
		Obj("GuideEyes", balls[SelfieBall]);
		GameObject selectwall = Obj("SelectWall", selector);
		// The wall stands 2 units behind the row of balls, at the same height.
		selectwall.transform.position = new Vector3(0f, 2.44f, 2f);

		// the ball screen's UI is a canvas of its own, which goes off with the ball screen; its BUY and
		// USE COINS buttons stand on a canvas of their own, as LanguageChanges relabels them while
		// the ball screen is off
		GameObject buycanvas = Canvas("BallBuyCanvas");
		// The ball canvas is a child of the selector, while buycanvas stays at the root.
		GameObject ballcanvas = Canvas("BallSelectCanvas", selector);
		GameObject buybutton = Control(UI("BuyButton", buycanvas), "BallSelection.selectBall");
		buybutton.tag = "UITween";
		// the labels sit on the buttons: going off hides a tween's children, and LanguageChanges
		// still reads them
		buybutton.AddComponent<Text>().font = uifont;
		GameObject pricepanel = UI("PricePanel", ballcanvas);
		pricepanel.tag = "UITween";
		Text buytext = Label("PriceText", pricepanel);
		GameObject coinbuybutton = Control(UI("CoinBuyButton", buycanvas), "BallSelection.selectBall");
		coinbuybutton.tag = "UITween";
		coinbuybutton.AddComponent<Text>().font = uifont;
		GameObject coinpricepanel = UI("CoinPricePanel", ballcanvas);
		coinpricepanel.tag = "UITween";
		Text coinpricetext = Label("CoinPriceText", coinpricepanel);
		GameObject ballui = UI("BallUI", ballcanvas);
		Text shiptext = Label("ShipText", ballui);
		Text shiptextkindle = Label("ShipTextKindle", ballui);
		shiptextkindle.gameObject.SetActive(false);
		Text snowtext = Label("SnowText", ballui);
		Text ballnametext = Label("BallNameText", ballui);
		Text ballinfotext = Label("BallInfoText", ballui);
		Text selecttext = Label("SelectText", ballui);
		Control(selecttext.gameObject, "BallSelection.selectBall");
		Control(UI("BackButton", ballui), "BallSelection.backPressed");
		GameObject selfiebutton = Control(UI("SelfieButton", ballui), "BallSelection.takeSelfie");
		GameObject selfieitemsbutton = Control(UI("SelfieItemsButton", ballui), "BallSelection.customizeSelfie");
		// Left and right both call the same handler.
		GameObject sitemleft = Control(UI("SelfieItemLeftButton", ballui), "BallSelection.selfieBundleChange");
		GameObject sitemright = Control(UI("SelfieItemRightButton", ballui), "BallSelection.selfieBundleChange");
		GameObject scrollbutton = UI("BallScrollButton", ballui);
		GameObject[] trailbuttons = new GameObject[NumTrails];
		for (int i = 0; i < NumTrails; i++)
			trailbuttons[i] = Control(UI("TrailButton" + i, ballui), "BallSelection.colorSelect");
		// a button for each of a pack's two items, and one more
		GameObject[] sitembuttons = new GameObject[3];
		for (int i = 0; i < sitembuttons.Length; i++)
			sitembuttons[i] = Control(Img("SelfieItemButton" + i, ballui).gameObject, "BallSelection.SelfieIconPressed");
		// the selfie screen shows the webcam's picture on its renderer while it is up
		GameObject uiSelfie = UI("SelfieUI", ballcanvas, false);
		uiSelfie.AddComponent<Renderer>();
		uiSelfie.AddComponent<SelfieController>();
		Control(UI("CamButton", uiSelfie), "BallSelection.camPressed");
		Control(UI("CamBackButton", uiSelfie), "BallSelection.cambackPressed");
		GameObject bscard = Img("BSCardImage", ballcanvas).gameObject;
		Text bsitemtext = Label("BSItemText", bscard);
		Text bsweighttext = Label("BSWeightText", bscard);
		Text bsmaxspeedtext = Label("BSMaxSpeedText", bscard);
		Text bscoinmagnettext = Label("BSCoinMagnetText", bscard);
		Text bssidepowertext = Label("BSSidePowerText", bscard);
		Text bsshieldtext = Label("BSShieldStrengthText", bscard);
		Text bsdroppowertext = Label("BSDropPowerText", bscard);
		GameObject bscardbounce = UI("BSCardBounce", bscard);
		GameObject bspadlock = UI("BSPadlock", bscard);
		GameObject bscardleft = UI("BSCardLeft", ballcanvas);
		// The card anchors sit a quarter of 1080 either side of the middle, at x 270 and x 810.
		bscardleft.transform.position = new Vector3(270f, 960f, 0f);
		GameObject bscardright = UI("BSCardRight", ballcanvas);
		bscardright.transform.position = new Vector3(810f, 960f, 0f);
		GameObject bsrendercamera = Obj("BSUIRenderCamera", ballcanvas);
		GameObject bsrenderball = Obj("BSUIRenderBall", ballcanvas);
		bsrenderball.AddComponent<MeshFilter>();
		bsrenderball.AddComponent<Renderer>();

		// ---- effects the ball and the scene switch on
		GameObject ballfx = Obj("BallEffects");
		GameObject[] ballparticles = new GameObject[NumBalls];
		for (int i = 0; i < NumBalls; i++)
		{
			// One particle object per ball, in the same index order as balls; the array goes to
			// BallSelection.theballparticles.
			ballparticles[i] = Particles("BallParticles" + i.ToString("D2"), ballfx).gameObject;
			ballparticles[i].AddComponent<BallParticles>();
		}
		GameObject snow = Particles("SnowParticles", ballfx).gameObject;
		// Given to ball 10 as its scene particles and listed as the only entry in sceneparticles.
		snow.AddComponent<SceneParticles>();

		// ---- lottery: the machine stands in the scene, spinning until a ball drops into its box
		GameObject lotto = Obj("LottoMachine");
		lotto.transform.position = new Vector3(-60f, 0f, 0f);	// off the course
		LottoMachineController lottocontrol = lotto.AddComponent<LottoMachineController>();
		lottocontrol.drum = Obj("Drum", lotto).transform;
		GameObject capture = Obj("LottoCaptureBox", lotto);
		capture.AddComponent<BoxCollider>().isTrigger = true;
		LottoCaptureBox capturebox = capture.AddComponent<LottoCaptureBox>();
		capturebox.lottomachine = lotto;
		// Particle object for the capture box, parented to the machine.
		capturebox.lottoparticle1 = Particles("LottoParticle", lotto).gameObject;
		// its balls: named after balls (locked ones) or not (a coin prize); kinematic, as the stand-in
		// has no contacts to hold them in the machine
		string[] lottoballs = { "Ball05", "Ball07", "Ball12", "LottoBall" };
		for (int i = 0; i < lottoballs.Length; i++)
		{
			GameObject lottoball = Obj(lottoballs[i], lotto);
			// Local x values are -0.75, -0.25, 0.25 and 0.75, centred on the machine, 1 unit up.
			lottoball.transform.localPosition = new Vector3(i * 0.5f - 0.75f, 1f, 0f);
			lottoball.AddComponent<SphereCollider>();
			lottoball.AddComponent<Rigidbody>().isKinematic = true;
		}

		// ---- the game's controllers
		SBStrings sbstrings = Obj("SBStrings").AddComponent<SBStrings>();

		Purchaser purchaser = Obj("Purchaser").AddComponent<Purchaser>();

		MusicController music = Obj("MusicController").AddComponent<MusicController>();
		// One clip for each sfxtype value, made in order, named after the value it is cast from,
		// and each 1 second long.
		music.sfxclips = new AudioClip[System.Enum.GetValues(typeof(MusicController.sfxtype)).Length];
		for (int i = 0; i < music.sfxclips.Length; i++)
			music.sfxclips[i] = new AudioClip { name = ((MusicController.sfxtype)i).ToString(), length = 1f };

		Obj("AchievementController").AddComponent<AchievementController>();
		Obj("AnalyticsController").AddComponent<AnalyticsController>();
		Obj("AppstoreHandler").AddComponent<AppstoreHandler>();
		GameObject storetest = Obj("AppstoreTestScene");
		storetest.AddComponent<AppstoreTestScene>();
		Control(UI("ViewAppButton", storetest), "AppstoreTestScene.OnButtonClick");
		Obj("Finder").AddComponent<Finder>();
		Obj("Setter").AddComponent<Setter>();
		Obj("SpaceControl").AddComponent<SpaceControl>();

		UIController uic = Obj("UIController").AddComponent<UIController>();
		uic.uiPopup = uiPopup;
		uic.uiPopupText = popuptext;
		uic.popuppanel = popuppanel;
		uic.sides = sides;
		// An empty array, so there are no objects in it to handle.
		uic.amazonunuseduiobjects = new GameObject[0];
		uic.lottomachine = lotto;
		uic.yesbuttonobj = yesbutton;
		uic.nobuttonobj = nobutton;
		uic.closebuttonobj = closebutton;
		// The EventSystem gets its own object and is referenced only through UIController.
		uic.esystem = Obj("EventSystem").AddComponent<EventSystem>();

		Scoring scoring = Obj("Scoring").AddComponent<Scoring>();
		scoring.cloudstxt = scoretexts[0];
		scoring.strikestxt = scoretexts[1];
		scoring.animalstxt = scoretexts[2];
		scoring.humanstxt = scoretexts[3];
		scoring.damagetxt = scoretexts[4];
		scoring.scoretxt = scoretexts[5];
		scoring.distancetxt = scoretexts[6];
		scoring.moneytxt = scoretexts[7];

		GameSettings settings = Obj("GameSettings").AddComponent<GameSettings>();
		// The tweak tools are switched on for this scene.
		settings.TweakUtilActive = true;
		settings.tweakUI = tweakUI;
		settings.twerkUI = twerkUI;
		settings.slider = slider;
		settings.inputtext = inputtext;
		settings.twerker_slider = twerkerslider;
		settings.twerker_inputtext = twerkerinput;
		settings.tweakerbutton = tweakerbutton;
		settings.twerkerbutton = twerkerbutton;
		settings.uibutton = uibuttons;
		settings.defaulttext = defaulttext;

		// the floor prefabs are missing art too, but SetFloorBounce needs each to be ground: a
		// MeshCollider, tagged Floor, on layer 10 (the ground the ball's backward check looks for)
		for (int i = 1; i <= 2; i++)
		{
			// Prefab resolves this to "Prefabs/Floors/FL01" and "Prefabs/Floors/FL02"; components
			// are added to whatever object Resources.Load returns.
			GameObject floor = Prefab("Floors/FL", i);
			floor.tag = "Floor";
			floor.layer = 10;
			floor.AddComponent<MeshCollider>();
		}
		// the duck prefab holds the DuckShoot the stages look for, and a collider standing on the
		// floor, on layer 8, which shots skip until a duck-shoot stage makes it collidable
		GameObject duck = Prefab("Ducks/DK", 1);
		// The box spans 0..2 in local height (centre 1, size 2), so it stands on the prefab's
		// origin.
		duck.layer = 8;
		BoxCollider duckbox = duck.AddComponent<BoxCollider>();
		duckbox.center = new Vector3(0f, 1f, 0f);
		duckbox.size = new Vector3(1f, 2f, 1f);
		duck.AddComponent<DuckShoot>();
		// The loops below read the vehicle, sky-lane, bomb and curved-pipe counts before anything
		// here assigns them, so they use LevelSpawner's own field values; the counts set further
		// down do not affect these loops.
		LevelSpawner spawner = Obj("LevelSpawner").AddComponent<LevelSpawner>();
		// a cross section's traffic: each vehicle prefab drives, is hit and is heard by its size
		Vehicles("Small/SV", spawner.numsmallvehicles, Vehicle.typeenums.CAR, ProximitySound.proximitytype.smallvehicle);
		Vehicles("Medium/MV", spawner.nummediumvehicles, Vehicle.typeenums.VAN, ProximitySound.proximitytype.mediumvehicle);
		Vehicles("Large/LV", spawner.numlargevehicles, Vehicle.typeenums.TRUCK, ProximitySound.proximitytype.largevehicle);
		for (int i = 1; i <= spawner.numskylanes; i++)
		{
			GameObject lane = Prefab("SkyLanes/SL", i);
			lane.AddComponent<BoxCollider>();
			lane.AddComponent<SkyLane>();
		}
		// a bomb: lit when the ball enters its fuse trigger, defused when the ball lands on it
		for (int i = 1; i <= spawner.numbombs; i++)
		{
			GameObject bomb = Prefab("Bombs/BO", i);
			bomb.AddComponent<BoxCollider>();
			bomb.AddComponent<LineRenderer>();
			bomb.AddComponent<Bombfuse>();
			GameObject fusetrigger = Obj("fusetrigger", bomb);
			// The fuse trigger is a named child of the bomb with its own trigger box.
			fusetrigger.AddComponent<BoxCollider>().isTrigger = true;
		}
		// a curved pipe: its camera marker holds the spline the camera follows over the pipe
		for (int i = 1; i <= spawner.numcps; i++)
		{
			// camst is a child of each "CurvedPipes/CPnn" prefab, and CamPath sits 5 units above
			// camst.
			GameObject camst = Obj("camst", Prefab("CurvedPipes/CP", i));
			camst.AddComponent<BoxCollider>().isTrigger = true;
			GameObject campath = Obj("CamPath", camst);
			campath.transform.localPosition = new Vector3(0f, 5f, 0f);
			campath.AddComponent<BezierPath>();
		}
		// the tutorial's notice zones along the first stretch of a run
		for (int i = 1; i <= 5; i++)
		{
			// Info1..Info5 stand at z 20, 40, 60, 80 and 100. Each is a trigger 8 wide, 4 high and
			// 1 deep, and its infoindex equals its number.
			GameObject zone = Obj("Info" + i);
			zone.transform.position = new Vector3(0f, 1f, 20f * i);
			BoxCollider zonebox = zone.AddComponent<BoxCollider>();
			zonebox.isTrigger = true;
			zonebox.size = new Vector3(8f, 4f, 1f);
			zone.AddComponent<TutorialFreeze>().infoindex = i;
		}
		spawner.dirlight = sun;
		spawner.numfloors = 2;
		spawner.numwalls = 6;
		spawner.numtunnels = 4;
		spawner.numhoops = 2;
		spawner.numbnts = 2;
		// One gap per wall: six entries of 40, 50 and 60 for the short, medium and long ramps.
		spawner.shortramp2wallgap = Fill(spawner.numwalls, 40f);
		spawner.mediumramp2wallgap = Fill(spawner.numwalls, 50f);
		spawner.longramp2wallgap = Fill(spawner.numwalls, 60f);

		BallAttributes attributes = Obj("BallAttributes").AddComponent<BallAttributes>();
		// The "as" cast leaves csvfile null when the resource is missing or is not a TextAsset.
		attributes.csvfile = Resources.Load("ballattributes") as TextAsset;
		attributes.weighttext = weighttext;
		attributes.maxspeedtext = maxspeedtext;
		attributes.coinmagnettext = coinmagnettext;
		attributes.sidepowertext = sidepowertext;
		attributes.shieldstrengthtext = shieldtext;
		attributes.droppowertext = droppowertext;
		attributes.cardimage = cardimage;
		// Card00..Card03.
		attributes.cards = Sprites("Card", 4);
		attributes.cardbounce = cardbounce;
		attributes.bsitemtext = bsitemtext;
		attributes.bsweighttext = bsweighttext;
		attributes.bsmaxspeedtext = bsmaxspeedtext;
		attributes.bscoinmagnettext = bscoinmagnettext;
		attributes.bssidepowertext = bssidepowertext;
		attributes.bsshieldstrengthtext = bsshieldtext;
		attributes.bsdroppowertext = bsdroppowertext;
		attributes.bscardimage = bscard;
		attributes.bscardbounce = bscardbounce;
		attributes.bsuirendercamera = bsrendercamera;
		attributes.bsuirenderball = bsrenderball;
		attributes.bspadlock = bspadlock;
		attributes.bscardleft = bscardleft;
		attributes.bscardright = bscardright;

		BallSelection bs = selector.AddComponent<BallSelection>();
		bs.theballs = balls;
		bs.movespeed = 40f;	// a 200-pixel swipe moves the carousel about one ball
		bs.theballs_locked = new int[NumBalls];
		bs.theballs_buy = new int[NumBalls];
		bs.theballs_coins = new int[NumBalls];
		bs.theballs_codes = new string[NumBalls];
		bs.theballs_flying = new bool[NumBalls];
		bs.theballs_night = new bool[NumBalls];
		bs.theballs_sprite = new Sprite[NumBalls];
		bs.theballparticles = ballparticles;
		bs.theballsceneparticles = new GameObject[NumBalls];
		for (int i = 0; i < NumBalls; i++)
		{
			// Only ball 0 starts unlocked. Coin prices grow by 100 per index, so Ball05 costs 500
			// and Ball62 costs 6200.
			bs.theballs_locked[i] = i == 0 ? 0 : 1;
			bs.theballs_coins[i] = i * 100;
			bs.theballs_codes[i] = "";
			bs.theballs_sprite[i] = new Sprite { name = balls[i].name };
		}
		// the rare balls are sold in the store too
		foreach (int i in new int[] { 23, 29, 40, SelfieBall })
		{
			bs.theballs_buy[i] = 1;
			bs.theballs_codes[i] = "ball" + i;
		}
		// Ball 10 is the only night ball and the only one with scene particles (the snow).
		bs.theballs_night[10] = true;
		bs.theballsceneparticles[10] = snow;
		bs.sceneparticles = new GameObject[] { snow };
		// Empty arrays: there are no per-item selfie entries, only the packs below.
		bs.theselfieitem_locked = new int[0];
		bs.theselfieitem_buy = new int[0];
		bs.theselfieitem_coins = new int[0];
		bs.theselfieitem_codes = new string[0];
		// Pack 0 has no code, is unlocked and costs nothing; pack 1 is locked, costs 500 coins and
		// has a code.
		bs.selfiepackcodes = new string[] { "", "selfiepack01" };
		bs.selfiepacklocked = new int[] { 0, 1 };
		bs.selfiepackcoins = new int[] { 0, 500 };
		// each pack's items (missing art: blank meshes and icons) where BallSelection loads them
		for (int b = 0; b < bs.selfiepackcodes.Length; b++)
			for (int i = 1; i <= 2; i++)
			{
				string item = "Bundle" + b.ToString("D2") + "/Item" + i;
				EngineHost.AddResource("Bundles/Models/" + item, new Mesh { name = item });
				EngineHost.AddResource("Bundles/Sprites/" + item, new Sprite { name = item });
			}
		// Eight colours, one for each trail button.
		bs.trailcolors = new Color[] { Color.red, new Color(1f, 0.5f, 0f), Color.yellow, Color.green, Color.cyan, Color.blue, Color.magenta, Color.white };
		// The Button goes onto the same object that already carries the BUY label's Text.
		bs.buyButton = buybutton.AddComponent<Button>();
		bs.coinButton = coinbuybutton.AddComponent<Button>();
		bs.buyText = buytext;
		bs.ballnameText = ballnametext;
		bs.ballinfoText = ballinfotext;
		bs.uiSelfie = uiSelfie;
		bs.ballui = ballui;
		bs.selfieButton = selfiebutton;
		bs.selfieitemsButton = selfieitemsbutton;
		bs.selfieitemleftButton = sitemleft;
		bs.selfieitemrightButton = sitemright;
		bs.selfieballobj = balls[SelfieBall];
		bs.ballscrollbutton = scrollbutton;
		bs.selecttext = selecttext;
		bs.cointext = coinpricetext;
		bs.daysky = new Material { name = "DaySky" };
		bs.nightsky = new Material { name = "NightSky" };
		bs.dirlight = sun;
		bs.theselectwall = selectwall;
		bs.trailbuttons = trailbuttons;
		bs.sitembuttons = sitembuttons;
		bs.unlockprogressmaterial = new Material { name = "UnlockProgress" };

		// Player is added after BallSelection, once the effect objects it points to can be made
		// beside it under PlayerEffects.
		Player player = playerobj.AddComponent<Player>();
		player.shadowprojector = Obj("ShadowProjector", effects);
		player.vortexparticles = Particles("VortexParticles", effects).gameObject;
		// OneShot particles are non-looping one-second bursts.
		player.hitparticles = OneShot("HitParticles", effects);
		player.speedparticles = Particles("SpeedParticles", effects).gameObject;
		player.shieldparticles = Particles("ShieldParticles", effects).gameObject;
		player.puffparticles = OneShot("PuffParticles", effects);
		player.checkpointParticles = OneShot("CheckpointParticles", effects);
		// Only the checkpoint and bonus bursts carry PlayerParticles.
		player.checkpointParticles.AddComponent<PlayerParticles>();
		player.bonusParticles = OneShot("BonusParticles", effects);
		player.bonusParticles.AddComponent<PlayerParticles>();
		player.mphtext = mphtext;
		player.weaponArray = new GameObject[] { shot };
		player.hitstopoverlay = hitstopoverlay;

		TutorialController tutorial = Obj("TutorialController").AddComponent<TutorialController>();
		tutorial.gameObject.AddComponent<LineRenderer>();
		tutorial.finger = finger;

		GameControl gc = Obj("GameControl").AddComponent<GameControl>();
		gc.playerobj = playerobj;
		gc.buyScript = purchaser;
		gc.menu = menu;
		gc.resultsboard = resultsboard;
		gc.resultstext = resultstext;
		gc.timetext = timetext;
		gc.cointext = cointext;
		gc.messageboard = messageboard;
		gc.messagetext = messagetext;
		gc.thumbupboard = thumbupboard;
		gc.thumbdownboard = thumbdownboard;
		gc.welldoneboard = welldoneboard;
		gc.noticeboard = noticeboard;
		gc.noticetitletext = noticetitle;
		gc.noticebodytext = noticebody;
		gc.instructiontext = instructiontext;
		gc.pausedtext = pausedtext;
		gc.coinbutton = coinbutton;
		gc.trialbuttons = trialbuttons;
		gc.testbuttons = new GameObject[] { tweakerbutton, twerkerbutton };
		// TrialIcon00..TrialIcon12.
		gc.trialicons = Sprites("TrialIcon", NumStages);
		gc.coinbuttonicon = new Sprite { name = "EarnCoinIcon" };
		gc.rateusicon = new Sprite { name = "RateUsIcon" };
		gc.lotteryicon = new Sprite { name = "LotteryIcon" };
		gc.fbshareicon = new Sprite { name = "ShareIcon" };

		LanguageChanges lang = Obj("LanguageChanges").AddComponent<LanguageChanges>();
		lang.objPRACTICEText = practicetext.gameObject;
		lang.objPRACTICEtitleText = practicetitle.gameObject;
		lang.objBUY = buybutton;
		lang.objUSECOINS = coinbuybutton;
		lang.objLotteryText = lotterytext.gameObject;
		lang.objSIGNINTOVIEW = signintoviewtext.gameObject;
		lang.objScoreboardText = scoreboardtext.gameObject;
		lang.objSCORES = scorestext.gameObject;
		lang.objUNLOCKAPRACTICESTAGE = unlockpractice.gameObject;
		lang.objTHISGO = thisgotext.gameObject;
		lang.objYOURBEST = yourbesttext.gameObject;
		lang.objALLTIME = alltimetext.gameObject;
		lang.objSIGNINText = signintext.gameObject;
		lang.objShipText = shiptext.gameObject;
		lang.objShipTextKindle = shiptextkindle.gameObject;
		lang.objSNOWText = snowtext.gameObject;
		lang.graphics = graphics;
		string[] langs = { "french", "italian", "german", "spanish", "russian", "korean", "chinesesimp", "chinesetrad", "japanese" };
		// Uses reflection so each language's three arrays are filled by name. GetField with no
		// flags only finds public fields and returns null for a missing one, so all 27 names
		// (graphics_, trialicons_ and earncoinicons_ for each of the nine languages) must exist as
		// public fields of LanguageChanges.
		foreach (string l in langs)
		{
			typeof(LanguageChanges).GetField("graphics_" + l).SetValue(lang, Sprites("Graphic_" + l, graphics.Length));
			typeof(LanguageChanges).GetField("trialicons_" + l).SetValue(lang, Sprites("TrialIcon_" + l, NumStages));
			// Four earn-coin icons per language, named like "EarnCoinIcon_korean00".."03".
			typeof(LanguageChanges).GetField("earncoinicons_" + l).SetValue(lang, Sprites("EarnCoinIcon_" + l, 4));
		}
		// The default font is the same instance the labels already use.
		lang.blueberry = uifont;
		lang.fra = new Font { name = "FRA" };
		lang.russianfont = new Font { name = "RussianFont" };
		lang.chinesesimpfont = new Font { name = "ChineseSimpFont" };
		lang.chinesetradfont = new Font { name = "ChineseTradFont" };
		lang.koreanfont = new Font { name = "KoreanFont" };
		lang.japanesefont = new Font { name = "JapaneseFont" };
	}

	// ---- helpers

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		// Parenting with worldPositionStays false keeps the new object's local transform as the
		// parent's origin.
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent.transform, false);
		// Inactive objects are switched off after parenting, so they are created inactive under
		// their parent.
		if (!active)
			g.SetActive(false);
		return g;
	}

	static GameObject UI(string name, GameObject parent, bool active = true)
	{
		GameObject g = Obj(name, parent, active);
		// The position is set after parenting and in world space, so every UI object lands on
		// screenmid whatever its parent's position.
		g.AddComponent<RectTransform>();
		g.transform.position = screenmid;
		return g;
	}

	static GameObject Canvas(string name, GameObject parent = null)
	{
		GameObject g = UI(name, parent);
		// Canvas calls UI with the default active = true, so every canvas starts active.
		g.AddComponent<Canvas>();
		g.AddComponent<GraphicRaycaster>();
		return g;
	}

	static Text Label(string name, GameObject parent)
	{
		// Every label gets the shared uifont and no text.
		Text t = UI(name, parent).AddComponent<Text>();
		t.font = uifont;
		return t;
	}

	static Image Img(string name, GameObject parent)
	{
		return UI(name, parent).AddComponent<Image>();
	}

	static ParticleSystem Particles(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<ParticleSystem>();
	}

	// a burst that ends by itself
	static GameObject OneShot(string name, GameObject parent)
	{
		ParticleSystem ps = Particles(name, parent);
		// Non-looping with a 1-second duration.
		ps.loop = false;
		ps.duration = 1f;
		return ps.gameObject;
	}

	static Sprite[] Sprites(string prefix, int count)
	{
		Sprite[] sprites = new Sprite[count];
		// Example: Sprites("Card", 4) gives Card00, Card01, Card02 and Card03.
		for (int i = 0; i < count; i++)
			sprites[i] = new Sprite { name = prefix + i.ToString("D2") };
		return sprites;
	}

	// the placeholder prefab LevelSpawner loads as PATH followed by the number
	static GameObject Prefab(string path, int i)
	{
		// Example: Prefab("Bombs/BO", 3) loads "Prefabs/Bombs/BO03". The result is cast to
		// GameObject before callers add components to it.
		return (GameObject)Resources.Load("Prefabs/" + path + i.ToString("D2"));
	}

	static void Vehicles(string path, int count, Vehicle.typeenums type, ProximitySound.proximitytype sound)
	{
		// Prefab numbers start at 1, so a count of 0 touches no prefab.
		for (int i = 1; i <= count; i++)
		{
			GameObject vehicle = Prefab("Vehicles/" + path, i);
			vehicle.AddComponent<BoxCollider>();
			vehicle.AddComponent<Vehicle>().type = type;
			vehicle.AddComponent<ProximitySound>().type = sound;
		}
	}

	// names the handler a button, slider or input field calls
	static GameObject Control(GameObject widget, params string[] handlers)
	{
		// The HashSet ignores handlers that are already listed. The widget is returned unchanged
		// so the call can wrap UI(...) and be chained.
		foreach (string handler in handlers)
			Controls.Add(handler);
		return widget;
	}

	static float[] Fill(int count, float value)
	{
		// A count of 0 gives an empty array.
		float[] values = new float[count];
		for (int i = 0; i < count; i++)
			values[i] = value;
		return values;
	}
}
