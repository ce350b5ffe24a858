// Play: builds the scene, runs its first frame, then reads commands (from the file given, or stdin)
// and prints a status line after each. PLAY_SEED sets the random seed (default 1).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int seed;
		if (!int.TryParse(Environment.GetEnvironmentVariable("PLAY_SEED"), out seed))
			seed = 1;
		PlayScene scene = PlayScene.Build(seed);
		Host.Frame();
		Console.WriteLine(scene.Status());

		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		bool echo = args.Length > 0 || Console.IsInputRedirected;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				continue;
			if (echo)
				Console.WriteLine("> " + line.Trim());
			Console.WriteLine(scene.Execute(line));
		}
		return 0;
	}
}
