using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: starts at the menu, then runs one command a line from standard input
/// and prints what the screen shows after each.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Boot(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "fps-scripts.prefs"), 0);
		Engine.Frame();
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("[error] " + (e.InnerException ?? e).Message);
			}
			Console.WriteLine(Screen());
		}
		PlayerPrefs.Save();
	}

	public static void Run(string[] words)
	{
		if (words.Length == 0)
			return;
		if (words[0] == "Escape" || words[0] == "Mouse0")
			Engine.Press(Enum.Parse<KeyCode>(words[0]));
		else if (words[0] == "wait")
			Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "destroy")
			UnityEngine.Object.Destroy(Find(words[1]));
		else
			Click(Find(words[0]), words[1], words.Length > 2 ? words[2] : null);
	}

	static GameObject Find(string name)
	{
		GameObject o = Engine.Find(name);
		if (o == null)
			throw new ArgumentException("no object named " + name);
		return o;
	}

	/// <summary>
	/// What a button's click or a message does: the method on the object's scripts, private ones
	/// too, or on the object itself, with the argument turned into the parameter's type.
	/// </summary>
	static void Click(GameObject o, string name, string argument)
	{
		int count = argument == null ? 0 : 1;
		foreach (object target in o.GetComponents<MonoBehaviour>().Append<object>(o))
		{
			MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
			if (method == null)
				continue;
			Type type = count == 0 ? null : method.GetParameters()[0].ParameterType;
			method.Invoke(target, count == 0 ? null : new[] { type.IsEnum ? Enum.Parse(type, argument)
				: typeof(Component).IsAssignableFrom(type) ? Find(argument).GetComponents<Component>().First(type.IsInstanceOfType)
				: Convert.ChangeType(argument, type, CultureInfo.InvariantCulture) });
			return;
		}
		throw new MissingMethodException(o.name + " has no method " + name);
	}

	/// <summary>
	/// The shown objects under the Canvas, with each Text's text and each Slider's or Scrollbar's
	/// value.
	/// </summary>
	public static string Screen()
	{
		List<string> shown = new List<string>();
		Show(Engine.Find("Canvas").transform, shown);
		return "[screen] " + string.Join(" ", shown);
	}

	static void Show(Transform parent, List<string> shown)
	{
		foreach (Transform child in parent)
		{
			GameObject o = child.gameObject;
			if (!o.activeSelf)
				continue;
			Text text = o.GetComponent<Text>();
			Slider slider = o.GetComponent<Slider>();
			Scrollbar bar = o.GetComponent<Scrollbar>();
			shown.Add(o.name + (text ? "=\"" + text.text + "\"" : slider ? "=" + slider.value.ToString("0.00", CultureInfo.InvariantCulture)
				: bar ? "=" + bar.value.ToString("0.00", CultureInfo.InvariantCulture) : ""));
			Show(child, shown);
		}
	}
}
