using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

// Course markers, achievements, health, the tutorial, camera and bomb markers.
public class CourseMarkerTests : GameTest
{
	GameControl gc => Get<GameControl>();
	GameSettings gs => Get<GameSettings>();

	/// <summary>
	/// Asserts compare against whatever text SBStrings gives for e, not against fixed words.
	/// </summary>
	string Str(SBStrings.eString e) => Get<SBStrings>().GetString(e);

	// the countdown as shown, a few frames after the commands
	int Clock(params string[] commands)
	{
		Do(commands);
		// The 0.05 s wait lets the clock text catch up with the contacts before show reads it.
		string shown = Do("wait 0.05", "show");
		// The +10 skips the ten characters of "TimeText: ", and the number runs to the end of that
		// line: "TimeText: 33\n" gives 33.
		int at = shown.IndexOf("TimeText: ") + 10;
		return int.Parse(shown.Substring(at, shown.IndexOf('\n', at) - at).Trim());
	}

	static GameObject Place(string name, Vector3 pos, bool trigger)
	{
		GameObject g = new GameObject(name);
		g.transform.position = pos;
		// The trigger flag decides how the ball meets the box; the tutorial's ramp is placed
		// solid.
		g.AddComponent<BoxCollider>().isTrigger = trigger;
		return g;
	}

	// the ball moving at that velocity, high above the course, for a few frames
	void Move(Vector3 velocity)
	{
		// The z is kept, so the ball stays where it was along the course.
		gc.playerobj.transform.position = new Vector3(0f, 50f, gc.playerobj.transform.position.z);
		gc.getPlayerRigidBody().velocity = velocity;
		Do("wait 0.1");
	}

	[Fact]
	public void HolesAndTheStageMarkerChangeTheClock()
	{
		Do("click GameControl.playPressed");
		int t = gs.starttime;
		// Leaving wlbcy adds wallBonus, leaving wlbcn takes off wallPenalty, and the TimeBox adds
		// crossSectionBonus, ends the stage and pays 10 coins.
		Assert.Equal(t + gs.wallBonus, Clock("contact exit wlbcy"));
		Assert.Contains("MessageText: + " + gs.wallBonus + " Secs", Do("show"));
		Assert.Equal(t + gs.wallBonus - gs.wallPenalty, Clock("contact exit wlbcn"));
		string shown = Do("contact exit TimeBox", "wait 0.05", "show");
		Assert.Contains("NoticeTitleText: " + Str(SBStrings.eString.eStageDone), shown);
		Assert.Contains("TimeText: " + (t + gs.wallBonus - gs.wallPenalty + gs.crossSectionBonus), shown);
		Assert.Contains("CoinText: 10", shown);
		// A minute lets the clock run out and end the run; the results count the wlbcy hole as the
		// one success and the wlbcn hole as the one miss.
		Do("wait 60");
		Assert.False(gc.started);
		Assert.Contains(Str(SBStrings.eString.eSUCCESSES) + " 1\n" + Str(SBStrings.eString.eMISSES) + " 1", gc.resultstext.text);
	}

	[Fact]
	public void NamedHolesAndShotsUseTheirOwnSettings()
	{
		gs.hoopBonus = 7;
		gs.tunnel1Bonus = 11;
		gs.bombPenalty = 2;
		gs.rimBonus = 13;
		Do("click GameControl.playPressed");
		int t = gs.starttime;
		// The suffix picks the setting: _h pays hoopBonus, _t1 pays tunnel1Bonus, _bp takes
		// bombPenalty, and wlbcymt leaves the clock alone, so t goes from the start to +7, +18,
		// +16 and stays at +16.
		Assert.Equal(t += 7, Clock("contact exit wlbcy_h"));
		Assert.Equal(t += 11, Clock("contact exit wlbcy_t1"));
		Assert.Equal(t -= 2, Clock("contact exit wlbcn_bp"));
		Assert.Equal(t, Clock("contact exit wlbcymt"));

		// rising or slow, the rim adds nothing, nor do slow skims and bangs; a fast drop is a rim shot
		Move(new Vector3(0f, 30f, 30f));
		// The three exits come before Clock's single wait, so their changes are read together as
		// one sum.
		Assert.Equal(t += gs.skimBonus + gs.headbangBonus, Clock("contact exit Rim", "contact exit skimbc", "contact exit bangbc"));
		Move(new Vector3(0f, 0f, 15f));
		Assert.Equal(t, Clock("contact exit Rim", "contact exit skimbc", "contact exit bangbc"));
		Move(new Vector3(0f, -40f, 5f));
		Assert.Equal(t += gs.rimBonus, Clock("contact exit Rim"));

		// every stage done pays its coins
		Do("wait 1.5");
		// Each TimeBox exit pays 10 coins, so two exits give 20.
		Assert.Contains("CoinText: 20", Do("contact exit TimeBox", "wait 1.5", "contact exit TimeBox", "wait 0.05", "show"));
	}

