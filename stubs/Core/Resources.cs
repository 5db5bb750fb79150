// A stand-in for the engine's Resources and TextAsset, not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>A data file under Resources/ comes back as a TextAsset; any other path as a blank GameObject asset.</summary>
		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out Object o)) return o;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file != null)
			{
				o = new TextAsset(File.ReadAllText(file)) { m_name = Path.GetFileNameWithoutExtension(file) };
				EngineHost.assets.Add(o);
			}
			else
			{
				var g = new GameObject(path.Split('/').Last());
				EngineHost.MakeAsset(g);
				o = g;
			}
			return cache[path] = o;
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			// no data folder: the art the start placed under the path (EngineHost.AddResource), if any
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir))
				return cache.Where(kv => kv.Key.StartsWith(path + "/")).Select(kv => kv.Value).OfType<T>().ToArray();
			return Directory.GetFiles(dir).Select(f => (T)Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'))).ToArray();
		}

		public static Object[] FindObjectsOfTypeAll(Type type) => EngineHost.Find(type, true).ToArray();
	}
}
