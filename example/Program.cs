using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The example host: does the Unity player's part. It starts the scene named by its first argument, else
/// "Splash", keeps PlayerPrefs in PlayerPrefs.txt here, and runs the commands typed on standard input
/// (wait, key, click, show, prefs; see README.md) until the input ends or the game quits.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "Splash");
		PlayerPrefs.Open("PlayerPrefs.txt");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	/// <summary>Forgets everything, registers the scenes and builds the named one.</summary>
	public static void Start(string scene)
	{
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.Frame(0);
	}

	public static void Command(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault())
		{
			case "wait":
				for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.quit; i--) Engine.Frame(1 / 60f);
				break;
			case "key": Engine.Frame(1 / 60f, Enum.Parse<KeyCode>(w[1])); break;
			case "click": Click(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
			case "show": Show(w[1]); break;
			case "prefs":
				foreach (var p in PlayerPrefs.values) Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
				break;
		}
	}

	/// <summary>The object of the scene with that name, active or not; null for none.</summary>
	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);

	/// <summary>As a UI button's On Click: the public method of the object's component that has it.</summary>
	static void Click(GameObject target, string method, string arg)
	{
		var c = target.GetComponents<Component>().First(k => k.GetType().GetMethod(method) != null);
		var m = c.GetType().GetMethod(method);
		try
		{
			if (m.Invoke(c, m.GetParameters().Select(p => Arg(p, arg)).ToArray()) is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
		}
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
	}

	static object Arg(ParameterInfo p, string arg)
	{
		var t = p.ParameterType;
		if (arg == null && p.HasDefaultValue) return p.DefaultValue;
		if (t == typeof(int)) return int.Parse(arg);
		if (t == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
		if (t.IsEnum) return Enum.Parse(t, arg);
		if (t == typeof(Transform)) return Find(arg)?.transform;
		if (t == typeof(BaseEventData)) return new BaseEventData { selectedObject = Find(arg) };
		return Find(arg);
	}

	static void Show(string name)
	{
		var g = Find(name);
		var s = name + (g == null ? ": none" : ": active " + g.activeInHierarchy);
		if (g == null) { Console.WriteLine(s); return; }
		foreach (var c in g.GetComponents<Component>())
			s += c switch
			{
				RectTransform t => " rect " + t.rect.width + "x" + t.rect.height + " at " + t.anchoredPosition,
				Transform t => " position " + t.position,
				Text t => " text \"" + t.text + "\" color " + t.color,
				TextMesh t => " text \"" + t.text + "\"",
				Slider t => " value " + t.value,
				Button t => " interactable " + t.interactable,
				Image t => " image " + t.enabled + (t.overrideSprite != null ? " sprite " + t.overrideSprite.name : ""),
				Animator t => " In " + t.GetInteger("In") + " State " + t.GetInteger("State"),
				AudioSource t => " sound " + t.enabled + " volume " + t.volume,
				MotionBlur t => " blur " + t.enabled + " " + t.blurAmount,
				_ => ""
			};
		Console.WriteLine(s);
	}
}
