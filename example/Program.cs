using System;

/// <summary>
/// Builds the main scene, then runs the frame loop from commands read on standard input, one a
/// line, until the input ends.
/// </summary>
public static class Program
{
	public static void Main()
	{
		SceneBuilder.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Commands.Run(line);
		}
	}
}
