// The start: does Unity's part for the game. It builds the levels (Levels.cs), loads level 0, then
// reads one command a line and prints one status line after each.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Levels.Register();
		Application.LoadLevel(0);
		Host.Frame();
		Console.WriteLine(Levels.Status());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Console.WriteLine(Levels.Command(line));
			}
			catch (FormatException e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}
}
