using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the player afresh on an empty save folder of its own and keeps what it prints.
public class Harness : IDisposable
{
	public readonly GamePlayer Player = new GamePlayer();
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	public Harness(string prefs = null)
	{
		Directory.CreateDirectory(DataPath);
		if (prefs != null) File.WriteAllText(PrefsFile, prefs);
		Console.SetOut(output);
		Engine.Reset();
		Engine.PersistentDataPath = DataPath;
		Player.Start();
	}

	public string PrefsFile { get { return Path.Combine(DataPath, Saver.PREFS_FILE); } }
	public string Output { get { return output.ToString(); } }

	public string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (var c in commands) Player.Execute(c);
		return output.ToString().Substring(from);
	}

	// Quits and starts the game again on the same save folder.
	public void Restart()
	{
		Player.Execute("quit");
		Engine.Reset();
		Player.Start();
	}

	public static T Get<T>(string name) where T : Component { return GamePlayer.Find(name).GetComponent<T>(); }

	public void Dispose()
	{
		Console.SetOut(console);
		Engine.Reset();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
