/*
 * Clicking a handler that no control of the scene calls is refused with a message, and it changes
 * nothing: the saved PlayerPrefs text, ball 23's lock and the coin count all stay as they were.
 */
using System.IO;
using Xunit;

public class ClickTests : GameTest
{
	[Fact]
	public void OnlyTheHandlersOfTheScenesControlsCanBeClicked()
	{
		string prefs = File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.txt"));
		string[] clicks = { "BallSelection.unlockBall 23", "BallSelection.boughtHighlightedObject", "GameControl.unlockTrialModes", "GameControl.AwardLotteryCoins 5000" };
		foreach (string click in clicks)
			Assert.Equal("click: no control of the scene calls " + click.Split(' ')[0] + "\n", Do("click " + click));
		Assert.Equal(prefs, File.ReadAllText(Path.Combine(dataDir, "PlayerPrefs.txt")));
		Assert.Equal(1, Get<BallSelection>().theballs_locked[23]);
		Assert.Equal(0, Get<GameControl>().coinscollected);
	}
}
