using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does, from empty saved prefs and the statics as at launch,
/// and sends it the same typed commands.
/// </summary>
public static class Session
{
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "zombie-tests-playerprefs.json");
	static StringWriter output;
	static System.Collections.Generic.List<(FieldInfo, object)> launch;

	/// <summary>A restart keeps the saved prefs, as a second run of the program would.</summary>
	public static void Start(string scene, bool restart = false)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		if (!restart)
			File.Delete(prefs);
		launch ??= new[] { typeof(StaticVariables), typeof(Host) }.SelectMany(t => t.Assembly.GetTypes())
			.Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();
		// Collections and other mutable objects come back new, as their initializers made them.
		foreach ((FieldInfo field, object value) in launch)
		{
			bool fresh = value != null && !(value is string) && !value.GetType().IsValueType && value.GetType().GetConstructor(Type.EmptyTypes) != null;
			field.SetValue(null, fresh ? Activator.CreateInstance(value.GetType()) : value);
		}
		Console.SetOut(output = new StringWriter());
		Host.Launch(scene);
	}

	/// <summary>Sends the commands and returns what the game printed meanwhile.</summary>
	public static string Send(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
			Host.Execute(command);
		return output.ToString();
	}

	/// <summary>The active object of that name.</summary>
	public static GameObject Find(string name) =>
		Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);

	public static bool Shown(string name) => Find(name) != null;

	public static string Text(string name) => Find(name).GetComponentInChildren<Text>().text;

	public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
