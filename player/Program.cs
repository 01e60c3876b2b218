using System;

/// <summary>
/// The start: loads the game and reads the player's commands from standard input until quit or
/// the end.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		Commands commands = new Commands(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null && commands.Run(line))
		{
		}
	}
}
