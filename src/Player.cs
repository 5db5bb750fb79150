/*
 * Controls the player's rolling ball: it turns touch swipes and taps into forces, lane changes and
 * flicks, and turns collisions and trigger volumes into effects, time changes and camera changes.
 * Start caches the rigidbody, the particle systems and the AutoCam script. Update reads touch
 * input, pushes the ball forward by accforwardforce, applies speed caps, rotation and hit-stop,
 * and toggles effects. FixedUpdate eases the ball toward its target lane and applies the upward
 * flick. MovePhase sorts each swipe into one of four directions and calls GoUp, GoDown, GoLeft or
 * GoRight. Almost all of this waits until GameControl reports started, and most of it pauses while
 * GameControl is on hold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityEngine.SceneManagement;

/// <summary>
/// Inherits Singleton&lt;Player&gt;, the same singleton pattern this code uses to reach GameControl
/// and the other controllers.
/// </summary>
public class Player : Singleton<Player>
{
	// looks
	public GameObject shadowprojector;
	/// <summary>
	/// Each effect object must carry a ParticleSystem, which Start caches. Start also deactivates
	/// the vortex, speed, shield and puff objects so that they appear only when triggered.
	/// </summary>
	public GameObject vortexparticles;
	public GameObject ballparticles;
	public GameObject hitparticles;
	public GameObject speedparticles;
	public GameObject shieldparticles;
    public GameObject puffparticles;
    public GameObject checkpointParticles;
    public GameObject bonusParticles;
    public Text mphtext;
	/// <summary>
	/// FireWeapon only ever clones element 0, so the array needs at least one entry while firing is
	/// on.
	/// </summary>
	public GameObject[] weaponArray;

	// sizes
	public float ForwardForce = 400f;
	public float DownForce = 3f;
	public float HorizontalForce = 8f;
	/// <summary>
	/// Compared against accforwardforce after scaling by deltaTime. At 60 fps taps stop adding once
	/// accforwardforce reaches about 800/60 ≈ 13.3, which takes roughly two taps.
	/// </summary>
	public float maximumspeed = 800f;
	public float TappedForce = 10f;
	public float TappedForceDuration = 2f;
	/// <summary>
	/// Swipe length in screen pixels. Shorter drags are ignored by MovePhase.
	/// </summary>
	public float DeadzoneRadius = 2f;
	/// <summary>
	/// Downward force per second while a down swipe is held. Each ball's droppower adds to it.
	/// </summary>
	public float GestureDownForce = 30000.0f;
	/// <summary>
	/// Scales the ball's speed into extra braking in GoDown. SlowDown uses four times this value.
	/// </summary>
	public float ProportionalFactor = 45.0f;
	/// <summary>
	/// Copied into upmovementforce in Start. It is applied per second during the flick window.
	/// </summary>
	public float GestureUpForce = 3000.0f;
	public int GestureUpNumFramesToApply = 5;
	/// <summary>
	/// Length in seconds of the flick-up window opened by GoUp.
	/// </summary>
	public float GestureUpTimeToApply = 0.16f;
	/// <summary>
	/// In trial mode, the mph limit above which UpdateCapping cancels the tap push.
	/// </summary>
	public float SpeedCapTrial = 300f;

	// hitstops & related
	public float hitstopscale;
    /// <summary>
    /// Hit-stop length, counted in scaled time. At a scale of 0.5, a 0.025 delay lasts about 0.05
    /// real seconds.
    /// </summary>
    public float hitstopdelay = 0.025f;
    public bool hitstop = true;
	public bool hitshake = true;
	public GameObject hitstopoverlay;
	public bool hitflash;
	public bool hitfreeze;
	/// <summary>
	/// Amount passed to GameControl.inflictDamage on entering a spike trigger, unless spikeskill
	/// ends the game instead.
	/// </summary>
	public float spikesdamage = 0.012f;
	public bool spikeskill = false;

	// flags & others
	[HideInInspector] public bool bFlyingMode;
	/// <summary>
	/// Cleared by StartLaneMove. UpdateLaneMove sets it again once the ball is within 0.01 of its
	/// target.
	/// </summary>
	[HideInInspector] public bool bFinishedLaneMove = true;
	/// <summary>
	/// Swaps up with down and left with right in MovePhase.
	/// </summary>
	[HideInInspector] public bool bControlsReversed;
	/// <summary>
	/// Update raises this from 0 to 1 when the primary button is pressed while GameControl is on
	/// hold.
	/// </summary>
	[HideInInspector] public int iMovementStarted;

	// private
	private Vector3 velrotation = Vector3.zero;
	/// <summary>
	/// Seconds since the last GoUp. Lift is applied while it stays below GestureUpTimeToApply.
	/// </summary>
	private float flickuptimer;
	/// <summary>
	/// Forward (z) force applied every frame by UpdateTap. Taps raise it, and GoDown, SlowDown,
	/// UntouchedMovement and the flick lower it.
	/// </summary>
	private float accforwardforce;
	private Vector3 startpos;
	private AudioSource audiocomp;
	private Vector2 touchstartPos;
	private Vector2 direction;
    /// <summary>
    /// Arms touch handling. Any successful Go* call clears it, so one touch triggers at most one
    /// action. Update re-arms it only once every finger is lifted.
    /// </summary>
    private bool readyToDetectTouch = false;
	/// <summary>
	/// Seconds the current touch has been held. A non-zero value on release counts as one tap.
	/// </summary>
	private float touchtime;
	/// <summary>
	/// Seconds since MovePhase last ran. UntouchedMovement starts bleeding speed after 0.15 of
	/// these.
	/// </summary>
	private float untouchtime;
    /// <summary>
    /// Set by ProcessTap and consumed by UpdateTap on the next frame.
    /// </summary>
    private bool tappedmovement = false; 
    private Rigidbody rb;
	/// <summary>
	/// Running sum of per-frame y velocity samples, not an average. TrackYVelocity clears it every
	/// half second. Ten frames at -4 sum to -40, enough for a rimshot.
	/// </summary>
	private float cumulativeYVelocity = 0f;
	private float cumulativeTimer = 0f;
    private float upmovementforce;
	/// <summary>
	/// Current and target positions for lane easing. Only the x of balltargetpos carries lane
	/// information; y and z are refreshed from the transform before each use.
	/// </summary>
	private Vector3 ballposition = new Vector3(0,1 ,0);
    private Vector3 balltargetpos = new Vector3(0, 1, 0);
    /// <summary>
    /// The collider from the previous OnCollisionEnter. It stops repeated contact with the same
    /// object from replaying hit effects.
    /// </summary>
    private Collider lastcollider;
	/// <summary>
	/// Lane index from 1 to 3, with 2 in the centre. The matching x offsets are -2, 0 and 2.
	/// </summary>
	private int balllane = 2;
	private Vector3 shadowpos = Vector3.zero;
    private bool weaponFiringOn = false;
	/// <summary>
	/// Seconds between shots, about ten per second.
	/// </summary>
	private float weaponRate = 0.1f;
    private float weaponTimer = 0f;
	/// <summary>
	/// Targets for the flying tilt. The Roll/Pitch variants write them and UpdateFlying2 decays
	/// flyingeuler toward zero.
	/// </summary>
	private float flyingturn = 0f;
	private Vector3 flyingeuler = Vector3.zero;
	private bool hitStopActive = false;
    private float hitStopTimer = 0f;
    /// <summary>
    /// Taps counted since UntouchedMovement last cleared the count. That clearing happens once per
    /// second of accumulated untouched time.
    /// </summary>
    private int tapspersecond = 0;
    private float tapratetimer = 0f;


	/// <summary>
	/// Caches components and puts every effect into a stopped, hidden state. The cosmetic children
	/// are also reset so that only Trail0 shows.
	/// </summary>
	private void Start()
	{
		// lock frame-rate at 60fps for now
		Application.targetFrameRate = 60;


        // These two are cached but left active; OnTriggerExit replays them on demand.
        checkpoint_ps = checkpointParticles.GetComponent<ParticleSystem>();
        bonus_ps = bonusParticles.GetComponent<ParticleSystem>();

		// set flags, rigidbody etc
		untouchtime = 0f;
		rb = GetComponent<Rigidbody>();
        upmovementforce = GestureUpForce;
		// An EmissionModule is a handle onto its system, so setting enabled on the cached copy
		// changes the live particle system.
		vortexps = vortexparticles.GetComponent<ParticleSystem>();
		hitps = hitparticles.GetComponent<ParticleSystem>();
		emvort = vortexps.emission;
		emhit = hitps.emission;
		vortexparticles.SetActive(false);
		vortexps.Stop();
		emvort.enabled=false;

		speedps = speedparticles.GetComponent<ParticleSystem>();
		emspeed = speedps.emission;
		speedps.Stop();
		emspeed.enabled=false;
		speedparticles.SetActive(false);

		shieldps = shieldparticles.GetComponent<ParticleSystem>();
		emshield = shieldps.emission;
		shieldps.Stop();
		emshield.enabled=false;
		shieldparticles.SetActive(false);

        puffps = puffparticles.GetComponent<ParticleSystem>();
        empuff = puffps.emission;
        puffps.Stop();
        empuff.enabled = false;
		puffparticles.SetActive(false);



		// Starting the timer at the full window means UpdateFlickUp applies no lift until GoUp
		// sets it back to zero.
		flickuptimer = GestureUpTimeToApply;

		// cache reference to camera (we do this simply because we do it so much in
		// FixedUpdate, but you can if you like just replace with Camera.Main...)
		camscript = Camera.main.GetComponent<AutoCam>();

		// hide all trail and hat children except the default trail
		foreach(Transform childtrans in transform)
		{
            // A child named exactly Trail0 is kept. Any other child whose name contains Trail or
            // Hat is hidden, and children with neither word are left alone.
            if (childtrans.gameObject.name != "Trail0")
            {
                if (childtrans.gameObject.name.Contains("Trail"))
                {
                    childtrans.gameObject.SetActive(false);
                }
                if (childtrans.gameObject.name.Contains("Hat"))
                {
                    childtrans.gameObject.SetActive(false);
                }
            }
		}
	}

	/// <summary>
	/// Lane easing and flick lift run at the physics rate. Nothing moves before the game starts or
	/// while it is on hold.
	/// </summary>
	private void FixedUpdate()
	{
		if(!Singleton<GameControl>.Instance.started)
        {
            // Keeps gestures disarmed until the game starts, so a finger already down then cannot
            // fire an action.
            readyToDetectTouch = false;
            return;
        }

		if(Singleton<GameControl>.Instance.isOnHold())
			return;

		UpdateLaneMove();
		
		UpdateFlickUp();
		
	}

	/// <summary>
	/// Runs per frame in a fixed order: effects first, then the forward push and caps, then touch
	/// input. A tap registered on release this frame is therefore applied by UpdateTap on the next
	/// frame.
	/// </summary>
	private void Update()
	{
		UpdatePuffParticles();
        // The shadow projector tracks the ball even before the game starts.
        shadowpos = transform.position;
        shadowprojector.transform.position = shadowpos;

        // update gesture detection

        if (!Singleton<GameControl>.Instance.started)
        {
            readyToDetectTouch = false;
            return;
        }

		// While on hold, gestures stay disarmed and only the first press is recorded.
		if(Singleton<GameControl>.Instance.isOnHold())
		{
            readyToDetectTouch = false;
            if (Input.GetMouseButton(0))
            {
                if (iMovementStarted == 0)
                {
                    iMovementStarted = 1;
                }
            }
            return;
        }

        TrackYVelocity();
		PreventBackwardsMovement();
		UpdateVortexParticles();
		UpdateSpeedParticles();
		UpdateShieldParticles();

        // Hides the hit sparks once every particle has died, which lets OnCollisionEnter play them
        // again.
        if(emhit.enabled)
        {
            if (!hitps.IsAlive())
            {
                hitps.Stop();
                emhit.enabled = false;
            }
        }


        if (weaponFiringOn)
			FireWeapon();

        UpdateTap();
        UpdateRotation();

        UpdateHitStop();
        
		UpdateCapping();

        // Inside the editor, touch input and its tap counting and speed decay are skipped
        // entirely.
        if (Application.isEditor)
            return;

        // touchtime only accumulates while armed. After a Go* action disarms input, the rest of
        // that touch neither counts toward a tap nor triggers another swipe.
        if (Input.touchCount > 0)
        {
            if(readyToDetectTouch)
            {
                touchtime += Time.deltaTime;
                GestureDetectTouch();
            }
        }
        else
        {
            // With no fingers down, input is re-armed, a completed touch is counted as a tap, and
            // the push starts to decay.
            readyToDetectTouch = true;
            CheckForTapping();
            UntouchedMovement();
        }
    }

	public void DeActivateParticles()
	{
		speedparticles.SetActive(false);
		vortexparticles.SetActive(false);
		ballparticles.SetActive(false);
	}

	/// <summary>
	/// Moves the puff to the ball and restarts it from time zero (Simulate with restart) unless it
	/// is already playing.
	/// </summary>
	public void PlayPuffParticles()
	{
		puffparticles.transform.position = transform.position;
		if (!puffps.isPlaying) 
		{

			puffparticles.SetActive(true);
			puffps.Simulate (0, true, true);

			empuff.enabled=true;
			puffps.Play ();
		}
	}

	/// <summary>
	/// Once all puff particles have died, the object is hidden again so the next PlayPuffParticles
	/// restarts it.
	/// </summary>
	public void UpdatePuffParticles()
	{
		if (puffparticles.activeSelf) 
		{
			if (!puffps.IsAlive ()) 
			{
				
				puffparticles.SetActive (false);
				empuff.enabled = false;
				puffps.Stop ();
			}
		}
	}

	/// <summary>
	/// Sets shieldActive even when the effect is already playing. UpdateShieldParticles then keeps
	/// the shield on the ball.
	/// </summary>
	public void ActivateShield()
	{
		shieldActive = true;

		shieldparticles.transform.position = transform.position;
		if (!shieldps.isPlaying) 
		{
			
			shieldparticles.SetActive(true);
			shieldps.Simulate (0, true, true);

			emshield.enabled=true;
			shieldps.Play ();
		}
	}

	/// <summary>
	/// Hides the effect only if it is both active and playing. shieldActive is cleared regardless.
	/// </summary>
	public void DeActivateShield()
	{
		shieldActive = false;

		if (shieldparticles.activeSelf) 
		{
			if (shieldps.isPlaying) 
			{
				shieldparticles.SetActive (false);
				emshield.enabled = false;
				shieldps.Stop ();
			}
		}

	}

	private void UpdateShieldParticles()
	{
		if (shieldActive) 
		{
			shieldparticles.transform.position = transform.position;
		}
	}

	/// <summary>
	/// Above 150 mph the speed lines follow the ball and start if they are idle. At or below 150
	/// they are stopped and hidden.
	/// </summary>
	private void UpdateSpeedParticles()
	{
		if(Singleton<GameControl>.Instance.getMph() > 150)
		{
			speedparticles.transform.position = transform.position;
			if (!speedps.isPlaying) 
			{

				speedparticles.SetActive(true);
				speedps.Simulate (0, true, true);

				emspeed.enabled=true;
				speedps.Play ();
			}


		}
		else
		{
			if (speedparticles.activeSelf) 
			{
				if (speedps.isPlaying) 
				{
					speedparticles.SetActive (false);
					emspeed.enabled = false;
					speedps.Stop ();
				}
			}
		}


	}

	/// <summary>
	/// Same toggle as the speed lines but with a 400 mph threshold. The vortex is not repositioned.
	/// </summary>
	private void UpdateVortexParticles()
	{
		
		if(Singleton<GameControl>.Instance.getMph() > 400)
		{
			if (!vortexps.isPlaying) 
			{

				vortexparticles.SetActive(true);
				vortexps.Simulate (0, true, true);

				emvort.enabled=true;
				vortexps.Play ();
			}
		}
		else
		{
			if (vortexparticles.activeSelf) 
			{
				if (vortexps.isPlaying) 
				{
					vortexparticles.SetActive (false);
					emvort.enabled = false;
					vortexps.Stop ();
				}
			}
		}


	}

	/// <summary>
	/// Above the cap, pushes back with exactly -accforwardforce. This cancels UpdateTap's push for
	/// the frame, so taps can no longer add speed. The cap is SpeedCapTrial in trial mode and
	/// otherwise the current ball's maxspeed.
	/// </summary>
	private void UpdateCapping()
	{
		if(Singleton<GameControl>.Instance.getIsTrialMode())
		{
			if(Singleton<GameControl>.Instance.getMph() > SpeedCapTrial)
			{
				tempvar1.x = 0f;
				tempvar1.y = 0f;
				tempvar1.z = -accforwardforce;
				rb.AddForce(tempvar1);
			}
		}
		else
		{
			if(Singleton<GameControl>.Instance.getMph() > Singleton<BallAttributes>.Instance.data[Singleton<BallSelection>.Instance.currentlyplayingwith].maxspeed)
			{
				tempvar1.x = 0f;
				tempvar1.y = 0f;
				tempvar1.z = -accforwardforce;
				rb.AddForce(tempvar1);
			}
		}
	}

	private void PreventBackwardsMovement()
	{
        // Moving backward faster than 0.5 triggers a look 5 units behind the ball. The linecast
        // runs 10000 units straight down.
        if (rb.velocity.z < -0.5f)
        {
            Vector3 otherend = transform.position + Vector3.back * 5f + Vector3.down * 10000f;
            Vector3 basis = transform.position + Vector3.back * 5f;

            // 1024 is the single bit 1 << 10, so the linecast only tests colliders on layer 10 and
            // ignores triggers.
            int interestingLayers = 1024;
            RaycastHit hit;
            // If nothing lies below the point behind the ball, the whole velocity is reversed.
            if (!Physics.Linecast(basis, otherend, out hit, interestingLayers, QueryTriggerInteraction.Ignore))
            {
                Debug.DrawLine(basis, otherend, Color.yellow, 1f);
                rb.velocity = -rb.velocity;
            }
        }
        
        // Below y = 0 the vertical velocity is replaced by an upward 300 * deltaTime (5 at 60
        // fps). Horizontal velocity is kept.
        if(rb.transform.position.y < 0f)
		{
			Vector3 v = rb.velocity;
			v.y = -v.y;
			v.y = 300 * Time.deltaTime;
			rb.velocity = v;
		}
	}

	/// <summary>
	/// Keeps cumulativeYVelocity as a sum over the current half-second window for the rimshot test
	/// in OnTriggerExit.
	/// </summary>
	private void TrackYVelocity()
	{
		cumulativeYVelocity += rb.velocity.y;
		cumulativeTimer += Time.deltaTime;
		if(cumulativeTimer > 0.5f)
		{
			cumulativeTimer = 0f;
			cumulativeYVelocity = 0f;
		}
	}

	/// <summary>
	/// Returns the ball to a resting start state: the flick window is closed, the push and touch
	/// timers are zeroed, the ball stops and sits in the centre lane, and the camera height is 3.
	/// </summary>
	public void reset()
	{
		flickuptimer = GestureUpTimeToApply;
        accforwardforce = 0f;
		untouchtime = 0f;
		tappedmovement = false;
        touchtime = 0f;

		// Toggling kinematic around the velocity reset stops the body dead before physics resumes.
		rb.isKinematic = true;
		rb.velocity = Vector3.zero;
		rb.AddForce(Vector3.zero);
		rb.isKinematic = false;
		balllane = 2;
		resetLane();

        Singleton<GameControl>.Instance.SetCameraHeight(3f);
	}
    
	/// <summary>
	/// Called on frames with no touch. A non-zero touchtime means a touch just ended, so one tap is
	/// counted and the timer is cleared.
	/// </summary>
	private void CheckForTapping()
	{
        if (touchtime > 0f)
        {
            ProcessTap();
            touchtime = 0f;
        }
	}

	private void ProcessTap()
	{
        tapspersecond++;

		tappedmovement = true;
	}

	/// <summary>
	/// Mouse version of GestureDetectTouch. Pressing records the start point and holding sends the
	/// drag to MovePhase every frame.
	/// </summary>
	private void GestureDetectMouse()
	{
		mouse2dInput.x = Input.mousePosition.x;
		mouse2dInput.y = Input.mousePosition.y;

		if(Input.GetMouseButtonDown(0))
		{
			touchstartPos = mouse2dInput;
		}

		if(Input.GetMouseButton(0))
		{
			MovePhase(mouse2dInput);
		}
	}

	/// <summary>
	/// Only the first touch is read. Began sets the origin, and the MovePhase call it makes sees a
	/// zero-length drag, which falls in the deadzone. Ended and Canceled are ignored.
	/// </summary>
	private void GestureDetectTouch()
	{
		Touch touch = Input.GetTouch(0);

		switch(touch.phase)
		{
			case TouchPhase.Began:
                touchstartPos = touch.position;
                MovePhase(touch.position);
                break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				MovePhase(touch.position);
				break;
		}
	}

	/// <summary>
	/// Runs every frame while a touch is armed. Resetting untouchtime here pauses speed decay even
	/// inside the deadzone.
	/// </summary>
	private void MovePhase(Vector2 pos)
	{
		untouchtime = 0f;
		
		direction = pos - touchstartPos;
        
		// Atan2(x, y) measures clockwise from screen up, folded into 0..360. A drag of (50, 10)
		// gives about 79° (right), (0, -50) gives 180° (down) and (-50, 0) gives 270° (left).
		float stick_direction =	Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
		if(stick_direction < 0)
			stick_direction = 360 + stick_direction;

        // A magnitude is never negative, so only the upper bound matters: drags shorter than
        // DeadzoneRadius do nothing.
        if (direction.magnitude > -DeadzoneRadius && direction.magnitude < DeadzoneRadius)
        {
        }
		else
		{
			// Down takes 135–225 exclusive and right 45–135 inclusive, so exactly 135° counts as
			// right. Left takes 225–315 inclusive, and up gets the rest.
			if (stick_direction > (90+45) && stick_direction < (180+45))
			{
				if(bControlsReversed)
					GoUp();
				else
					GoDown();
			}
			else if (stick_direction >= 45 && stick_direction <= 90+45)
			{
				if(bControlsReversed)
					GoLeft();
				else
					GoRight();

			}
			else if (stick_direction >= (180+45) && stick_direction <= (270+45))
			{
				if(bControlsReversed)
					GoRight();
				else
					GoLeft();

			}
			else if (stick_direction > (270+45) || stick_direction < 45)
			{
				if(bControlsReversed)
					GoDown();
				else
					GoUp();

			}
		}
	}

    /// <summary>
    /// Returns taps counted since the last one-second reset in UntouchedMovement.
    /// </summary>
    public int getTapsPerSecond()
    {
        return tapspersecond;
    }

	/// <summary>
	/// Counts down an active hit-stop and restores timeScale to 1 at the end, but only if hitfreeze
	/// was what changed it.
	/// </summary>
	private void UpdateHitStop()
	{
        if (!hitstop)
            return;

		if(hitStopActive)
		{
			hitStopTimer -= Time.deltaTime;
			if(hitStopTimer <= 0)
			{
				hitStopActive = false; // finish hitstop
                if(hitfreeze)
                    Time.timeScale = 1f; // drop back to normal phys scale
			}
		}
	}

	/// <summary>
	/// Ignored before start, on hold, or while a hit-stop is already running, so overlapping hits
	/// do not extend the freeze.
	/// </summary>
	private void StartHitStop(float scale, float delay)
	{
        if (!Singleton<GameControl>.Instance.started || Singleton<GameControl>.Instance.isOnHold())
            return;

        if (!hitstop)
            return;

		if(!hitStopActive)
		{
			// The white flash only plays above 100 mph.
			if(hitflash && Singleton<GameControl>.Instance.getMph() > 100)
			{
				StartCoroutine(HitStopOverlay()); // perform hit-stop overlay
			}

            if (hitfreeze)
                Time.timeScale = scale; // scale physics timestep into slow mo

			if(hitshake)
			{
				camscript.StartShake(Singleton<GameControl>.Instance.getMph());
			}

			hitStopTimer = delay;
			hitStopActive = true;
		}
	}

	/// <summary>
	/// Shows the overlay for the rest of the current frame and hides it after rendering.
	/// </summary>
	private IEnumerator HitStopOverlay()
	{
		// fullscreen overlay image for white flash
		hitstopoverlay.SetActive(true);
		yield return new WaitForEndOfFrame();
		hitstopoverlay.SetActive(false);
	}

	/// <summary>
	/// Called each physics step. Inside the window it adds upmovementforce * deltaTime of lift and
	/// bleeds the push at half the tap rate. With a 0.02 s step and a 0.16 s window, about seven or
	/// eight steps of 60 units each are applied.
	/// </summary>
	private void UpdateFlickUp()
	{
		flickuptimer += Time.deltaTime;

		if(flickuptimer < GestureUpTimeToApply)
		{
			tempvar1.x = 0f;
			tempvar1.y = upmovementforce * Time.deltaTime;
			tempvar1.z = 0f;
			rb.AddForce(tempvar1);
			if(accforwardforce > 0)
				accforwardforce -= ForwardForce * 0.5f * Time.deltaTime;
		}
	}

    /// <summary>
    /// Scratch vectors. Every field used is written before each AddForce or Euler call, so earlier
    /// values never leak through.
    /// </summary>
    private Vector3 tempvar1 = Vector3.zero;
    private Vector3 tempvar2 = Vector3.zero;

	/// <summary>
	/// Only z of tapapplyforce and only y of downapplyforce are ever written, so the other axes
	/// stay zero.
	/// </summary>
	private Vector3 tapapplyforce = Vector3.zero;
	private Vector3 downapplyforce = Vector3.zero;
	/// <summary>
	/// The public-facing roll and pitch calls forward to the "2" variants, which rotate the
	/// transform immediately.
	/// </summary>
	private void RollLeft()
	{
		RollLeft2();
	}

	private void RollRight()
	{
		RollRight2();
	}

	private void PitchDown()
	{
		PitchDown2();
	}

	private void PitchUp()
	{
		PitchUp2();
	}

	private void RollLeft1()
	{
		flyingturn = -70f;
	}

	private void RollRight1()
	{
		flyingturn = 70f;
	}

	/// <summary>
	/// Pitch target steepens with falling speed. A y velocity of -2 clamps to -20, giving -80. A
	/// rising ball adds 0.
	/// </summary>
	private void PitchDown1()
	{
		flyingeuler.x = -60 + Mathf.Clamp(rb.velocity.y*10f, -40, 0);
	}

	private void PitchUp1()
	{
		flyingeuler.x = -20 + Mathf.Clamp(rb.velocity.y*10f, -40, 0);
	}

	private Vector2 mouse2dInput = Vector2.zero;
	/// <summary>
	/// Adds 40° of yaw and applies the whole of flyingeuler at once. Repeated rolls before the
	/// decay in UpdateFlying2 compound.
	/// </summary>
	private void RollLeft2()
	{
		flyingeuler.y += 40f;
		UpdatePitchYawRoll();
	}

	private void RollRight2()
	{
		flyingeuler.y -= 40f;
		UpdatePitchYawRoll();

	}

	private void PitchDown2()
	{
		flyingeuler.x = 28f;
		UpdatePitchYawRoll();
	}

	private void PitchUp2()
	{
		flyingeuler.x = -28f;
		UpdatePitchYawRoll();
	}


	/// <summary>
	/// Post-multiplying applies flyingeuler in the ball's local frame on top of its current
	/// rotation.
	/// </summary>
	private void UpdatePitchYawRoll()
	{
		Quaternion quat = Quaternion.identity;
		quat.eulerAngles = flyingeuler;
		transform.rotation *= quat;
	}


	/// <summary>
	/// Fast flight pitches by vertical speed and rolls by flyingturn; slow flight yaws by it
	/// instead. flyingturn then decays 30% per call, and the rotation eases 30% toward the target.
	/// </summary>
	private void UpdateFlying1()
	{
		if(Singleton<GameControl>.Instance.getMph() > 20)
		{
	
			if(rb.velocity.y < 1)
			{
				PitchDown();
			}
			else
			{
				PitchUp();
			}
			
			flyingeuler.y = 180;
			flyingeuler.z = flyingturn;
		}
		else
		{
			flyingeuler.y = 180 + flyingturn;
			flyingeuler.x = Mathf.Clamp(rb.velocity.y * 10f, -120, 0);
		}
		
		flyingturn = Mathf.Lerp(flyingturn, 0f, 0.3f);

		Quaternion qEndFront = Quaternion.Euler(flyingeuler);
		transform.rotation = Quaternion.Slerp (transform.rotation, qEndFront, 0.3f);
	}

	/// <summary>
	/// The target pitch is -60 plus 4 × y velocity above 20 mph, with a floor of -120. For example,
	/// vy = -10 gives -100, vy = -20 clamps to -120, and vy = +10 gives -20. At 20 mph or less the
	/// target is level. Yaw is always 180.
	/// </summary>
	private void UpdateFlying2()
	{
		float pitchangle = -60;

		if(Singleton<GameControl>.Instance.getMph() > 20)
		{
			pitchangle += rb.velocity.y * 4f;
			if(pitchangle < -120)
				pitchangle = -120f;
		}

		if(Singleton<GameControl>.Instance.getMph() > 20)
		{
			tempvar1.x = pitchangle;
			tempvar1.y = 180;
			tempvar1.z = 0;
			Quaternion qEndFront = Quaternion.Euler(tempvar1);
			transform.rotation = Quaternion.Slerp (transform.rotation, qEndFront, 0.2f);
		}
		else
		{
			tempvar1.x = 0;
			tempvar1.y = 180;
			tempvar1.z = 0;
			Quaternion qEndFront = Quaternion.Euler(tempvar1);
			transform.rotation = Quaternion.Slerp (transform.rotation, qEndFront, 0.2f);
		}

		// Bleeds 10% of the roll and pitch offsets each frame so turns made by the "2" variants
		// fade out.
		flyingeuler.x = Mathf.Lerp(flyingeuler.x, 0f, 0.1f);
		flyingeuler.y = Mathf.Lerp(flyingeuler.y, 0f, 0.1f);
		flyingeuler.z = Mathf.Lerp(flyingeuler.z, 0f, 0.1f);
	}

	/// <summary>
	/// Does nothing when time is stopped. Otherwise the ball either spins with its forward speed or
	/// tilts in flying mode.
	/// </summary>
	private void UpdateRotation()
	{
		if (Time.timeScale > 0.0f)
		{
			if (!bFlyingMode)
			{
				// rotate the ball
				velrotation.x = rb.velocity.z / Mathf.PI / 2f;
				transform.Rotate( velrotation );
			}
			else
			{
				UpdateFlying2();
			}
		}
	}
    
	/// <summary>
	/// Applies the current push every frame, then grows it by one tap's worth if a tap is pending
	/// and the per-frame cap allows.
	/// </summary>
	private void UpdateTap()
	{
		tapapplyforce.z = accforwardforce;
		rb.AddForce(tapapplyforce);
		if (tappedmovement)
        {

            if (accforwardforce < maximumspeed * Time.deltaTime)
                accforwardforce += ForwardForce * Time.deltaTime;
            tappedmovement = false;
        }

        // while holding a touch, don't let the speed climb past its peak
        if(touchtime > 0.5f)
        {
			if(Singleton<GameControl>.Instance.getMph() > touchpeakmph)
            {
                tempvar1.x = 0f;
                tempvar1.y = 0f;
                tempvar1.z = -accforwardforce;
				rb.AddForce(tempvar1);
            }
        }
        else
        {
			touchpeakmph = Singleton<GameControl>.Instance.getMph();
        }
	}

    private float touchpeakmph = 0f;

	/// <summary>
	/// Skipped on the frame a tap is pending. After a 0.15 s grace the push drops by ForwardForce/2
	/// per second, so 13.3 reaches 0 in about 0.07 s, and the push is then held at zero.
	/// </summary>
	private void UntouchedMovement()
	{
        if (tappedmovement)
            return;


        tapratetimer += Time.deltaTime;
        if(tapratetimer > 1f)
        {
            tapratetimer = 0f;
            tapspersecond = 0;
        }

		untouchtime += Time.deltaTime;
		if(untouchtime > 0.15f)
		{
			// never go backwards
			if(accforwardforce > 0)
			{
			    accforwardforce -= ForwardForce * 0.5f * Time.deltaTime;
            }
            else
            {
                accforwardforce = 0;
            }
		}
	}

	/// <summary>
	/// Puts both lane trackers back at the centre and snaps x to 0 at once, with no easing.
	/// </summary>
	public void resetLane()
	{
		currentlanemove = 2;
		balllane = 2;
        balltargetpos.x = 0f;
        balltargetpos.y = transform.position.y;
        balltargetpos.z = transform.position.z;
        transform.position = balltargetpos;
	}

    /// <summary>
    /// Jumps straight to the target lane's x without easing. y and z stay where they are.
    /// </summary>
    public void snapToLane()
    {
        balltargetpos.y = transform.position.y;
        balltargetpos.z = transform.position.z;
        transform.position = balltargetpos;
    }

	/// <summary>
	/// Direction codes are 0 right, 1 left, 2 forward, 3 back. A radius-0.2 capsule spans from the
	/// ball to 2 units away, the same distance as one lane. Callers must pass 0–3; any other value
	/// leaves hits null and the loop below would throw.
	/// </summary>
	public bool CheckClear(int direction)
	{
		RaycastHit[] hits = null;
        Vector3 start = transform.position;
		Vector3 end = Vector3.zero;

		// Layers 8, 9 and 10 are excluded from the test.
		int ignoredLayers = (1 << 8) | (1 << 9) | (1 << 10);
		float radius = 0.2f;
		int layerMask = ~ignoredLayers;

		switch(direction)
		{
			case 0:
				end = transform.position + Vector3.right * 2f;
				break;
			case 1:
                end = transform.position + Vector3.left * 2f;
				break;
			case 2:
                end = transform.position + Vector3.forward * 2f;
				break;
			case 3:
                end = transform.position + Vector3.back * 2f;
				break;
		}

		switch(direction)
		{
			case 0:
                // With a cast distance of 0, each call only reports what overlaps the capsule
                // where it already sits.
                hits = Physics.CapsuleCastAll(start, end, radius, Vector3.right, 0f, layerMask);
                break;
            case 1:
                hits = Physics.CapsuleCastAll(start, end, radius, Vector3.left, 0f, layerMask);
				break;
			case 2:
                hits = Physics.CapsuleCastAll(start, end, radius, Vector3.forward, 0f, layerMask);
				break;
			case 3:
                hits = Physics.CapsuleCastAll(start, end, radius, Vector3.back, 0f, layerMask);
				break;
		}

		// look for any solid (non-trigger) collider in the capsule
		bool hitWall = false;
		foreach(RaycastHit hit in hits)
		{
			if(hit.collider.isTrigger == false)
			{
				hitWall = true;
				break;
			}
		}

		if(hitWall)
			return false;

		return true;
	}

    /// <summary>
    /// Works only while GameControl allows a flick. Zeroing flickuptimer opens the lift window in
    /// UpdateFlickUp. If the flick is not allowed, input stays armed and the swipe keeps retrying.
    /// </summary>
    private void GoUp()
    {
		if(Singleton<GameControl>.Instance.isFlickUpActive())
		{
			Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.upswipe);
            Singleton<GameControl>.Instance.startFlickUp();
			flickuptimer = 0;
            readyToDetectTouch = false;
            
        }
    }

    /// <summary>
    /// Each call adds (GestureDownForce + droppower × 1000) × deltaTime downward. With droppower 5
    /// at 60 fps that is about 583. It also brakes by (400 + speed × 45) / 2 per second.
    /// </summary>
    private void GoDown()
    {
		float proportional = rb.velocity.magnitude * ProportionalFactor;
		float gestureDownForce = GestureDownForce;

		gestureDownForce += Singleton<BallAttributes>.Instance.data[Singleton<BallSelection>.Instance.currentlyplayingwith].droppower * 1000f;

        downapplyforce.y = -(gestureDownForce * Time.deltaTime);
        rb.AddForce(downapplyforce);

        readyToDetectTouch = false;

        // never go backwards
        if (accforwardforce > 0)
            accforwardforce -= (ForwardForce + proportional) * 0.5f * Time.deltaTime;
    }

    private int currentlanemove;
    /// <summary>
    /// Needs clear space to the right and a lane to move into. At lane 3 it returns false without
    /// sound and leaves input armed.
    /// </summary>
    public bool GoRight()
    {
        if (CheckClear(0))
        {
            if (balllane < 3)
                balllane++;
            else
                return false;

			if(bFlyingMode)
				RollRight();
			

			Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.sideswipe);

            StartLaneMove(balllane);
            readyToDetectTouch = false;

			return true;
        }

        return false;
    }

    /// <summary>
    /// Mirror of GoRight, with lane 1 as the edge.
    /// </summary>
    public bool GoLeft()
    {
        if (CheckClear(1))
        {
            if (balllane > 1)
                balllane--;
            else
                return false;

			if(bFlyingMode)
				RollLeft();

			Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.sideswipe);

			StartLaneMove(balllane);
            readyToDetectTouch = false;

			return true;
        }

        return false;
    }

    /// <summary>
    /// Like GoDown's braking but with four times the speed term and no downward force. At speed 10
    /// and 60 fps it removes about (400 + 1800) / 2 / 60 ≈ 18.3.
    /// </summary>
    public void SlowDown()
    {
        float proportional = rb.velocity.magnitude * (ProportionalFactor * 4.0f);
        if (accforwardforce > 0)
            accforwardforce -= (ForwardForce + proportional) * 0.5f * Time.deltaTime;

    }

    /// <summary>
    /// Sets the target x for lane 1, 2 or 3, then eases one step at once so the move starts this
    /// frame. Any other lane leaves the target x unchanged.
    /// </summary>
    private void StartLaneMove(int lane)
    {
        currentlanemove = lane;

        switch (lane)
        {
            case 1:
                if(Singleton<GameControl>.Instance.getAltitude() >= 250)
                    balltargetpos.x = -2f;
                else
                    balltargetpos.x = -2f;

                balltargetpos.y = transform.position.y;

                balltargetpos.z = transform.position.z;
                break;
            case 2:
                balltargetpos.x = 0;
                balltargetpos.y = transform.position.y;
                balltargetpos.z = transform.position.z;
                break;
            case 3:
                if(Singleton<GameControl>.Instance.getAltitude() >= 250)
                    balltargetpos.x = 2f;
                else
                    balltargetpos.x = 2f;

				balltargetpos.y = transform.position.y;
                balltargetpos.z = transform.position.z;
                break;
        }

        bFinishedLaneMove = false;
        
        UpdateLaneMove();
    }

    /// <summary>
    /// Called from StartLaneMove and every physics step. Below altitude 250 it refreshes the
    /// outer-lane x and releases the camera's x. At or above 250 it freezes the camera's x unless
    /// GameControl is bringing the player down.
    /// </summary>
    public void UpdateLaneMove()
    {
        Vector3 balltargetvel = Vector3.zero;

        ballposition = transform.position;

        if(Singleton<GameControl>.Instance.getAltitude() < 250)
        {
            camscript.SetFreezeXatZero(false);
            switch(currentlanemove)
            {
                case 1:
                       balltargetpos.x = -2f;
                       break;
                case 3:
                       balltargetpos.x = 2f;
                       break;
            }
        }
        else
        {
            if(!Singleton<GameControl>.Instance.GetBringingPlayerDown())
                camscript.SetFreezeXatZero(true);
        }

        balltargetpos.y = transform.position.y;
        balltargetpos.z = transform.position.z;

        // smooth it
        float laneswitchtimer = 2f;
        // Smooth time is (10 - sidepower) × 0.4 × deltaTime. Sidepower 5 at a 0.02 step gives
        // 0.04. Because balltargetvel starts at zero each call, each step closes a fixed share of
        // the remaining gap.
        laneswitchtimer = (10f - Singleton<BallAttributes>.Instance.data[Singleton<BallSelection>.Instance.currentlyplayingwith].sidepower) * 0.4f;
        transform.position = Vector3.SmoothDamp(ballposition, balltargetpos, ref balltargetvel, laneswitchtimer * Time.deltaTime);

        // Lateral position is driven only by the transform, so any x velocity from physics is
        // discarded.
        balltargetvel = rb.velocity;
        balltargetvel.x = 0f;
        rb.velocity = balltargetvel;

        if (!bFinishedLaneMove)
        {
            if (Vector3.Distance(transform.position, balltargetpos) < 0.01f)
            {
                bFinishedLaneMove = true;
            }

            balltargetvel = rb.velocity;
            balltargetvel.x = 0f;
            rb.velocity = balltargetvel;
        }
    }

    /// <summary>
    /// The timer starts at 0, so the first call fires immediately; after that there is one shot
    /// every weaponRate seconds. Each shot is a clone of weaponArray[0] placed 1.5 units ahead.
    /// </summary>
    private void FireWeapon()
    {
        weaponTimer -= Time.deltaTime;
        if(weaponTimer < 0)
        {
            weaponTimer = weaponRate;
            GameObject newplasmashot = Instantiate(weaponArray[0]);
            newplasmashot.SetActive(true);
            newplasmashot.transform.position = transform.position + Vector3.forward * 1.5f;
        }
    }

    void OnCollisionEnter(Collision other)
	{
 		// lastcollider holds the last collider hit, so resting against or rebouncing off the same
 		// collider does not replay effects.
 		if(other.collider != lastcollider && Singleton<GameControl>.Instance.getMph() > 50)
		{
			// Colliders whose names contain any of these substrings, and triggers, never start a
			// hit-stop.
			if(!other.collider.name.Contains("FL") && !other.collider.name.Contains("SR") && !other.collider.name.Contains("MR") && !other.collider.name.Contains("LR") && !other.collider.name.Contains("SC"))
			{
				if(!other.collider.isTrigger)
				{
					StartHitStop(hitstopscale, hitstopdelay);
				}
			}
		}
			
		// Above 80 mph a new collider plays a thud. It also plays sparks if the collider is not on
		// layer 10 and the sparks are not already running.
		if(other.collider != lastcollider && Singleton<GameControl>.Instance.getMph() > 80)
		{

			Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.thud);


				int walllayer = 10;
				if(other.collider.gameObject.layer != walllayer)
				if (!emhit.enabled)
				if (!hitps.isPlaying) 
				{
					hitps.Simulate (0, true, true);
					hitparticles.transform.position = transform.position;

					emhit.enabled = true;
					hitps.Play ();
				}
			}




        // bomb landing
        if (other.collider.name.Contains("BO"))
        {
            // The fuse script is looked for among the children of the collider that was landed on.
            Bombfuse bombtemp = other.collider.GetComponentInChildren<Bombfuse>();
            if (bombtemp != null)
            {
                bombtemp.StopFuse();
            }
            else
            {
                Debug.Log("Can't find Bombfuse script in child");
            }
        }



        // Recorded last, so every check above compares against the previous contact.
        lastcollider = other.collider;
		
	}

	// bumper triggers
	void OnTriggerEnter(Collider other)
	{
		// Ignored before the game starts. The branches are tested in order and only the first
		// match runs.
		if(!Singleton<GameControl>.Instance.started)
			return;

		if(other.name.Contains("Spike"))
		{
			PlayPuffParticles();

			if(spikeskill)
				Singleton<GameControl>.Instance.startTheEndGame(false, false, true, true);
			else
				Singleton<GameControl>.Instance.inflictDamage(spikesdamage);
		}
		else if(other.name == "emsbox")
		{
			// The object must be named exactly emsbox.
			Singleton<GameControl>.Instance.startTriggerMessage();
        }
        else if (other.name.Contains("cambcy"))
        {
			Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.tunnel);
			// Lowers the camera inside these volumes; OnTriggerExit puts it back to 3.
			Singleton<GameControl>.Instance.SetCameraHeight(1f);
        }
        else if (other.name.Contains("cambcn"))
        {
            Singleton<GameControl>.Instance.SetCameraHeight(1f);
        }
        else if (other.name.Contains("camst"))
        {
            // start spline
            BezierPath camspline = other.gameObject.transform.GetComponentInChildren<BezierPath>();
            if(camspline != null)
                Singleton<GameControl>.Instance.SetCameraSpline(camspline);
        }
		else if(other.name == "fusetrigger")
		{
			// The fuse script is looked for on the trigger's parents.
			Bombfuse bombtemp = other.gameObject.GetComponentInParent<Bombfuse>();
			if(bombtemp != null)
			{
				bombtemp.StartFuse();
			}
			else
			{
				Debug.Log("fusetrigger parent is null");
			}
		}
	}

	/// <summary>
	/// Passing out of scoring volumes changes time and streaks. The second if-chain at the end
	/// always runs as well, to undo camera changes made on entry.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.name.Contains("wlbcn"))
		{

			Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.timeminus);

			Singleton<GameControl>.Instance.showThumbBoard(1.5f, false);

			// Starts from the wall penalty. Two independent chains can each override it, and the
			// second wins when both match; a name containing _bp and _hp ends with the hoop
			// penalty.
			int penalty = Singleton<GameSettings>.Instance.wallPenalty;
			if(other.name == "wlbcn_bit")
				penalty = Singleton<GameSettings>.Instance.ballintubePenalty;
			else if(other.name.Contains("_bp"))
				penalty = Singleton<GameSettings>.Instance.bombPenalty;
			else if(other.name == "wlbcn_cs")
				penalty = Singleton<GameSettings>.Instance.crossSectionPenalty;
			else if(other.name.Contains("_cp"))
				penalty = Singleton<GameSettings>.Instance.freakyPenalty;
			
			if(other.name.Contains("_hp"))
				penalty = Singleton<GameSettings>.Instance.hoopPenalty;
			else if(other.name.Contains("_mtp"))
				penalty = Singleton<GameSettings>.Instance.megatrapPenalty;
			else if(other.name == "wlbcn_tp1")
				penalty = Singleton<GameSettings>.Instance.tunnel1Penalty;
			else if(other.name.Contains("_tp2"))
				penalty = Singleton<GameSettings>.Instance.tunnel2Penalty;
			else if(other.name.Contains("_tp3"))
				penalty = Singleton<GameSettings>.Instance.tunnel3Penalty;
			else if(other.name.Contains("_tp4"))
				penalty = Singleton<GameSettings>.Instance.tunnel4Penalty;
			
			// Shows "- N" with the seconds label, takes N seconds off and counts a miss.
			Singleton<GameControl>.Instance.startMessage("- " + penalty + " " + Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSecs), false, 1f);
			Singleton<GameControl>.Instance.TimeChange(-penalty);

			Singleton<GameControl>.Instance.incMisses();

			Singleton<AchievementController>.Instance.resetInARowCounter(AchievementController.achievetype.TIMEADD);
		}
		else if(other.name.Contains("wlbcy"))
		{
			// Volumes named with wlbcymt give nothing.
			if(!other.name.Contains("wlbcymt"))
			{
				int bonus = Singleton<GameSettings>.Instance.wallBonus;

				Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.timeadd);

				Singleton<GameControl>.Instance.showThumbBoard(1.5f, true);

                // The test is on the object, but the effect is played through the cached bonus_ps.
                if (bonusParticles != null)
                {
                    if (!bonus_ps.isPlaying)
                    {
                        bonus_ps.Simulate(0, true, true);
                        bonus_ps.Play();
                    }
                }

				// The first matching tag sets the bonus, and _h is tested before the tunnel tags.
				// Within _t4, _t41 and _t42 pick the second and third values and any other _t4
				// picks the first.
				if(other.name == "wlbcy_fp")
					bonus = Singleton<GameSettings>.Instance.freakyPipeBonus;
				else if(other.name.Contains("_h"))
					bonus = Singleton<GameSettings>.Instance.hoopBonus;
				else if(other.name.Contains("_t1"))
					bonus = Singleton<GameSettings>.Instance.tunnel1Bonus;
				else if(other.name.Contains("_t2"))
					bonus = Singleton<GameSettings>.Instance.tunnel2Bonus;
				else if(other.name.Contains("_t3"))
					bonus = Singleton<GameSettings>.Instance.tunnel3Bonus;
				else if(other.name.Contains("_t4"))
				{
					bonus = Singleton<GameSettings>.Instance.tunnel4Bonus1;
					if(other.name.Contains("_t41"))
						bonus = Singleton<GameSettings>.Instance.tunnel4Bonus2;
					else if(other.name.Contains("_t42"))
						bonus = Singleton<GameSettings>.Instance.tunnel4Bonus3;
				}

				Singleton<GameControl>.Instance.startMessage("+ " + bonus + " " + Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSecs), true, 1f);
				Singleton<GameControl>.Instance.TimeChange(bonus);
				Singleton<GameControl>.Instance.incSuccesses();

				Singleton<AchievementController>.Instance.UpdateAchievement(AchievementController.achievetype.TIMEADD);
			}
		}
		else if(other.name == "TimeBox")
		{
			// Checkpoints reward nothing in trial mode.
			if(!Singleton<GameControl>.Instance.getIsTrialMode())
			{
				Singleton<GameControl>.Instance.showNoticeBoard(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eStageDone), Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eBonus) + " +" + Singleton<GameSettings>.Instance.crossSectionBonus + "\n" + Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSeconds), 3f, false);
				
				Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.timeadd);
				
				Singleton<GameControl>.Instance.startMessage("+ " + Singleton<GameSettings>.Instance.crossSectionBonus + " " + Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSecs), false, 1f);
				Singleton<GameControl>.Instance.TimeChange(Singleton<GameSettings>.Instance.crossSectionBonus);
				
				Singleton<AchievementController>.Instance.UpdateAchievement(AchievementController.achievetype.TIMEADD);
				
                // VFX parts, sound
                if (checkpointParticles != null)
                {
                    // The ten coins are granted only when the checkpoint effect is idle, so a
                    // second checkpoint during the effect gives time but no coins.
                    if (!checkpoint_ps.isPlaying)
                    {
                        checkpoint_ps.Simulate(0, true, true);
                        checkpoint_ps.Play();


                        // extra coins for the checkpoint
                        Singleton<GameControl>.Instance.AwardGameCoins(10);
                    }
                }
				
				// overlays
				Singleton<GameControl>.Instance.showWellDone(1.5f);
					
				// extra time thumbs
				Singleton<GameControl>.Instance.showThumbBoard(1.5f, true);
			}
		}
		else if(other.name == "Rim")
		{
			// Exits slower than 10 neither score nor break the rim streak. The rimshot also needs
			// the half-second y sum below -30.
			if(rb.velocity.magnitude > 10f)
			{
				if(cumulativeYVelocity < -30)
				{
					Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.rimshot);
					
					Singleton<GameControl>.Instance.startMessage(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eRIMSHOT) + " + " + Singleton<GameSettings>.Instance.rimBonus +" " + Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSecs), false, 1f);
					Singleton<GameControl>.Instance.TimeChange(Singleton<GameSettings>.Instance.rimBonus);
					
					Singleton<AchievementController>.Instance.UpdateAchievement(AchievementController.achievetype.RIMS);
				}
				else
				{
					Singleton<AchievementController>.Instance.resetInARowCounter(AchievementController.achievetype.RIMS);
				}
			}
		}
		else if(other.name.Contains("skimbc"))
		{
			// Needs speed above 20. Slower exits reset the skim streak.
			if(rb.velocity.magnitude > 20f)
			{
				Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.skimshot);
				
				Singleton<GameControl>.Instance.startMessage(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSKIMSHOT) + " + " + Singleton<GameSettings>.Instance.skimBonus +" " + Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSecs), false, 1f);
				Singleton<GameControl>.Instance.TimeChange(Singleton<GameSettings>.Instance.skimBonus);
				
				Singleton<AchievementController>.Instance.UpdateAchievement(AchievementController.achievetype.SKIMS);
				
			}
			else
			{
				Singleton<AchievementController>.Instance.resetInARowCounter(AchievementController.achievetype.SKIMS);
			}
		}
		else if(other.name.Contains("bangbc"))
		{
			// Same rule as skimbc, for the headbanger bonus and streak.
			if(rb.velocity.magnitude > 20f)
			{
				Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.headbanger);
				
				Singleton<GameControl>.Instance.startMessage(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eHEADBANGER) + " + " + Singleton<GameSettings>.Instance.headbangBonus +" " + Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSecs), false, 1f);
				Singleton<GameControl>.Instance.TimeChange(Singleton<GameSettings>.Instance.headbangBonus);
				
				Singleton<AchievementController>.Instance.UpdateAchievement(AchievementController.achievetype.HEADS);
			}
			else
			{
				Singleton<AchievementController>.Instance.resetInARowCounter(AchievementController.achievetype.HEADS);
			}
		}

		// Undoes the entry effects: camera height goes back to 3 and any camera spline is
		// dismissed.
		if (other.name.Contains("cambcy"))
        {
            Singleton<GameControl>.Instance.SetCameraHeight(3f);
        }
        else if (other.name.Contains("cambcn"))       
        {
            Singleton<GameControl>.Instance.SetCameraHeight(3f);
        }
        else if (other.name.Contains("camst"))
        {
            // dismiss spline
            Singleton<GameControl>.Instance.SetCameraSpline(null);
        }
    }

    public bool getFiring()
    {
        return weaponFiringOn;
    }

    public void setFiring(bool bEnable)
	{
		weaponFiringOn = bEnable;
	}

    public Rigidbody getRigidBody()
    {
        return rb;
    }

    public int getLane()
    {
        return balllane;
    }

    /// <summary>
    /// A kinematic body ignores forces, so the ball holds still until restoreMovement.
    /// </summary>
    public void stopMovement()
    {
        rb.isKinematic = true;
    }

    public void restoreMovement()
    {
        rb.isKinematic = false;
    }


    /// <summary>
    /// Set by ActivateShield and cleared by DeActivateShield. While set, UpdateShieldParticles
    /// keeps the effect on the ball.
    /// </summary>
    [HideInInspector] public bool shieldActive = false;


    private ParticleSystem checkpoint_ps = null;
    private ParticleSystem bonus_ps = null;


    /// <summary>
    /// Cached in Start; each is paired with one of the emission handles below.
    /// </summary>
    private ParticleSystem vortexps;
    private ParticleSystem hitps;
    private ParticleSystem speedps;
    private ParticleSystem shieldps;
    private ParticleSystem puffps;

    private ParticleSystem.EmissionModule emvort;
    private ParticleSystem.EmissionModule emhit;
    private ParticleSystem.EmissionModule emspeed;
    private ParticleSystem.EmissionModule emshield;
    private ParticleSystem.EmissionModule empuff;

    /// <summary>
    /// Taken from Camera.main in Start, so the scene needs a main camera carrying AutoCam. Used for
    /// shake and for freezing the camera's x.
    /// </summary>
    private AutoCam camscript;

}