	[Fact]
	public void BonusesUnlockAchievementsOnce()
	{
		Do("click GameControl.playPressed");
		// messages wait their turn: + 3, first, + 3, + 3, three in a row
		string said = Do("contact exit wlbcy", "contact exit wlbcy", "contact exit wlbcy", "wait 5.5", "show");
		Assert.Contains("ReportProgress " + GGPSlist.achievement_first_timer_bonus_achieved, said);
		Assert.Contains("ReportProgress " + GGPSlist.achievement_three_time_bonuses_in_a_row, said);
		Assert.Contains("MessageText: " + Str(SBStrings.eString.eTHREETIMEBONUSESINAROW), said);
		Do("wait 2");
		gc.getPlayerRigidBody().velocity = new Vector3(0f, 0f, 30f);
		said = Do("contact exit skimbc", "wait 1");
		Assert.Contains("ReportProgress " + GGPSlist.achievement_first_skim_shot, said);
		Assert.Contains("MessageText: " + Str(SBStrings.eString.eSKIMSHOT) + "\n" + Str(SBStrings.eString.eTHATSYOURFIRST), Do("wait 1", "show"));

		Restart();
		Do("click GameControl.playPressed");
		// The same three bonuses after Restart report nothing, so achievements already reported
		// stay reported across a restart.
		Assert.DoesNotContain("ReportProgress", Do("contact exit wlbcy", "contact exit wlbcy", "contact exit wlbcy", "wait 1"));
	}

	[Fact]
	public void AMissBreaksTheRowAndShotsCountInOnePlay()
	{
		Do("click GameControl.playPressed");
		// The wlbcn miss breaks the row: two holes, a miss, then one hole leaves a row of 1.
		Assert.DoesNotContain("THREE", Do("contact exit wlbcy", "contact exit wlbcy", "contact exit wlbcn", "contact exit wlbcy"));
		// Five more make a row of 6, enough for three in a row but not for seven; the next hole
		// makes 7.
		string said = Do("contact exit wlbcy", "contact exit wlbcy", "contact exit wlbcy", "contact exit wlbcy", "contact exit wlbcy");
		Assert.Contains(GGPSlist.achievement_three_time_bonuses_in_a_row, said);
		Assert.DoesNotContain(GGPSlist.achievement_seven_time_bonuses_on_the_trot, said);
		Assert.Contains(GGPSlist.achievement_seven_time_bonuses_on_the_trot, Do("contact exit wlbcy"));

		// two headbangers, a new play, one more: not three in one play
		Move(new Vector3(0f, 0f, 30f));
		Do("contact exit bangbc", "contact exit bangbc");
		Get<Player>().spikeskill = true;
		// Killing spikes end the run and playPressed starts a new one, so the headbanger count
		// starts again: 1, then 3, then 10 with the seven more.
		Do("contact enter Spike", "click GameControl.playPressed");
		Move(new Vector3(0f, 0f, 30f));
		Assert.DoesNotContain("THREE", Do("contact exit bangbc"));
		said = Do("contact exit bangbc", "contact exit bangbc");
		for (int i = 0; i < 7; i++)
			said += Do("contact exit bangbc");
		Assert.Contains(GGPSlist.achievement_three_headbangers_in_one_play, said);
		Assert.Contains(GGPSlist.achievement_ten_headbangers_in_one_play, said);
	}

	[Fact]
	public void SpikesTakeHealthUntilTheRunEnds()
	{
		Do("click GameControl.playPressed", "contact enter Spike");
		ParticleSystem puff = Get<Player>().puffparticles.GetComponent<ParticleSystem>();
		// A spike hit shows the puff and plays it, and 1.5 s later its object is off again.
		Assert.True(puff.gameObject.activeSelf && puff.isPlaying);
		Do("wait 1.5");
		Assert.False(puff.gameObject.activeSelf);
		int hits = 1;
		// The cap of 1000 hits keeps the loop finite if the run never ends.
		while (gc.started && hits < 1000)
		{
			Do("contact enter Spike");
			hits++;
		}
		// The hits needed are 1 over the damage rounded up; with damage 0.25, ceil(4 - 0.001)
		// gives 4. The -0.001 keeps a quotient a hair above a whole number from rounding up one
		// hit too many.
		Assert.Equal(Mathf.CeilToInt(1f / Get<Player>().spikesdamage - 0.001f), hits);
		Assert.True(gc.resultsboard.activeSelf);
	}

