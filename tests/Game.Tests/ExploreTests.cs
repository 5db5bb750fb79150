using UnityEngine;
using Xunit;

/// <summary>
/// Player paths found by exploring the start, each once throwing.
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
}
