using UnityEngine;
using Xunit;

/// <summary>
/// Player paths found by exploring the start.
/// </summary>
public class ExploreTests : GameTest
{
	// every ball owned: a run's end recommends a selfie pack, and its button puts the pack's item on
	[Fact]
	public void TheProgressScreensSelfiePackPutsItsItemOnTheSelfieBall()
	{
		foreach (GameObject ball in Get<BallSelection>().theballs)
			PlayerPrefs.SetInt(ball.name, 0);
		Restart();
		Do("click GameControl.playPressed", "wait " + (Get<GameSettings>().starttime + 1));
		Assert.True(Get<GameControl>().wasSelfiePackRecommended());
		Do("click BallSelection.progressUIselectBall 0", "wait 0.5");
		Assert.Equal(SceneBuilder.SelfieBall, Get<BallSelection>().currentlyplayingwith);
		GameObject hat = GameObject.Find("Hat");	// active ones only
		Assert.Equal("Bundle01/Item1", hat.GetComponent<MeshFilter>().mesh.name);
	}

	// the hit effect is a burst: a knock after it has died away plays it again
	[Fact]
	public void EachKnockAbove80MphPlaysTheHitEffect()
	{
		ParticleSystem hit = Get<Player>().hitparticles.GetComponent<ParticleSystem>();
		Rigidbody rb = Get<GameControl>().getPlayerRigidBody();
		Do("click GameControl.playPressed", "wait 0.5");
		rb.velocity = new Vector3(0f, 0f, 50f);
		Do("contact hit CrateA", "wait 0.1");
		Assert.True(hit.isPlaying);
		Do("wait 2");
		Assert.False(hit.isPlaying);
		rb.velocity = new Vector3(0f, 0f, 50f);
		Do("contact hit CrateB", "wait 0.1");
		Assert.True(hit.isPlaying);
	}

	// a run's end puts the ball back at rest at its start, under the menu's camera: the ball
	// screen's carousel turns as it does before any run
	[Fact]
	public void AfterARunTheBallRestsAndTheBallScreenStillTurns()
	{
		Do("click GameControl.playPressed", "swipe left", "wait " + (Get<GameSettings>().starttime + 5));
		Assert.Contains("MphText: 0", Do("show"));
		string s = Do("click BallSelection.ShowSelector", "wait 1", "swipe right", "wait 2", "show");
		Assert.Contains("BallNameText: Ball", s);
		Assert.DoesNotContain("BallNameText: Ball00", s);
	}
}
