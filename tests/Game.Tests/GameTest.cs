using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh data folder and the main scene as the start builds it, and drives it
/// with the start's own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(dataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
		SceneBuilder.Build();
	}

	/// <summary>Builds the scene again on the same data folder, as a restart of the game.</summary>
	protected static void Restart() => SceneBuilder.Build();

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected static string Do(params string[] lines)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { foreach (string l in lines) Commands.Run(l); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}

	protected static T Get<T>() where T : MonoBehaviour => Singleton<T>.Instance;

	/// <summary>A course piece as the spawner makes it: a clone of the start's prefab, placed.</summary>
	protected static GameObject Spawn(string prefab, Vector3 pos)
	{
		GameObject g = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + prefab));
		g.transform.position = pos;
		return g;
	}

	public void Dispose()
	{
		int errors = EngineHost.Errors;
		EngineHost.Reset();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
		Assert.Equal(0, errors);
	}
}
