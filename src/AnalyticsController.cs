/*
 * Each public method turns one game event into a name plus a parameter dictionary and passes it to
 * the shared SendEvent, which hands it to Unity Analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Sends the game's custom analytics events. A failure is logged and never reaches the caller.
/// </summary>
public class AnalyticsController : Singleton<AnalyticsController>
{
	public void CustomEvent_BallSelect(string ballname, Color trailcolor)
	{
		// The trail colour becomes three components with two decimals and no alpha, e.g. r=1,
		// g=0.5, b=0 gives "1.00,0.50,0.00".
		SendEvent("BallSelect", new Dictionary<string, object> {
			{ "ball", ballname },
			{ "trailcolor", string.Format("{0:F2},{1:F2},{2:F2}", trailcolor.r, trailcolor.g, trailcolor.b) }
		});
	}

	public void CustomEvent_LotteryResult(string result)
	{
		SendEvent("LotteryResult", new Dictionary<string, object> { { "result", result } });
	}

	public void CustomEvent_LoveGame(bool love)
	{
		SendEvent("LoveGame", new Dictionary<string, object> { { "love", love } });
	}

	private void SendEvent(string eventname, Dictionary<string, object> data)
	{
		try
		{
			Analytics.CustomEvent(eventname, data);
		}
		catch (System.Exception e)
		{
			Debug.Log("Analytics event " + eventname + " failed: " + e.Message);
		}
	}
}
