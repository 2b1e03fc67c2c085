using System;

/// <summary>
/// Starts the game at the scene given (MenuScene by default) and reads one command a line from
/// standard input: `Type.Method [args]`, `wait S` or `show`.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Launch(args.Length > 0 ? string.Join(" ", args) : "MenuScene");
		string line;
		while ((line = Console.ReadLine()) != null)
			Host.Execute(line);
	}
}
