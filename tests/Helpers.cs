using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example host's scenes and types its commands, as a player does.</summary>
static class Game
{
	/// <summary>Starts the scene with these prefs saved before its scripts first run.</summary>
	public static void Start(string scene, params (string key, object value)[] prefs)
	{
		Program.Start(scene);
		foreach (var (key, value) in prefs)
			if (value is int i) PlayerPrefs.SetInt(key, i); else if (value is float f) PlayerPrefs.SetFloat(key, f); else PlayerPrefs.SetString(key, (string)value);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public static string Do(params string[] lines)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { foreach (var line in lines) Program.Command(line); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static GameObject Find(string name) => Program.Find(name);
	public static T Get<T>(string name) => Find(name).GetComponent<T>();
	public static bool Active(string name) => Find(name)?.activeInHierarchy == true;
	public static int Int(string key) => PlayerPrefs.GetInt(key);

	/// <summary>Level1 with car n, started (startscreen) and past the get-ready second.</summary>
	public static MasterPlayer Run(int car = 1, params (string key, object value)[] prefs)
	{
		Start("Level1", prefs.Append(("car", (object)car)).ToArray());
		Do("wait 0.1", "click Masterplayer startscreen", "wait 1.1");
		return Get<MasterPlayer>("Masterplayer");
	}
}
