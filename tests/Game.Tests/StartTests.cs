/*
 * Checks that text lookup follows the chosen language, and that a run counts down from the start
 * time and stops at zero.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LanguageLookupFollowsTheSetLanguage()
	{
		SBStrings s = Get<SBStrings>();
		int i = (int)SBStrings.eString.eLOCKED;
		Assert.Equal(SBStrings.englishStrings[i], s.GetString(SBStrings.eString.eLOCKED));
		s.language = SystemLanguage.French;
		Assert.Equal(SBStrings.frenchStrings[i], s.GetString(SBStrings.eString.eLOCKED));
		Assert.NotEqual(SBStrings.englishStrings[i], SBStrings.frenchStrings[i]);
		s.language = SystemLanguage.Unknown;
		// An unlisted language falls back to the English table.
		Assert.Equal(SBStrings.englishStrings[i], s.GetString(SBStrings.eString.eLOCKED));
	}

	[Fact]
	public void ARunCountsDownAndEndsAtZero()
	{
		GameControl gc = Get<GameControl>();
		Do("click GameControl.playPressed", "tap", "tap", "wait 2");
		Assert.True(gc.started);
		string shown = Do("show");
		// Two seconds into the run the timer shows the start time minus 2.
		Assert.Contains("TimeText: " + (Get<GameSettings>().starttime - 2), shown);
		Do("wait " + Get<GameSettings>().starttime);
		Assert.False(gc.started);
		Assert.Contains("TimeText: 0", Do("show"));
	}
}
