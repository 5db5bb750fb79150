// Stand-ins for outside services (analytics, the online game service, ads) and empty engine namespaces,
// not the services: the services print what they are sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Console.WriteLine("Analytics: " + customEventName + " {" + string.Join(", ", eventData.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture))) + "}");
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("Social: ReportProgress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
			callback?.Invoke(true);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
	}
}
