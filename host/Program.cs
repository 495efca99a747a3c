// The example host: does Unity's part (scenes, frames, taps) for the game, driven by typed commands.
using System;
using UnityEngine;

class Program
{
	static void Main(string[] args)
	{
		// The first argument, if any, names the preferences file.
		PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "playerprefs.txt";
		Probe.Start();
		Scenes.Register();
		Engine.LoadScene("MenuScene");
		// The first second runs in real time, as in Unity's player, so the menu's connection probe (on another thread) can answer.
		for (int i = 0; i < 50; i++)
		{
			System.Threading.Thread.Sleep(20);
			Engine.Step();
		}
		if (!Console.IsInputRedirected) Console.WriteLine(Commands.Help);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// With piped input, each command is echoed so the output reads as a transcript.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			string output = Commands.Run(line);
			if (output.Length > 0) Console.Write(output);
		}
		if (Engine.QuitRequested) Console.WriteLine("bye");
	}
}
