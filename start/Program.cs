// The start: boots the game's first scene and runs frames, reading typed commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Scenes.Register();
		Engine.LoadScene(SceneManager.preSplashScreen);
		string line;
		while ((line = Console.ReadLine()) != null && Commands.Run(line))
		{
		}
		Engine.Quit();
		return 0;
	}
}
