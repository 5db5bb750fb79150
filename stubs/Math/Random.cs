// A stand-in for the engine's Random (System.Random underneath), not the engine.
namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random rng = new System.Random();

		// A float in [0, 1], both ends included, as the engine's.
		public static float value => rng.Next(0x1000001) / (float)0x1000000;

		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => min <= max ? rng.Next(min, max) : rng.Next(max + 1, min + 1);
	}
}
