/*
 * Pieces come into a test as the game would bring them in, as prefab clones made by Spawn, or as
 * the scene's own copies; objects at z -1000 or below are left out when searching. Time passes
 * only through Do("wait …"), mostly in frames of 0.0167 s. The checks then read positions, the
 * AudioSources under MusicController, particle systems, material offsets and the shown text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Vehicles, ducks and shots, sky lanes and asteroids, proximity sound, and the effects that follow
/// the ball: the pieces the start's prefabs and scene hold, placed where a test needs them.
/// </summary>
public class CoursePieceTests : GameTest
{
	/// <summary>
	/// Read anew on each use, through Get.
	/// </summary>
	static Transform Ball => Get<GameControl>().playerobj.transform;

	/// <summary>
	/// Gives the first playing source with that clip's name, or null, so a non-null result means
	/// the sound was heard.
	/// </summary>
	static AudioSource Playing(string clip) =>
		Get<MusicController>().GetComponentsInChildren<AudioSource>().FirstOrDefault(a => a.isPlaying && a.clip.name == clip);

	// a vehicle as a cross section spawns it: a clone of the vehicle prefab
	static Vehicle Car(float z, string prefab = "Small/SV01")
	{
		GameObject g = Spawn("Vehicles/" + prefab, new Vector3(0f, 0f, z));
		Do("wait 0.05");
		return g.GetComponent<Vehicle>();
	}

	// a sky lane of the course, away from the ball
	static Transform Lane() => Object.FindObjectsOfType<SkyLane>().First(l => l.transform.position.z > -1000f).transform;

	// a duck as a stage spawns it: a clone of the duck prefab
	static DuckShoot Duck(float ahead, bool collidable, bool baddie = true)
	{
		DuckShoot d = Spawn("Ducks/DK01", new Vector3(Ball.position.x, 0.02f, Ball.position.z + ahead)).GetComponent<DuckShoot>();
		d.baddie = baddie;
		if (collidable)
			d.SetIsCollidable();
		return d;
	}

	[Fact]
	public void AVehicleCrossesTheRoadWrapsAtTheEdgeAndStopsThreeSecondsWhenHit()
	{
		// the tweak screen: a car drives 8 to 10 a second, starts 10 to 12 out, the road is 40 wide
		string[] tweaks = { "35 8", "36 10", "49 10", "50 12", "51 40" };
		// Each pair is split at the space: the first part presses the tweak button with that
		// number, and the second is typed into its field.
		foreach (string t in tweaks)
			Do("click GameSettings.buttonPressed " + t.Split(' ')[0], "click GameSettings.inputEndEditFloat " + t.Split(' ')[1]);
		Vehicle car = Car(Camera.main.transform.position.z + 20f);
		float x0 = car.transform.position.x;
		Assert.InRange(Mathf.Abs(x0), 9f, 12f);	// 10 to 12, less three frames of driving
		Do("wait 1");
		float dir = Mathf.Sign(-x0);
		// Over one second at 8 to 10 a second, the car covers 7.7 to 10.3 once slack is allowed.
		Assert.InRange((car.transform.position.x - x0) * dir, 7.7f, 10.3f);

		float last = car.transform.position.x, far = 0f;
		// The loop runs until a frame moves the car against dir, which is the wrap, and stops
		// after at most 300 frames. far keeps the furthest point reached in the direction of
		// travel.
		for (int i = 0; i < 300 && (car.transform.position.x - last) * dir >= 0f; i++)
		{
			last = car.transform.position.x;
			far = Mathf.Max(far, last * dir);
			Do("wait 0.0167");
		}
		Assert.InRange(far, 19f, 20.3f);	// turned back at half the road
		// After the wrap, the car is 10 to 12 out on the side it started from.
		Assert.InRange(car.transform.position.x * dir, -12f, -10f);

		Do("contact hit Player SV01");
		Assert.NotNull(Playing("carhit"));
		float held = car.transform.position.x;
		// After a hit by the Player, the car stays put for just under three seconds and moves
		// again by 3.1 s.
		Do("wait 2.9");
		Assert.Equal(held, car.transform.position.x);
		Do("wait 0.2");
		Assert.NotEqual(held, car.transform.position.x);
	}

	[Fact]
	public void AVehicleHoldsOutOfViewAndOnlyThePlayerStopsIt()
	{
		Vehicle behind = Car(Camera.main.transform.position.z - 5f, "Medium/MV01");
		Vehicle beyond = Car(Camera.main.transform.position.z + 1100f, "Large/LV01");
		Vehicle car = Car(Camera.main.transform.position.z + 20f);
		float xb = behind.transform.position.x, xf = beyond.transform.position.x, x = car.transform.position.x;
		Do("contact hit Wall SV01");
		Do("wait 0.5");
		// Cars 5 behind the camera and 1100 ahead of it do not move, and a hit by a Wall neither
		// stops the near car nor sounds carhit.
		Assert.Equal(xb, behind.transform.position.x);
		Assert.Equal(xf, beyond.transform.position.x);
		Assert.NotEqual(x, car.transform.position.x);
		Assert.Null(Playing("carhit"));
	}

	[Fact]
	public void ADuckStageFiresEveryTenthOfASecondUntilItsLastDuckIsDone()
	{
		Do("click GameControl.playPressed");
		for (int i = 0; i < 14; i++)
			Do("contact enter emsbox");	// difficulty 14: the stage after this run of walls is the duck shoot
		Player player = Get<Player>();
		// Taps continue until firing starts, at most 150 rounds of 0.2 s.
		for (int i = 0; i < 150 && !player.getFiring(); i++)
			Do("tap", "tap", "wait 0.2");
		Assert.True(player.getFiring());
		Do("wait 1");
		// One second of shots at a tenth of a second each leaves 8 to 10 shots.
		Assert.InRange(Object.FindObjectsOfType<WeaponFire>().Length, 8, 10);

		DuckShoot[] ducks = Object.FindObjectsOfType<DuckShoot>().Where(d => d.transform.position.z > -1000f).OrderBy(d => d.transform.position.z).ToArray();
		Assert.Equal(10, ducks.Length);
		DuckShoot first = ducks[0], last = ducks[9];
		// The first and last ducks are put 30 and 60 ahead on the ball's line, where shots hit
		// them; killing the last one ends the firing.
		first.transform.position = new Vector3(Ball.position.x, 0.02f, Ball.position.z + 30f);
		last.transform.position = new Vector3(Ball.position.x, 0.02f, Ball.position.z + 60f);
		Do("wait 0.5");
		Assert.False(first.getIsAlive());
		Assert.False(last.getIsAlive());
		Assert.False(player.getFiring());
	}

	[Fact]
	public void ShotsSkipUncollidableAndDeadDucksAndAGoodieCostsSeconds()
	{
		Do("click GameControl.playPressed");
		DuckShoot rolling = Duck(6f, false);
		DuckShoot goodie = Duck(12f, true, false);
		DuckShoot last = Duck(18f, true);
		last.SetIsLastOne();
		Get<GameControl>().cueFiring(true);
		Do("wait 1.5");
		// The rolling duck was never made collidable, so the shots pass it by.
		Assert.True(rolling.getIsAlive());
		Assert.False(goodie.getIsAlive());
		Assert.False(last.getIsAlive());	// reached through the dead goodie
		Assert.False(Get<Player>().getFiring());
		Assert.Contains("TimeText: 29", Do("show"));	// 30 - 1 s, - 1 goodie, + 1 baddie

		// a last duck the ball passes alive ends the firing too
		DuckShoot passed = Duck(-3f, true);
		passed.SetIsLastOne();
		Get<GameControl>().cueFiring(true);
		Do("wait 0.05");
		Assert.True(passed.getIsAlive());
		Assert.False(Get<Player>().getFiring());
	}

	[Fact]
	public void SkyLanesFollowTheBallAbove250AndPayTheSpaceBonusAndAsteroidsMoveAhead()
	{
		Do("click GameControl.playPressed", "wait 0.5");
		Transform lane = Lane();
		lane.position = Ball.position + Vector3.forward;
		Do("wait 0.05");
		// The ball is below 250, so the lane stays at 250.
		Assert.Equal(250f, lane.position.y);	// parked
		Ball.position = new Vector3(0f, 300f, Ball.position.z);
		Ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		for (int i = 0; i < 12; i++)
		{
			Do("wait 0.0167");
			// At 300 up, the lane matches the ball's height to two places each frame, and it is
			// put back under the ball so that the ball stays on it.
			Assert.Equal(Ball.position.y, lane.position.y, 2);
			lane.position = new Vector3(Ball.position.x, lane.position.y, Ball.position.z + 1f);
		}
		Assert.NotNull(Playing("spacecollect"));
		Assert.Contains("CoinText: 1", Do("show"));	// 10 points a coin

		Transform cam = Camera.main.transform;
		Transform rock = Object.FindObjectsOfType<Transform>().First(t => t.name.StartsWith("AS") && t.position.z > -1000f);
		rock.position = new Vector3(0f, 400f, cam.position.z - 10f);
		Do("wait 0.0167");
		// An asteroid left behind the camera is moved on to 1000 to 1200 ahead of it, within 50 of
		// the ball's height.
		Assert.InRange(rock.position.z - cam.position.z, 999f, 1201f);
		Assert.InRange(rock.position.y - Ball.position.y, -50f, 50f);
	}

	[Fact]
	public void SkyLanesHoldStillBeforeARunAndPayOnlyOnTheLane()
	{
		Transform lane = Lane();
		lane.position = new Vector3(0f, 10f, 1f);
		Do("wait 0.1");
		// Before a run, the lane keeps the height it is given.
		Assert.Equal(10f, lane.position.y);
		Do("click GameControl.playPressed");
		lane = Lane();
		Ball.position = new Vector3(0f, 300f, 0f);
		for (int i = 0; i < 12; i++)
		{
			// Kept 0.2 to the side, the ball is off the lane, so no bonus is paid.
			lane.position = new Vector3(Ball.position.x + 0.2f, lane.position.y, Ball.position.z + 1f);
			Do("wait 0.0167");
		}
		Assert.Null(Playing("spacecollect"));
		Assert.Contains("CoinText: 0", Do("show"));
	}

	[Fact]
	public void AVehicleIsHeardByItsSizeWithinRangeFadingWithDistanceAndPannedToItsSide()
	{
		Transform cam = Camera.main.transform;
		Do("wait 1");	// the camera at rest
		Vehicle near = Car(cam.position.z + 10f);
		Car(cam.position.z + 45f, "Large/LV01");
		for (int i = 0; i < 2; i++)
		{
			Vector3 d = near.transform.position - cam.position;
			AudioSource src = Playing("smallv");
			// Volume falls linearly to 0 at 40 from the camera, and pan is the side offset over
			// 40: a car 10 away and 4 to the right gives volume 0.75 and pan 0.1.
			Assert.Equal(1f - d.magnitude / 40f, src.volume, 3);
			Assert.Equal(d.x / 40f, src.panStereo, 3);
			Do("wait 0.5");
		}
		// The large car, 45 out, is beyond the 40 range, so only the near car's sound plays.
		Assert.Single(Get<MusicController>().GetComponentsInChildren<AudioSource>(), a => a.isPlaying);
	}

	[Fact]
	public void EffectsFollowTheBallAndSpeedEffectsPlayAbove150And400Mph()
	{
		Player player = Get<Player>();
		BallChain chain = Object.FindObjectOfType<BallChain>();
		Renderer hole = Object.FindObjectOfType<WormHole>().GetComponent<Renderer>();
		SceneParticles snow = Get<BallSelection>().sceneparticles[0].GetComponent<SceneParticles>();
		Do("click GameControl.playPressed", "tap", "wait 1");
		snow.running = true;
		snow.gameObject.SetActive(true);
		Vector3 cam = Camera.main.transform.position;
		Do("wait 0.0167");
		Vector3 ball = Ball.position;
		Assert.True(player.ballparticles.activeInHierarchy);
		// After one frame, the ball's particles, the checkpoint particles and the chain stand at
		// the ball, and the chain is turned as the ball is.
		Assert.Equal(ball, player.ballparticles.transform.position);
		Assert.Equal(ball, player.checkpointParticles.transform.position);
		Assert.Equal(ball, chain.transform.position);
		Assert.Equal(Ball.rotation.eulerAngles, chain.transform.rotation.eulerAngles);
		Assert.Equal(ball + new Vector3(0f, 0.388f, -4.6f), GameObject.Find("PlayerLight").transform.position);
		// The snow stays 1 above and 6 ahead of the camera.
		Assert.Equal(cam + new Vector3(0f, 1f, 6f), snow.transform.position);
		Assert.True(snow.GetComponent<ParticleSystem>().isPlaying);
		Vector2 offset = hole.material.GetTextureOffset("_MainTex");
		Do("wait 1");
		// The wormhole's texture offset moves with time but stays between -1 and 1.
		Assert.NotEqual(offset, hole.material.GetTextureOffset("_MainTex"));
		Assert.InRange(hole.material.GetTextureOffset("_MainTex").x, -1f, 1f);

		ParticleSystem speed = player.speedparticles.GetComponent<ParticleSystem>();
		ParticleSystem vortex = player.vortexparticles.GetComponent<ParticleSystem>();
		Rigidbody rb = Ball.GetComponent<Rigidbody>();
		float[] mps = { 70f, 200f, 5f };	// 157, 447 and 11 mph
		// Each row holds speed and vortex, expected on or off at 157, 447 and 11 mph.
		bool[][] on = { new[] { true, false }, new[] { true, true }, new[] { false, false } };
		for (int i = 0; i < mps.Length; i++)
		{
			rb.velocity = new Vector3(0f, 0f, mps[i]);
			Do("wait 0.0167");
			// An effect counts as on only when its object is active and its system is playing.
			Assert.Equal(on[i][0], speed.isPlaying && player.speedparticles.activeSelf);
			Assert.Equal(on[i][1], vortex.isPlaying && player.vortexparticles.activeSelf);
		}
	}
}
