// A stand-in for the engine's Time, Screen, Application and Debug, not the engine.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double t;

		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time => (float)t;
		public static float timeScale { get; set; } = 1f;
	}

	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3, LandscapeRight = 4, Landscape = 3 }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920 in this stub, unlike Unity, where width and height give the
		/// current screen or window size in pixels.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
	}

	public enum SystemLanguage
	{
		Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23,
		Russian = 30, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
	}

	public static class Application
	{
		internal static string dataDir;

		public static bool isEditor => false;
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>From the setting GAME_LANGUAGE (a SystemLanguage name); English by default.</summary>
		public static SystemLanguage systemLanguage =>
			Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out SystemLanguage l) && Enum.IsDefined(l) ? l : SystemLanguage.English;

		/// <summary>The setting GAME_DATA_DIR, read at Reset or first use; by default GameData in the current folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataDir == null)
				{
					string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					dataDir = Path.GetFullPath(string.IsNullOrEmpty(d) ? "GameData" : d);
					Directory.CreateDirectory(dataDir);
				}
				return dataDir;
			}
		}

		/// <summary>
		/// Only prints the URL here, whereas Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
	}
}
