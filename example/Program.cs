// The start: does the host's part of what Unity does when the game starts. It instantiates the first
// scene's root objects (the prefabs in Resources/Scene), runs the player loop at 60 frames a second and
// turns lines from standard input into input: "tap X Y" (screen pixels), "key K", "wait SECONDS".
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	const float cFRAME = 1f / 60f;

	static void Main()
	{
		PlayerLoop.LoadScene("Scene");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "tap" && w.Length == 3) Input.Tap(Num(w[1]), Num(w[2]));
			else if (w[0] == "key" && w.Length == 2) Input.Press(w[1]);
			else if (w[0] == "wait" && w.Length == 2) for (int i = 0; i < Math.Round(Num(w[1]) / cFRAME); i++) PlayerLoop.RunFrame(cFRAME);
			else Console.WriteLine("? " + line);
		}
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
