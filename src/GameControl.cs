/*
 * Holds the state of a run and drives it from startRun to startTheEndGame, while Update counts the
 * clock down, refreshes the time, coin and speed texts and hides timed boards. Coins earned in a
 * run wait in runcoins until the run ends, then join the banked total saved in PlayerPrefs under
 * "coins". Other objects report into it through time changes, damage, counters, stage triggers and
 * messages. Messages queue, so each one shows for its full time. Practice stages open as normal
 * runs reach them, or all at once, and each start costs coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Runs a play (countdown, coins, health, stage banners) and the menus around it. PLAY calls
/// playPressed; a practice stage button calls trialPressed with its 0-based stage index.
/// </summary>
public class GameControl : Singleton<GameControl>
{
	// icon order: coin button, rate-us, lottery, share
	public enum coinbuttontype { EARNCOIN, RATEUS, LOTTERY, FBSHARE };

	// objects
	public GameObject playerobj;
	public Purchaser buyScript;
	public string appid = "com.example.app";

	// screens
	public GameObject menu;
	public GameObject resultsboard;
	public Text resultstext;

	// in-run texts and boards
	public Text timetext;
	public Text cointext;
	public GameObject messageboard;
	public Text messagetext;
	public GameObject thumbupboard;
	public GameObject thumbdownboard;
	public GameObject welldoneboard;
	public GameObject noticeboard;
	public Text noticetitletext;
	public Text noticebodytext;
	public Text instructiontext;
	public Text pausedtext;

	// menu buttons
	public Image coinbutton;
	public Image[] trialbuttons;
	public GameObject[] testbuttons;

	// icons
	public Sprite[] trialicons;
	public Sprite coinbuttonicon;
	public Sprite rateusicon;
	public Sprite lotteryicon;
	public Sprite fbshareicon;

	// run state
	[HideInInspector] public int coinscollected;
	[HideInInspector] public bool started;

	/// <summary>
	/// PRACTICECOST is taken from the bank by trialPressed; FLICKUPS is the number of up swipes a
	/// run starts with, counted down by startFlickUp.
	/// </summary>
	const int PRACTICECOST = 50;
	const int FLICKUPS = 3;

	private float timeleft;
	private float health;
	private int runcoins;
	private int successes;
	private int misses;
	private int difficulty;
	private bool trialmode;
	private int trialindex;
	private bool onhold;
	private int flickupsleft;
	private int recommendedball;
	private bool selfiepackrecommended;
	private Vector3 startpos;
	private float menucamheight;
	/// <summary>
	/// These two queues move in step: setTriggerText enqueues one of each and startTriggerMessage
	/// dequeues both, so each text stays paired with its stage.
	/// </summary>
	private Queue<string> triggertexts = new Queue<string>();
	private Queue<int> triggerstages = new Queue<int>();
	/// <summary>
	/// Message text and its seconds; the head of the queue is the one on screen.
	/// </summary>
	private Queue<KeyValuePair<string, float>> messages = new Queue<KeyValuePair<string, float>>();
	private GameObject[] boards;
	/// <summary>
	/// One timer per entry of boards, by index: 0 message, 1 thumb up, 2 thumb down, 3 well done, 4
	/// notice; a positive timer counts down in Update and hides its board at zero.
	/// </summary>
	private float[] boardtimers = new float[5];

	void Start()
	{
		// Saved once here and reused to put the ball back at the end of a run, and to reset the
		// camera to the menu height.
		startpos = playerobj.transform.position;
		menucamheight = Camera.main.GetComponent<AutoCam>().height;
		coinscollected = PlayerPrefs.GetInt("coins", 0);
		boards = new GameObject[] { messageboard, thumbupboard, thumbdownboard, welldoneboard, noticeboard };
		setupInstructionText();
		UpdatePausedText();
		trialIconsSet();
		StartCoroutine(setupBall());
	}

	// one frame later, so BallAttributes.Start has read the CSV that playWithBall indexes
	IEnumerator setupBall()
	{
		yield return null;
		Singleton<BallSelection>.Instance.setupBallSettings();
		Singleton<BallSelection>.Instance.playWithBall(PlayerPrefs.GetInt("ballselected", 0));
		// the menu first: the ball screen, whose Start has loaded the selfie, waits for its button
		Singleton<BallSelection>.Instance.HideSelector();
	}

	void Update()
	{
		// The clock only runs during an unheld run; reaching zero clamps it to 0 and ends the run
		// as time up with results.
		if (started && !onhold)
		{
			timeleft -= Time.deltaTime;
			if (timeleft <= 0f)
			{
				timeleft = 0f;
				startTheEndGame(true, false, false, true);
			}
		}
		// Ceiling keeps, e.g., 0.2 seconds left showing as 1, so 0 appears only once time is out.
		timetext.text = ((int)System.Math.Ceiling(timeleft)).ToString();
		// Shows the bank plus this run's coins, which are not banked yet.
		cointext.text = (coinscollected + runcoins).ToString();
		Singleton<Player>.Instance.mphtext.text = ((int)getMph()).ToString();

		for (int i = 0; i < boards.Length; i++)
		{
			if (boardtimers[i] > 0f)
			{
				boardtimers[i] -= Time.deltaTime;
				if (boardtimers[i] <= 0f)
				{
					boards[i].SetActive(false);
					// The end of the notice board lifts a hold that showNoticeBoard set.
					if (boards[i] == noticeboard && onhold)
					{
						onhold = false;
						Singleton<Player>.Instance.restoreMovement();
					}
				}
			}
		}
	}

	// ---- starting and ending a run

	public void playPressed()
	{
		startRun(false, 0);
	}

	public void trialPressed(int index)
	{
		// Lock is checked before cost, so coins are deducted only when the stage is open and
		// affordable.
		if (!isTrialUnlocked(index))
		{
			Singleton<UIController>.Instance.ShowUIPopup(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eUNLOCKAPRACTICESTAGE), 0);
			return;
		}
		if (coinscollected < PRACTICECOST)
		{
			Singleton<UIController>.Instance.ShowUIPopup(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eNOTENOUGHCOINSPRACTICE), 0);
			return;
		}
		deductCoins(PRACTICECOST);
		startRun(true, index);
	}

	bool isTrialUnlocked(int index)
	{
		if (index < 0 || index >= Singleton<LevelSpawner>.Instance.getNumberOfStages())
			return false;
		// Open if all are unlocked or the index is at most the highest stage reached; the default
		// -1 means none, and e.g. trialreached 2 opens 0, 1 and 2.
		return PlayerPrefs.GetInt("trialsunlocked", 0) == 1 || index <= PlayerPrefs.GetInt("trialreached", -1);
	}

	void startRun(bool trial, int index)
	{
		// Every per-run counter is reset here, and health starts full at 1, so nothing carries
		// over from the last run.
		trialmode = trial;
		trialindex = index;
		difficulty = 0;
		successes = 0;
		misses = 0;
		runcoins = 0;
		health = 1f;
		flickupsleft = FLICKUPS;
		onhold = false;
		triggertexts.Clear();
		triggerstages.Clear();

		Singleton<LevelSpawner>.Instance.MakeScene();
		playerobj.transform.position = startpos;
		Singleton<Player>.Instance.reset();
		Singleton<Player>.Instance.ballparticles.SetActive(true);
		Singleton<Scoring>.Instance.resetScores();
		Singleton<AchievementController>.Instance.resetPlayCounters();

		timeleft = trial ? Singleton<GameSettings>.Instance.trialtime : Singleton<GameSettings>.Instance.starttime;
		started = true;
		menu.SetActive(false);
		resultsboard.SetActive(false);
		Singleton<TutorialController>.Instance.StartTutorial();
	}

	public void startTheEndGame(bool timeup, bool quit, bool killed, bool showresults)
	{
		// Ending only acts once per run: a second call, such as damage and time up in the same
		// frame, does nothing.
		if (!started)
			return;
		started = false;
		Singleton<TutorialController>.Instance.StopTutorial();
		// A held run is released first, so the hold flag does not outlast the run.
		if (onhold)
		{
			onhold = false;
			Singleton<Player>.Instance.restoreMovement();
		}
		Singleton<Player>.Instance.setFiring(false);
		// the ball goes back to its start and rests there, and the camera to the menu's height,
		// where the menu's ball screen stands
		playerobj.transform.position = startpos;
		getPlayerRigidBody().velocity = Vector3.zero;
		Singleton<Player>.Instance.stopMovement();
		SetCameraHeight(menucamheight);

		// This run's coins are banked and saved here.
		coinscollected += runcoins;
		runcoins = 0;
		PlayerPrefs.SetInt("coins", coinscollected);

		// a ball the bank can buy, else any locked ball; with none left, a selfie pack
		recommendedball = Singleton<BallSelection>.Instance.getRandomLockedBall(coinscollected);
		if (recommendedball == -1)
			recommendedball = Singleton<BallSelection>.Instance.getRandomAnyLockedBall();
		int bundle = recommendedball == -1 && Singleton<BallSelection>.Instance.SelfieBallIsUnlocked() ? Singleton<BallSelection>.Instance.getRecommendedBundleToBuy() : -1;
		selfiepackrecommended = bundle != -1;
		// the pack's first item is the one the progress screen puts on the selfie ball
		if (selfiepackrecommended)
			Singleton<BallSelection>.Instance.setSelfieIndexes(bundle, 1);
		// With nothing to recommend, the ball in use is chosen, so recommendedball does not stay
		// at the -1 of no match.
		if (recommendedball == -1)
			recommendedball = Singleton<BallSelection>.Instance.currentlyplayingwith;

		SBStrings sb = Singleton<SBStrings>.Instance;
		resultstext.text = sb.GetString(timeup ? SBStrings.eString.eTIMEUP : SBStrings.eString.eTRYAGAIN) + "\n"
			+ sb.GetString(SBStrings.eString.eSUCCESSES) + " " + successes + "\n"
			+ sb.GetString(SBStrings.eString.eMISSES) + " " + misses + "\n"
			+ sb.GetString(SBStrings.eString.eTOTAL) + " " + coinscollected;
		// With showresults false, only the menu appears.
		resultsboard.SetActive(showresults);
		menu.SetActive(true);
	}

	// ---- countdown, health, counters

	public void TimeChange(int secs)
	{
		// Clamped at zero: 2.5 left with -5 gives 0, and the next unheld Update ends the run as
		// time up.
		timeleft += secs;
		if (timeleft < 0f)
			timeleft = 0f;
	}

	public void inflictDamage(float damage)
	{
		// Damage is a fraction of full health: three hits of 0.4 leave 0.6, then 0.2, then -0.2,
		// and the last one ends the run as killed.
		health -= damage;
		if (health <= 0f)
			startTheEndGame(false, false, true, true);
	}

	public void incSuccesses()
	{
		successes++;
	}

	public void incMisses()
	{
		misses++;
	}

	// ---- coins

	public void AwardGameCoins(int amount)
	{
		// Game coins wait for the run's end, while lottery coins below are banked and saved at
		// once.
		runcoins += amount;
	}

	public void AwardLotteryCoins(int amount)
	{
		coinscollected += amount;
		PlayerPrefs.SetInt("coins", coinscollected);
	}

	public void deductCoins(int amount)
	{
		coinscollected -= amount;
		PlayerPrefs.SetInt("coins", coinscollected);
	}

	// ---- stage flow

	public void setTriggerText(string text)
	{
		triggertexts.Enqueue(text);
		// The stage is read from LevelSpawner when the text is queued, not when it is shown.
		triggerstages.Enqueue(Singleton<LevelSpawner>.Instance.getNextStage());
	}

	public void startTriggerMessage()
	{
		if (triggertexts.Count > 0)
		{
			startMessage(triggertexts.Dequeue(), false, 2f);
			int stage = triggerstages.Dequeue();
			// reaching a stage in a run opens it for practice
			if (!trialmode && stage > PlayerPrefs.GetInt("trialreached", -1))
			{
				PlayerPrefs.SetInt("trialreached", stage);
				trialIconsSet();
			}
		}
		// Difficulty rises on every trigger, even when no text was queued.
		difficulty++;
	}

	public void cueFiring(bool onoff)
	{
		Singleton<Player>.Instance.setFiring(onoff);
	}

	// ---- messages

	void showBoard(int idx, float secs)
	{
		boards[idx].SetActive(true);
		boardtimers[idx] = secs;
	}

	// a message that comes while another shows waits its turn, so none is overwritten unseen
	public void startMessage(string message, bool flag, float secs)
	{
		messages.Enqueue(new KeyValuePair<string, float>(message, secs));
		// A count of 1 means the queue was empty, so only then is a new loop started; later
		// messages are picked up by the running loop.
		if (messages.Count == 1)
			StartCoroutine(showMessages());
	}

	IEnumerator showMessages()
	{
		while (messages.Count > 0)
		{
			// Peek leaves the message queued while it shows, which keeps startMessage from
			// starting a second loop; it is dequeued only after its seconds.
			KeyValuePair<string, float> next = messages.Peek();
			messagetext.text = next.Key;
			showBoard(0, next.Value);
			yield return new WaitForSeconds(next.Value);
			messages.Dequeue();
		}
	}

	public void showThumbBoard(float secs, bool up)
	{
		showBoard(up ? 1 : 2, secs);
	}

	public void showWellDone(float secs)
	{
		showBoard(3, secs);
	}

	// freeze holds the run (countdown and ball) while the notice shows
	public void showNoticeBoard(string title, string body, float secs, bool freeze)
	{
		noticetitletext.text = title;
		noticebodytext.text = body;
		showBoard(4, secs);
		// A hold is taken only during a run that is not already held.
		if (freeze && started && !onhold)
		{
			onhold = true;
			Singleton<Player>.Instance.stopMovement();
		}
	}

	// ---- camera

	public void SetCameraHeight(float height)
	{
		Camera.main.GetComponent<AutoCam>().SetHeight(height);
	}

	public void SetCameraSpline(BezierPath spline)
	{
		Camera.main.GetComponent<AutoCam>().SetSpline(spline);
	}

	// ---- menus

	// 2: leaving the ball screen, 1: leaving the progress screen
	public void backButtonPressed(int screen)
	{
		Singleton<BallSelection>.Instance.HideSelector();
		// Screen 2 only hides the ball selector and shows the menu.
		if (screen == 1)
			resultsboard.SetActive(false);
		menu.SetActive(true);
	}

	public void progressuiBallUnlocked()
	{
		// The recommended ball is played and saved as the selection, then the screen closes as if
		// leaving the progress screen.
		Singleton<BallSelection>.Instance.playWithBall(recommendedball);
		PlayerPrefs.SetInt("ballselected", recommendedball);
		backButtonPressed(1);
	}

	public void unlockTrialModes()
	{
		PlayerPrefs.SetInt("trialsunlocked", 1);
		trialIconsSet();
	}

	public void Rateuspressed()
	{
		Singleton<AppstoreHandler>.Instance.openAppInStore(appid);
	}

	public void setupInstructionText()
	{
		SBStrings sb = Singleton<SBStrings>.Instance;
		instructiontext.text = sb.GetString(SBStrings.eString.eKEEPTAPPING) + "\n"
			+ sb.GetString(SBStrings.eString.eSWIPELEFTANDRIGHT) + "\n"
			+ sb.GetString(SBStrings.eString.eSWIPEUPTHREETIMEDUSESONLY) + "\n"
			+ sb.GetString(SBStrings.eString.eSWIPEDOWNTOBRINGDOWN);
	}

	public void UpdatePausedText()
	{
		pausedtext.text = Singleton<SBStrings>.Instance.GetString(SBStrings.eString.ePAUSED);
	}

	// a practice button shows its stage's icon once the stage is open
	public void trialIconsSet()
	{
		// Runs to the shorter of the two arrays; a locked stage's button gets no sprite.
		for (int i = 0; i < trialbuttons.Length && i < trialicons.Length; i++)
		{
			trialbuttons[i].sprite = isTrialUnlocked(i) ? trialicons[i] : null;
		}
	}

	public void changeCoinButton(coinbuttontype type, bool show)
	{
		// Array order matches coinbuttontype, so the enum value indexes it.
		Sprite[] icons = { coinbuttonicon, rateusicon, lotteryicon, fbshareicon };
		coinbutton.sprite = icons[(int)type];
		coinbutton.gameObject.SetActive(show);
	}

	public void turnofftestbuttons()
	{
		foreach (GameObject button in testbuttons)
		{
			button.SetActive(false);
		}
	}

	// ---- queries

	public GameObject getPlayerObj()
	{
		return playerobj;
	}

	public Rigidbody getPlayerRigidBody()
	{
		return playerobj.GetComponent<Rigidbody>();
	}

	public float getMph()
	{
		// 2.23694 converts metres per second to mph, e.g. 10 gives about 22.4.
		return getPlayerRigidBody().velocity.magnitude * 2.23694f;
	}

	public float getAltitude()
	{
		return playerobj.transform.position.y;
	}

	public int getDifficulty()
	{
		return difficulty;
	}

	public bool getIsTrialMode()
	{
		return trialmode;
	}

	public int getTrialIndex()
	{
		return trialindex;
	}

	public bool isOnHold()
	{
		return onhold;
	}

	public bool isFlickUpActive()
	{
		// Up swipes are available while the count set to FLICKUPS at run start stays above zero.
		return flickupsleft > 0;
	}

	public void startFlickUp()
	{
		flickupsleft--;
	}

	// the game itself never moves the ball down from the sky lanes; the player swipes it down
	public bool GetBringingPlayerDown()
	{
		return false;
	}

	public bool wasSelfiePackRecommended()
	{
		return selfiepackrecommended;
	}

	public int getRecommendedBall()
	{
		return recommendedball;
	}
}
