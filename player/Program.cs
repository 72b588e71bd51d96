using System;
using System.IO;

// The start: plays the part of the Unity player. Builds scene 0 and reads one command a line
// from standard input, or from the file named on the command line.
public static class Program
{
	public static int Main(string[] args)
	{
		TextReader input = Console.In;
		foreach (string a in args)
			if (!a.StartsWith("--")) input = new StreamReader(a);
		var player = new GamePlayer();
		player.Start();
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (!player.Execute(line)) break;
		}
		if (!player.Quitted) player.Execute("quit");
		return 0;
	}
}
