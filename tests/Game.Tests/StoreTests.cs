/*
 * Checks buying, restoring and the store-gated features through Purchaser, with StoreStandIn
 * deciding what the store answers. NewApp clears Purchaser's static fields and rebuilds the scene,
 * since Restart alone keeps the store connection; a paid or restored product shows up as unlocked
 * only after such a new start. Highlight brings a named ball to the carousel's middle so the buy
 * and selfie buttons act on it.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : GameTest
{
	static string Trials => Get<Purchaser>().kProductIDUnlockTrials;

	/// <summary>
	/// Runs after GameTest's constructor has built the scene, and rebuilds it with a new store
	/// connection.
	/// </summary>
	public StoreTests() => NewApp();

	// a new run of the app (Restart() keeps the store connection Purchaser holds in static fields);
	// unreachable: the store service never answers its initialisation
	static void NewApp(bool reachable = true)
	{
		// Every static non-public field is set to null, so the store starts up again on the next
		// build.
		foreach (FieldInfo f in typeof(Purchaser).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			f.SetValue(null, null);
		StoreStandIn.Unreachable = !reachable;
		// The finally block puts the flag back even if the build throws, so later NewApp calls see
		// a reachable store.
		try { Restart(); }
		finally { StoreStandIn.Unreachable = false; }
	}

	// opens the ball screen and swipes the carousel round until the named ball is in the middle
	static void Highlight(string name)
	{
		BallSelection bs = Get<BallSelection>();
		Do("click BallSelection.ShowSelector", "wait 0.6");
		// Up to 12 right swipes, with 2 s for each to settle, before the name check fails.
		for (int i = 0; i < 12 && bs.theballs[bs.getHighlightedIndex()].name != name; i++)
			Do("swipe right", "wait 2");
		Assert.Equal(name, bs.theballs[bs.getHighlightedIndex()].name);
		if (!bs.isShowing())	// the last swipe ended as a tap on an unlocked ball: chosen
			Do("click BallSelection.ShowSelector", "wait 0.6");
	}

	static string Str(SBStrings.eString s) => Get<SBStrings>().GetString(s);

	/// <summary>
	/// The trial icon counts as shown when the button's sprite is that stage's icon.
	/// </summary>
	static bool TrialIconShown(int stage) => Get<GameControl>().trialbuttons[stage].sprite == Get<GameControl>().trialicons[stage];

	[Fact]
	public void OnlyAPaidPurchaseUnlocksWhatTheStoreSells()
	{
		BallSelection bs = Get<BallSelection>();
		Highlight("Selfieball");
		Assert.Equal("", bs.ballnameText.text);	// the store's title: it has none here
		Assert.Contains("BSItemText: Selfieball", Do("show"));
		string log = Do("click BallSelection.selectBall 1", "wait 0.5");
		// A declined payment leaves ball 58 locked and asks the player to retry.
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'ball58', PurchaseFailureReason: PaymentDeclined", log);
		Assert.Equal(1, bs.theballs_locked[58]);
		Assert.Contains("PopupText: " + Str(SBStrings.eString.ePURCHASERETRY), Do("show"));

		// Balls with an empty code are not sold by the store and are skipped.
		for (int i = 0; i < bs.theballs_codes.Length; i++)
			if (bs.theballs_codes[i] != "")
				StoreStandIn.Pay(bs.theballs_codes[i]);
		StoreStandIn.Pay("selfiepack01");
		StoreStandIn.Pay(Trials);
		NewApp();
		bs = Get<BallSelection>();
		foreach (int i in new[] { 23, 29, 40, 58 })
			Assert.Equal(0, bs.theballs_locked[i]);
		// Ball 24 stays locked after paying for every coded ball.
		Assert.Equal(1, bs.theballs_locked[24]);
		Assert.Equal(0, bs.selfiepacklocked[1]);
		// Paying for trials shows stage 12's icon without any run reaching it.
		Assert.True(TrialIconShown(12));
		Do("click BallSelection.ShowSelector", "wait 1");
		Assert.Equal("Ball00", bs.ballnameText.text);
	}

	[Fact]
	public void RestoringUnlocksWhatHasAReceipt()
	{
		StoreStandIn.SetReceipt("ball23", "r1");
		StoreStandIn.SetReceipt("selfiepack01", "r2");
		StoreStandIn.SetReceipt(Trials, "r3");
		// Before the restore, the stage 5 trial icon is not shown.
		Assert.False(TrialIconShown(5));
		Do("click Purchaser.RestorePurchases");
		BallSelection bs = Get<BallSelection>();
		Assert.Equal(0, bs.theballs_locked[23]);
		// Ball 29 had no receipt and stays locked.
		Assert.Equal(1, bs.theballs_locked[29]);
		Assert.Equal(0, bs.selfiepacklocked[1]);
		Assert.True(TrialIconShown(5));
	}

	[Fact]
	public void WithTheStoreNotInitialisedBuyingAndRestoringSayWhy()
	{
		NewApp(false);
		Highlight("Selfieball");
		Do("click BallSelection.selectBall 1");
		Assert.Equal(Str(SBStrings.eString.ePURCHASERETRY), Get<UIController>().uiPopupText.text);
		Do("click Purchaser.RestorePurchases");
		Assert.Equal(Str(SBStrings.eString.eRESTOREPURCHASEFAIL), Get<UIController>().uiPopupText.text);
		// With the store not initialised, neither call unlocks anything, and each shows its own
		// popup.
		Assert.Equal(1, Get<BallSelection>().theballs_locked[58]);
	}

	[Fact]
	public void APracticeRunNeedsTheStageReachedAndFiftyCoins()
	{
		GameControl gc = Get<GameControl>();
		Do("click GameControl.trialPressed 0");
		Assert.False(gc.started);
		Assert.Equal(Str(SBStrings.eString.eUNLOCKAPRACTICESTAGE), Get<UIController>().uiPopupText.text);

		// a run reaches the first stage
		Do("click GameControl.playPressed");
		for (int i = 0; i < 40; i++)
			Do("tap");
		// Forty taps build speed, and the emsbox contact reaches the first stage before the timer
		// ends.
		Do("wait 3", "contact enter emsbox", "wait " + Get<GameSettings>().starttime);
		Assert.False(gc.started);
		Assert.True(TrialIconShown(0));
		Assert.False(TrialIconShown(1));

		PlayerPrefs.SetInt("coins", 60);
		NewApp();
		gc = Get<GameControl>();
		Do("click GameControl.trialPressed 1");
		Assert.False(gc.started);
		// Stage 1 was not reached and is refused. Stage 0 costs 50, so the 60 coins become 10.
		Do("click GameControl.trialPressed 0", "wait 1.5");
		Assert.True(gc.started && gc.getIsTrialMode());
		Assert.Equal(10, gc.coinscollected);
		Assert.Contains("TimeText: " + (Get<GameSettings>().trialtime - 1), Do("show"));
		Do("contact enter emsbox", "wait 0.1");
		Assert.Equal(Str(SBStrings.eString.eTWOLANESCLOSED), gc.messagetext.text);
		for (int i = 0; i < 60; i++)
			Do("tap");
		// In a trial the speed stays within 1 mph of SpeedCapTrial, however many taps.
		Assert.True(gc.getMph() <= Get<Player>().SpeedCapTrial + 1f);

		Do("wait " + Get<GameSettings>().trialtime, "click GameControl.trialPressed 0");
		Assert.False(gc.started);
		// With 10 coins left, another trial is refused for lack of the 50.
		Assert.Equal(Str(SBStrings.eString.eNOTENOUGHCOINSPRACTICE), Get<UIController>().uiPopupText.text);
	}

	[Fact]
	public void ASelfieGoesOnTheSelfieBallAndComesBackAtTheNextStart()
	{
		StoreStandIn.Pay("ball58");
		Highlight("Selfieball");
		BallSelection bs = Get<BallSelection>();
		Material mat = bs.selfieballobj.GetComponent<Renderer>().material;
		Do("click BallSelection.takeSelfie", "wait 0.5");
		Assert.True(bs.uiSelfie.activeSelf);
		Assert.IsType<WebCamTexture>(mat.mainTexture);
		Assert.True(Assert.IsType<WebCamTexture>(bs.uiSelfie.GetComponent<Renderer>().material.mainTexture).isPlaying);
		// No image is written while the camera preview is live.
		Assert.Empty(Directory.GetFiles(dataDir, "*.png"));
		Do("click BallSelection.camPressed", "wait 0.5");
		Assert.False(bs.uiSelfie.activeSelf);
		// Taking the shot writes one PNG into the data folder and closes the selfie view.
		Assert.Single(Directory.GetFiles(dataDir, "*.png"));
		Assert.Equal(640, mat.mainTexture.width);

		NewApp();
		mat = Get<BallSelection>().selfieballobj.GetComponent<Renderer>().material;
		Assert.Equal(640, mat.mainTexture.width);
		// After the new start the saved selfie is loaded at width 640 and turned by 90° about
		// Vector3.back.
		Assert.Equal(Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(90f, Vector3.back), Vector3.one), mat.GetMatrix("_Rotation"));
	}

	[Fact]
	public void SelfieItemsShowOnTheBallAndABoughtPackIsWornOnTheHat()
	{
		StoreStandIn.Pay("ball58");
		PlayerPrefs.SetInt("coins", 600);
		NewApp();
		BallSelection bs = Get<BallSelection>();
		Highlight("Selfieball");
		Do("click BallSelection.customizeSelfie", "click BallSelection.selfieBundleChange 1", "click BallSelection.SelfieIconPressed 2", "wait 0.2");
		GameObject item = bs.getselfieitemobj();
		Assert.True(item.activeSelf);
		Assert.Equal("Bundle01/Item2", item.GetComponent<MeshFilter>().mesh.name);
		Do("click BallSelection.selectBall 2");
		// The 600 coins become 100, so the pack cost 500.
		Assert.Equal(100, Get<GameControl>().coinscollected);

		NewApp();
		bs = Get<BallSelection>();
		// The bought pack stays unlocked after a new start.
		Assert.Equal(0, bs.selfiepacklocked[1]);
		Highlight("Selfieball");
		Do("click BallSelection.customizeSelfie", "click BallSelection.selfieBundleChange 1", "click BallSelection.SelfieIconPressed 1", "wait 0.2");
		GameObject hat = null;
		foreach (Transform child in Get<GameControl>().playerobj.transform)
			if (child.name == "Hat")
				hat = child.gameObject;
		Assert.True(hat.activeSelf);
		// The pack's item 1 is worn on the player's Hat child.
		Assert.Equal("Bundle01/Item1", hat.GetComponent<MeshFilter>().mesh.name);
	}
}
