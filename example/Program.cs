// The start: does the engine's part (registers and builds the scenes, steps the frames, taps and
// clicks as a player would) and plays from the menu through a single BMX event session.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// A new player's data folder, unless one is given: the tour begins as a first launch.
		string data = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "sportsgame-" + Guid.NewGuid().ToString("N"));
		Host.Reset(data);
		Scenes.Register();
		Application.LoadLevel("Menu");
		Host.Step(2);

		MenuChooseCountry picker = Find<MenuChooseCountry>();
		Show("Country picker (no country yet)", picker);
		Find<UIButton>(b => 'F'.Equals(b.Data)).Tap();
		Host.Step();
		Find<UIButton>(b => b.Data is CountryManager.Country && ((CountryManager.Country)b.Data).code == "FR").Tap();
		Host.Step();
		Show("Country picker after choosing", picker);
		Find<UIButton>("OK").Tap();
		Host.Step();
		Console.WriteLine("Country: " + PlayerManager.manager.currentCountry);

		Find<UIButton>("Play").Tap();
		Host.Step(2);
		Show("Game modes", Find<MenuGameModes>());
		Find<UIButton>("Mode_singleEvent").Tap();
		Host.Step();
		Show("Game modes, single event shown", Find<MenuGameModes>());
		Find<UIButton>("Mode_singleEvent").Tap();
		Host.Step();
		Find<UIButton>("BMX").Tap();
		Host.Step();
		Show("Loading screen", Find<EventLoadingScreen>());

		Ride(true);
		Host.MouseButtonUp(0);
		Host.Step();
		Ride(false);
		Host.MouseButtonUp(0);
		Host.Step(2);
		StepUntil(() => Find<EventSessionScreen>() != null);
		Host.Step(100);
		Show("Session screen", Find<EventSessionScreen>());

		Find<UIButton>("Home").Tap();
		Host.Step(3);
		Console.WriteLine("Back to " + Application.loadedLevelName + "; single event popup open: " + (Find<UIButton>("Boxe") != null));
		Console.WriteLine("Booked: global score " + PlayerManager.manager.globalScore + ", credits " + CreditsManager.manager.credits + ", BMX level " + (PlayerManager.manager.GetPersonalEventLevel("BMX") + 1));
		Directory.Delete(data, true);
		return 0;
	}

	/// <summary>Waits for the BMX event to start, rides it with a finger held to the end or lifted after the first touch, then shows the result screen.</summary>
	public static void Ride(bool hold)
	{
		StepUntil(() => AthleticEvent.manager && !GameManager.manager.eventLoadingScreenIsDisplayed);
		Console.WriteLine("BMX level " + (GameManager.manager.Level + 1) + ", objective " + AthleticEvent.manager.objective + " s, " + (hold ? "a finger held" : "a finger lifted early"));
		Host.SetTouches(new Touch { phase = TouchPhase.Stationary });
		Host.Step();
		if (!hold) Host.SetTouches();
		StepUntil(() => GameManager.manager.eventResultScreenIsDisplayed);
		Host.SetTouches();
		Host.Step(100);
		Show("Result screen", Find<EventResultsScreen>());
	}

	public static void StepUntil(Func<bool> done)
	{
		for (int i = 0; i < 5000 && !done(); i++) Host.Step();
		if (!done()) throw new Exception("the game did not get there");
	}

	public static T Find<T>(Func<T, bool> test = null) where T : Component
	{
		foreach (T c in UnityEngine.Object.FindObjectsOfType(typeof(T)))
			if (test == null || test(c)) return c;
		return null;
	}

	public static T Find<T>(string name) where T : Component
	{
		return Find<T>(c => c.name == name);
	}

	/// <summary>Prints the texts a screen shows.</summary>
	public static void Show(string title, Component screen)
	{
		Console.WriteLine("== " + title);
		foreach (SpriteText text in screen.GetComponentsInChildren<SpriteText>(false))
			if (!string.IsNullOrEmpty(text.Text) && !(text.name == "label" && text.Text.Length == 1)) Console.WriteLine("   " + text.name + ": " + text.Text.Replace("\n", " "));
	}
}
