/*
 * Plays the game through GameTest's command runner and checks a run from start to end: saved
 * settings and language at startup, tap and swipe controls, coins banked at a checkpoint, the
 * stage banners and the course streamed ahead of the ball. Spawned finds course clones as root
 * objects whose name starts with a prefix and whose z is above -1000, which leaves out the
 * templates parked far behind. Get re-reads each singleton on every call, so after Restart the
 * helpers reach the rebuilt scene, while PlayerPrefs carry over between builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Start the game, play a run, the course streams ahead.</summary>
public class CourseTests : GameTest
{
	/// <summary>
	/// Read through Get on every access, so it stays valid after Restart replaces the scene.
	/// </summary>
	static GameControl GC => Get<GameControl>();
	static Transform Ball => GC.playerobj.transform;
	/// <summary>
	/// Indexes the English table by the enum's ordinal. It matches the shown text only while the
	/// language is English, which GameTest's constructor restores by clearing GAME_LANGUAGE.
	/// </summary>
	static string Str(SBStrings.eString e) => SBStrings.englishStrings[(int)e];

	// spawned course pieces (clones of the blank templates, which are parked far behind)
	static GameObject[] Spawned(string prefix) => UnityEngine.Object.FindObjectsOfType<Transform>()
		.Where(t => t.parent == null && t.name.StartsWith(prefix) && t.position.z > -1000f).Select(t => t.gameObject).ToArray();

	[Fact]
	public void TheGameStartsWithTheSavedBallTweaksAndLanguage()
	{
		// Tweak 0 is Start Time. It is set to 12 before Restart, so the check below proves the
		// value was saved and not just held in memory.
		Do("click GameSettings.buttonPressed 0", "click GameSettings.inputEndEdit 12");
		PlayerPrefs.SetInt("ballselected", 3);
		// Set before Restart because the language is taken when the scene is built.
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "French");
		Restart();
		string shown = Do("show");
		Assert.Contains("InstructionText: " + SBStrings.frenchStrings[(int)SBStrings.eString.eKEEPTAPPING], shown);
		Assert.Contains("PracticeTitleText: " + SBStrings.frenchStrings[(int)SBStrings.eString.ePRACTICETITLE], shown);
		Assert.Equal(3, Get<BallSelection>().currentlyplayingwith);
		// Mass is expected to be the ball's weight over 9.81. Ball 3 gives 14 / 9.81 ≈ 1.4271,
		// compared to 4 decimal places.
		Assert.Equal(14f / 9.81f, GC.getPlayerRigidBody().mass, 4);
		Assert.Equal("????", Get<BallAttributes>().maxspeedtext.text);
		Assert.Equal(12, Get<GameSettings>().starttime);
		Purchaser store = GC.buyScript;
		Assert.NotNull(store.GetProductMetadata("selfiepack01"));
		Assert.NotNull(store.GetProductMetadata(store.kProductIDUnlockTrials));
		Assert.True(Get<LevelSpawner>().prefabsAreReady());
		// At startup the first floor clone sits at z 32. After a run has ended,
		// TheNextRunStartsAfresh finds one at 0.
		Assert.Contains(Spawned("FL0"), f => f.transform.position.z == 32f);
		Assert.NotEmpty(Spawned("WL0"));
		Assert.Contains("TimeText: 12", Do("click GameControl.playPressed", "wait 0.1", "show"));
	}

	[Fact]
	public void ARunSpeedsUpChangesLaneJumpsAndBanksItsCoins()
	{
		GameControl gc = GC;
		Rigidbody rb = gc.getPlayerRigidBody();
		Do("click GameControl.playPressed", "wait 0.1");
		Assert.True(gc.started);
		Assert.Contains("TimeText: " + Get<GameSettings>().starttime, Do("show"));
		// Four taps are expected to push the ball past 5 mph.
		Do("tap", "tap", "tap", "tap");
		Assert.True(gc.getMph() > 5f);
		// The label shows mph truncated to an int, e.g. 7.8 shows as 7.
		Assert.Contains("MphText: " + (int)gc.getMph(), Do("show"));
		// Lanes lie 2 apart around x 0 and clamp at ±2. Two lefts go 0 → -2 → -2, and the three
		// rights below go -2 → 0 → 2 → 2.
		Do("swipe left", "wait 0.3", "swipe left", "wait 0.3");
		Assert.Equal(-2f, Ball.position.x, 2);
		Do("swipe right", "wait 0.3", "swipe right", "wait 0.3", "swipe right", "wait 0.3");
		Assert.Equal(2f, Ball.position.x, 2);
		// Three jumps, one second apart, use up the jumps available.
		for (int i = 0; i < 3; i++)
			Do("swipe up", "wait 1");
		Assert.True(Ball.position.y > 5f);	// a roll bounces no higher than 1.2
		float vy = rb.velocity.y;
		Do("swipe up");	// no jumps left: gravity alone
		// The refused jump leaves only gravity, so vy falls by 1 to 2 during the swipe.
		Assert.InRange(rb.velocity.y, vy - 2f, vy - 1f);
		vy = rb.velocity.y;
		Do("swipe down");
		// A down swipe pushes the ball down, dropping vy by more than 5.
		Assert.True(rb.velocity.y < vy - 5f);
		Do("contact exit TimeBox");	// a checkpoint: 10 coins
		// The timer runs out within this wait, with 11 s to spare past the starting time.
		Do("wait " + (Get<GameSettings>().starttime + 11));
		Assert.False(gc.started);
		Assert.True(gc.resultsboard.activeSelf);
		Assert.Contains(Str(SBStrings.eString.eTIMEUP), Do("show"));
		Assert.Equal(10, gc.coinscollected);
		Restart();
		// The 10 checkpoint coins survive Restart, so they were saved.
		Assert.Contains("CoinText: 10", Do("show"));
	}

	[Fact]
	public void TheCourseStreamsAheadAndTheStagesFollowTheTable()
	{
		LevelSpawner ls = Get<LevelSpawner>();
		// A 200 s start time keeps the run alive through up to 100 s of waiting below.
		Do("click GameSettings.buttonPressed 0", "click GameSettings.inputEndEdit 200", "click GameControl.playPressed");
		for (int i = 0; i < 30; i++)
			Do("tap");
		// the engine reports the stage marker as the ball reaches each cross section
		List<string> banners = new List<string>();
		HashSet<GameObject> passed = new HashSet<GameObject>();
		// Loops in 0.5 s steps, up to 200 times, until the 80-95 mph banner has been recorded.
		for (int i = 0; i < 200 && !banners.Contains("MessageText: " + Str(SBStrings.eString.eAHEAD80to95mph)); i++)
		{
			Do("wait 0.5");
			// A cross section counts once it is within 40 units ahead of the ball. HashSet.Add
			// returns false for one already seen, so each section sends exactly one emsbox contact
			// and records one MessageText line.
			foreach (GameObject cs in Spawned("CS0").Where(c => c.transform.position.z < Ball.position.z + 40f && passed.Add(c)))
				banners.Add(Do("contact enter emsbox", "show").Split('\n').FirstOrDefault(l => l.StartsWith("MessageText: ")));
		}
		Assert.Equal("MessageText: " + Str(SBStrings.eString.eTWOLANESCLOSED), banners[0]);
		// The second banner must be non-empty and differ from both the first and the last.
		Assert.True(banners[1].Length > "MessageText: ".Length && banners[1] != banners[0] && banners[1] != banners.Last());
		Assert.Equal("MessageText: " + Str(SBStrings.eString.eAHEAD80to95mph), banners.Last());
		// Difficulty is expected to equal the number of stage markers passed.
		Assert.Equal(banners.Count, GC.getDifficulty());
		Assert.Equal(1, ls.getNextStage());

		float cam = Camera.main.transform.position.z;
		// The camera trails the ball by 6 units, to one decimal place.
		Assert.Equal(Ball.position.z - 6f, cam, 1);
		foreach (string piece in new[] { "FL0", "SB0", "MB0", "LB0", "TB0", "WL0", "TN0" })
			Assert.DoesNotContain(Spawned(piece), p => p.transform.position.z < cam - 10f);
		Assert.Contains(Spawned("FL0"), p => p.transform.position.z > cam + 100f);
		// TB0 pieces reach much further ahead than the floor and tunnel, beyond 900 units.
		Assert.Contains(Spawned("TB0"), p => p.transform.position.z > cam + 900f);
		Assert.Contains(Spawned("TN0"), p => p.transform.position.z > cam + 100f);
	}

	[Fact]
	public void WithTheSideBuildingsHiddenTheStagesStillFollowTheRamps()
	{
		Get<LevelSpawner>().buildingsVisible = false;	// the spawner's inspector setting
		Do("click GameControl.playPressed");
		for (int i = 0; i < 30; i++)
			Do("tap");
		Do("wait 4");
		// Max throws on an empty sequence, so at least one wall must have spawned in the 4 s.
		float lastwall = Spawned("WL0").Max(w => w.transform.position.z);
		Assert.NotEmpty(Spawned("CS0"));
		// Even with the buildings hidden, every cross section is placed past the furthest wall.
		Assert.All(Spawned("CS0"), cs => Assert.True(cs.transform.position.z > lastwall));
	}

	[Fact]
	public void WithoutATouchThePushDecaysAndTheBallsTopSpeedHolds()
	{
		Rigidbody rb = GC.getPlayerRigidBody();
		Do("click GameControl.playPressed", "tap", "tap", "tap", "wait 1");
		float vz = rb.velocity.z;
		Assert.True(vz > 1f);
		Do("wait 1");
		// One more second without a touch leaves vz unchanged to 2 decimals, so the speed reached
		// holds and does not drift down.
		Assert.Equal(vz, rb.velocity.z, 2);
		for (int i = 0; i < 40; i++)
			Do("tap");
		// Forty taps push the speed near the 150 cap, within 140 to 152.
		Assert.InRange(GC.getMph(), 140f, 152f);	// ball 0: maxspeed 150
	}

	[Fact]
	public void TheNextRunStartsAfresh()
	{
		Rigidbody rb = GC.getPlayerRigidBody();
		Do("click GameControl.playPressed", "tap", "swipe left", "swipe up", "swipe up", "swipe up", "contact enter emsbox");
		// Three jumps leave no flick-up for the rest of this run.
		Assert.False(GC.isFlickUpActive());
		Do("wait " + Get<GameSettings>().starttime);
		Assert.False(GC.started);

		Do("click GameControl.playPressed");
		// A new run makes flick-up available again.
		Assert.True(GC.started && GC.isFlickUpActive());
		Assert.Equal(0, GC.getDifficulty());
		// The new run puts the ball back at (0, 1, 0) with no velocity and difficulty 0, and puts
		// a floor clone back at z 0.
		Assert.Equal(new Vector3(0f, 1f, 0f), Ball.position);
		Assert.Equal(Vector3.zero, rb.velocity);
		Assert.Contains(Spawned("FL0"), f => f.transform.position.z == 0f);
		Assert.Contains("TimeText: " + Get<GameSettings>().starttime, Do("wait 0.1", "show"));
		Do("swipe right", "wait 0.3");
		// A single right swipe from the centre lands on x 2, confirming the 2-unit lane spacing.
		Assert.Equal(2f, Ball.position.x, 2);
	}
}
