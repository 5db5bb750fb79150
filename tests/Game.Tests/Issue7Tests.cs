using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Issue7Tests : GameTest
{
	static string En(SBStrings.eString e) => SBStrings.englishStrings[(int)e];

	// a lottery ball: the machine's balls are spheres with a rigid body (missing art)
	static string Lotto(string name)
	{
		GameObject g = new GameObject(name);
		g.AddComponent<SphereCollider>();
		g.AddComponent<Rigidbody>();
		return Do("contact enter " + name + " LottoCaptureBox", "wait 0.5");
	}

	[Fact]
	public void ChoosingABallOnTheBallScreen()
	{
		BallSelection bs = Get<BallSelection>();
		GameControl gc = Get<GameControl>();
		string s = Do("click BallSelection.ShowSelector", "wait 1", "swipe left", "wait 0.5", "swipe left", "wait 0.5", "swipe left", "wait 1", "show");
		Assert.True(bs.isShowing());
		Assert.Contains("BallNameText: Ball03", s);
		Assert.Contains("BSMaxSpeedText: ????", s);
		Assert.True(GameObject.Find("Ball03").transform.localScale.x > 1.1f);
		Assert.NotNull(GameObject.Find("BSPadlock"));

		s = Do("swipe right", "wait 0.5", "swipe right", "wait 1", "click BallSelection.selectBall 2", "show");
		Assert.Contains("BSItemText: Ball01", s);
		Assert.Contains("BSWeightText: 11", s);
		Assert.Contains("BallInfoText: " + En(SBStrings.eString.eNOTENOUGHCOINS), s);
		Assert.Equal(1, bs.theballs_locked[1]);

		Lotto("LottoCoin");
		Do("click BallSelection.selectBall 2", "wait 1");
		Assert.Equal(150, gc.coinscollected);
		Assert.Equal(0, bs.theballs_locked[1]);
		Assert.Null(GameObject.Find("BSPadlock"));

		s = Do("click BallSelection.colorSelect 3", "tap", "wait 1");
		Assert.Contains("Analytics: BallSelect {ball=Ball01, trailcolor=0.00,1.00,0.00}", s);
		Assert.False(bs.isShowing());
		Assert.True(gc.menu.activeSelf);
		Assert.Equal(1, bs.currentlyplayingwith);
		Assert.True(gc.playerobj.transform.GetChild(3).gameObject.activeSelf);	// Trail3

		Restart();
		Assert.Equal(1, Get<BallSelection>().currentlyplayingwith);
		Assert.Equal(0, Get<BallSelection>().theballs_locked[1]);
		Assert.Equal(150, Get<GameControl>().coinscollected);
	}
}
