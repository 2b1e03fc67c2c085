using System;

/// <summary>
/// Starts the game at the scene given (MenuScene by default) and reads one command a line from
/// standard input: `Type.Method [args]`, `wait S` or `show`.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string scene = args.Length > 0 ? string.Join(" ", args) : "MenuScene";
		try
		{
			Host.Launch(scene);
		}
		catch (System.Collections.Generic.KeyNotFoundException)
		{
			Console.WriteLine("Unknown scene: " + scene);
			Environment.Exit(1);
		}
		string line;
		while ((line = Console.ReadLine()) != null)
			Host.Execute(line);
	}
}
