using System;
using System.IO;
using UnityEngine;

/// <summary>
/// One run of the example's scene in this process: a fresh data folder (or a given one, for a restart), the
/// printed output captured, and commands typed as a player would.
/// </summary>
public sealed class Game : IDisposable
{
	private readonly StringWriter m_output = new StringWriter();
	private readonly TextWriter m_console = Console.Out;
	private readonly Runner m_runner;
	public readonly string DataDir;

	public Game(bool bAmazon = false, string dataDir = null, Action beforeLaunch = null)
	{
		DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "froyo-test-" + Guid.NewGuid().ToString("N"));
		Console.SetOut(m_output);
		m_runner = Runner.Start(DataDir, bAmazon, m_output);
		if (beforeLaunch != null)
			beforeLaunch();
		m_runner.Execute(string.Empty);
	}

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	public string Do(params string[] commands)
	{
		int start = m_output.GetStringBuilder().Length;
		foreach (string command in commands)
			m_runner.Execute(command);
		return m_output.ToString().Substring(start);
	}

	public string Output
	{
		get { return m_output.ToString(); }
	}

	public void Dispose()
	{
		Console.SetOut(m_console);
		EngineLoop.Reset();
	}
}
