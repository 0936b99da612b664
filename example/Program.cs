// The example's start: builds the scene, then runs one command a line from standard input.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		int data = Array.IndexOf(args, "--data");
		string dataDir = data >= 0 && data + 1 < args.Length ? args[data + 1] : Path.Combine(Directory.GetCurrentDirectory(), "froyo-data");
		Runner runner = Runner.Start(dataDir, Array.IndexOf(args, "--amazon") >= 0, Console.Out);
		runner.Execute(string.Empty);
		string line;
		while (!UnityEngine.Application.isQuitting && (line = Console.ReadLine()) != null && runner.Execute(line))
		{
		}
		return 0;
	}
}
