using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a clean world with the example's scenes, the Menu loaded.</summary>
public static class World
{
	public static string data;

	/// <summary>A first launch, then (unless asked otherwise) France chosen and the Menu loaded again.</summary>
	public static void Start(bool withCountry = true)
	{
		data = Path.Combine(Path.GetTempPath(), "sportsgame-tests-" + Guid.NewGuid().ToString("N"));
		Host.Reset(data);
		Scenes.Register();
		Application.LoadLevel("Menu");
		Host.Step(2);
		if (withCountry)
		{
			PlayerManager.manager.currentCountry = "FR";
			Application.LoadLevel("Menu");
			Host.Step(2);
		}
	}

	/// <summary>The next launch: the same data folder, a new world.</summary>
	public static void Relaunch()
	{
		Host.Reset(data);
		Scenes.Register();
		Application.LoadLevel("Menu");
		Host.Step(2);
	}

	public static T Find<T>(Func<T, bool> test = null) where T : Component { return Program.Find(test); }

	public static T Find<T>(string name) where T : Component { return Program.Find<T>(name); }

	public static void Tap(string button) { Find<UIButton>(button).Tap(); Host.Step(); }
}