	[Fact]
	public void KillingSpikesEndTheRunAtOnce()
	{
		Get<Player>().spikeskill = true;
		Do("click GameControl.playPressed", "contact enter Spike");
		Assert.False(gc.started);
		Assert.StartsWith(Str(SBStrings.eString.eTRYAGAIN), gc.resultstext.text);
	}

	[Fact]
	public void TheTutorialGuidesToTheRampAhead()
	{
		TutorialController tc = Get<TutorialController>();
		Do("click GameControl.playPressed");
		Assert.True(tc.finger.activeSelf);
		// The ramp stands 2 to the left and 20 ahead, so the finger plays its left move and the
		// guide line ends at the ramp, at point 1.
		Vector3 ramppos = gc.playerobj.transform.position + new Vector3(-2f, 0f, 20f);
		Place("SR01", ramppos, false);
		Do("wait 0.5");
		Assert.Equal(Animator.StringToHash("FingerMovementLeft"), tc.finger.GetComponent<Animator>().lastPlayed);
		LineRenderer line = tc.GetComponent<LineRenderer>();
		Assert.True(line.enabled);
		Assert.Equal(ramppos, line.GetPosition(1));

		// Touching the Info1 marker shows the ramps notice and puts the game on hold.
		string shown = Do("contact enter Player Info1", "wait 0.05", "show");
		Assert.Contains("NoticeTitleText: " + Str(SBStrings.eString.eRamps), shown);
		Assert.True(gc.isOnHold());
	}

	[Fact]
	public void APracticeRunHasNoGuideNorNotices()
	{
		// the practice stages bought; a run earns 50 coins at five stage ends
		UnityEngine.Purchasing.StoreStandIn.Pay(gc.buyScript.kProductIDUnlockTrials);
		Do("click GameControl.playPressed");
		// Each stage end pays 10 coins; the 1.1 s waits keep the exits apart, and the killing
		// spike ends the run, so 50 coins are counted.
		for (int i = 0; i < 5; i++)
			Do("contact exit TimeBox", "wait 1.1");
		Get<Player>().spikeskill = true;
		Do("contact enter Spike");
		Assert.Equal(50, gc.coinscollected);

		Do("click GameControl.trialPressed 0");
		Assert.True(gc.started && gc.getIsTrialMode());
		Do("wait 2");
		Assert.False(Get<TutorialController>().finger.activeSelf);
		// In practice, Info1 gives no notice and the TimeBox pays no coin.
		string shown = Do("contact enter Player Info1", "contact exit TimeBox", "wait 0.05", "show");
		Assert.DoesNotContain("NoticeTitleText", shown);
		Assert.Contains("CoinText: 0", shown);
	}

	[Fact]
	public void CameraAndBombMarkers()
	{
		AutoCam cam = Camera.main.GetComponent<AutoCam>();
		Do("click GameControl.playPressed", "contact enter cambcn");
		// Entering cambcn lowers the camera's height to 1, and leaving it brings the height back
		// to 3.
		Assert.Equal(1f, cam.height);
		Do("contact exit cambcn");
		Assert.Equal(3f, cam.height);

		Spawn("CurvedPipes/CP01", new Vector3(6f, 15f, 0f));	// its camera path 5 above it
		Do("contact enter camst", "wait 2");
		// Inside camst the camera follows the pipe's path, and after leaving it, it returns to x
		// 0.
		Assert.Equal(6f, cam.transform.position.x, 1);
		Assert.Equal(23f, cam.transform.position.y, 1);
		Do("contact exit camst", "wait 2");
		Assert.Equal(0f, cam.transform.position.x, 1);

		// a lit fuse that burns out costs bombPenalty seconds; landing on the bomb stops it
		GameObject bomb = Spawn("Bombs/BO01", new Vector3(0f, 0f, 30f));
		int t = Clock("contact enter fusetrigger", "wait 1", "contact hit BO01");
		// Five more seconds cost exactly 5, with no penalty, so landing on the bomb stopped its
		// fuse.
		Assert.Equal(t - 5, Clock("wait 5"));
		// The stopped bomb is removed so that the next fuse trigger belongs to the new bomb only.
		Object.Destroy(bomb);
		Do("wait 0.05");
		Spawn("Bombs/BO01", new Vector3(0f, 0f, 60f));
		// This fuse is not stopped: the clock goes from t - 5 through five more seconds and loses
		// bombPenalty when the fuse burns out.
		Assert.Equal(t - 10 - gs.bombPenalty, Clock("contact enter fusetrigger", "wait 5"));
	}
}
