/*
 * Drives the game from text commands. Launch registers the scene builders, hands the
 * persistent-manager builder to the game loop, then loads the first scene. Execute splits each
 * input line into words and does one of three things: advances the loop by a number of seconds,
 * prints the live object tree, or uses reflection to call a method on the first active component
 * of a named type. Every command error is caught and printed as one line, so a bad command never
 * ends Program's read loop.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: makes the kept managers, loads the first scene and carries out typed commands.
/// </summary>
public static class Host
{
	/// <summary>
	/// Registration has to come first because the load looks the scene up by name. Program reports
	/// a KeyNotFoundException from here as an unknown scene.
	/// </summary>
	public static void Launch(string firstScene)
	{
		Scenes.Register();
		GameLoop.Build(Scenes.Managers);
		SceneManager.Load(firstScene);
	}

	/// <summary>
	/// `Type.Method [args]`, `wait S` or `show`; a wrong command prints one line.
	/// </summary>
	public static void Execute(string line)
	{
		// RemoveEmptyEntries keeps repeated spaces from producing empty arguments, and a blank
		// line yields zero words and does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try
		{
			// "wait" needs exactly one argument, parsed with the invariant culture so "0.5" means
			// half a second in any locale. Any other word count falls through to Call and fails
			// there as an unknown type.
			if (words[0] == "wait" && words.Length == 2)
				GameLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			else if (words[0] == "show" && words.Length == 1)
				Show();
			else
				Call(words[0], words.Skip(1).ToArray());
		}
		catch (Exception e)
		{
			// Reflection wraps exceptions thrown inside the invoked method in
			// TargetInvocationException; unwrapping it prints the method's own message instead.
			Console.WriteLine("Failed: " + line + ": " + (e is TargetInvocationException ? e.InnerException : e).Message);
		}
	}

	static void Call(string target, string[] args)
	{
		string[] parts = target.Split('.');
		// Exactly one dot is required, so "A" or "A.B.C" gives null. The type must be found by
		// that plain name in the assembly that holds StaticVariables.
		Type type = parts.Length == 2 ? typeof(StaticVariables).Assembly.GetType(parts[0]) : null;
		if (type == null)
			throw new ArgumentException("unknown command or type");
		// Only active objects are searched. When several components match, the first one returned
		// is used.
		Component component = Object.FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType);
		if (component == null)
			throw new ArgumentException("no active " + parts[0]);
		// Picks the first public method with that name whose parameters can take the given count:
		// at least the required ones and at most all of them. For example, M(int a, int b = 2)
		// accepts one or two arguments.
		MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == parts[1]
			&& args.Length <= m.GetParameters().Length && args.Length >= m.GetParameters().Count(p => !p.IsOptional));
		if (method == null)
			throw new ArgumentException("no method " + parts[1] + " taking " + args.Length + " arguments");
		// Given arguments are converted to each parameter's type, and trailing parameters left out
		// take their declared defaults.
		object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
		// Invoking an iterator method only creates the enumerator, so it is started as a coroutine
		// on the same component.
		if (method.Invoke(component, values) is IEnumerator routine)
			((MonoBehaviour)component).StartCoroutine(routine);
	}

	/// <summary>
	/// Enum values are parsed by member name; everything else goes through ChangeType with the
	/// invariant culture, and a failed conversion surfaces as Execute's one-line error.
	/// </summary>
	static object Convert(string arg, Type type) =>
		type.IsEnum ? Enum.Parse(type, arg) : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);

	/// <summary>
	/// The scene's name, then each active object with its text, fill amount, interactable and x off 0.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
		// Roots are the transforms with no parent. Inactive roots are not found, so they are not
		// printed.
		foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
			Show(root, 0);
	}

	static void Show(Transform transform, int depth)
	{
		string line = new string(' ', depth * 2) + transform.gameObject.name;
		if (transform.GetComponent<Text>() is Text text)
			line += " \"" + text.text + "\"";
		if (transform.GetComponent<Image>() is Image image)
			line += " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
		if (transform.GetComponent<Button>() is Button button)
			line += " interactable=" + button.interactable;
		RectTransform rect = (RectTransform)transform;
		// Prefers the anchored x and falls back to the local x when that is zero. For example, a
		// template placed at anchored x -180 prints "x=-180", and an x of zero is left out.
		float x = rect.anchoredPosition3D.x != 0 ? rect.anchoredPosition3D.x : rect.localPosition.x;
		if (x != 0)
			line += " x=" + x.ToString("0.##", CultureInfo.InvariantCulture);
		Console.WriteLine(line);
		for (int i = 0; i < transform.childCount; i++)
		{
			// Only children that are active themselves are visited, so a hidden panel and its
			// whole subtree are left out.
			if (transform.GetChild(i).gameObject.activeSelf)
				Show(transform.GetChild(i), depth + 1);
		}
	}
}
