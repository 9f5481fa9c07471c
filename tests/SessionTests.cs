/*
 * Tests the game's session flow end to end by stepping a simulated host frame by frame. Each test
 * starts a fresh world and launches a challenge or single-event session. It plays events to their
 * result screen through Play or Program.Ride, clicks on, and checks the session screen, records,
 * scores, credits and saved preferences. The helpers find the live screens, read their texts and
 * the clips their AudioSource played. The order of calls matters: a click only works once a result
 * screen is up, and Host.Step(100) after the last click lets the session screen appear.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Sessions (challenge, single event), their result and session screens, game modes, the BMX event.</summary>
public class SessionTests
{
	static AthleticEventsSetup.EventSetup Setup(string name) { return AthleticEventsSetup.manager.GetEventSetup(name); }
	static EventResultsScreen Results() { return World.Find<EventResultsScreen>(); }
	static EventSessionScreen Session() { return World.Find<EventSessionScreen>(); }
	/// <summary>
	/// Checks the AudioSource's list of played clips by name, so it shows the sound was played at
	/// some point, not that it was the last one.
	/// </summary>
	static bool Played(Component screen, string clip) { return screen.GetComponent<AudioSource>().played.Exists(c => c.name == clip); }
	/// <summary>
	/// Joins bronze, silver and gold counts with spaces, so "0 0 1" means a single gold medal.
	/// </summary>
	static string Medals(EventSessionScreen s) { return s.nMedalsBronze.Text + " " + s.nMedalsSilver.Text + " " + s.nMedalsGold.Text; }
	/// <summary>
	/// Steps until an event manager exists and its loading screen is gone, so later inputs and
	/// results reach a running event.
	/// </summary>
	static void Started() { Program.StepUntil(() => AthleticEvent.manager && !GameManager.manager.eventLoadingScreenIsDisplayed); }

	/// <summary>The player's click on the result screen (the screen reads it on the next frame).</summary>
	static void Click() { Host.MouseButtonUp(0); Host.Step(); }

	/// <summary>Plays the running event to its result screen: BMX is ridden, the others end as the event would.</summary>
	static EventResultsScreen Play(bool win)
	{
		Started();
		AthleticEvent ev = AthleticEvent.manager;
		// For events other than BMX, the outcome is reported directly: objective+2 on a win and
		// objective-1 on a loss. For Football with an objective of 10, a win gives 12 and a bonus
		// of 2, as the event-over test checks. Host.Step(100) then gives the result screen time to
		// appear.
		if (ev is BMXEvent) Program.Ride(win);
		else { ev.EventIsOverFinished(win ? ev.objective + 2 : ev.objective - 1, win, win); Host.Step(100); }
		return Results();
	}

	// 7. challenge session

	/// <summary>Wins the three events of the challenge started, checking each level's loading and result screens; returns its points.</summary>
	static int WinChallenge()
	{
		List<AthleticEventsSetup.EventSetup> chain = GameManager.manager.listChainEvents;
		// The names are sorted before comparing, so only the set of events is checked; the loop
		// below still follows the chain's own order through chain[level].
		Assert.Equal(new[] { "BMX", "Boxe", "Football" }, chain.Select(s => s.eventName).OrderBy(n => n));
		int total = 0;
		for (int level = 0; level < 3; level++)
		{
			// One step lets the level's loading screen appear before its texts are read.
			Host.Step();
			EventLoadingScreen loading = World.Find<EventLoadingScreen>();
			Assert.Equal(LANG.manager.TEXT(chain[level].friendlyNameLANGID), loading.sprTxtEventName.Text);
			Assert.Equal("Level " + (level + 1), loading.sprTxtLevel.Text);
			EventResultsScreen results = Play(true);
			Assert.Equal(chain[level].eventName, AthleticEvent.manager.eventName);
			// Level is zero-based, while the loading and result texts show level+1.
			Assert.Equal(level, GameManager.manager.Level);
			Assert.Equal("Event " + (level + 1) + "/3", results.sprTxtEventProgress.Text);
			total += results.result.totalPoints;
			// The click moves to the next level, or after the third one to the session screen,
			// which the Host.Step(100) below waits for.
			Click();
		}
		Host.Step(100);
		return total;
	}

	[Fact]
	public void ChallengePlaysEachEventAtItsLevelThenShowsTheSession()
	{
		World.Start();
		PlayerManager pm = PlayerManager.manager;
		GameModesManager.GAME_MODES challenge = GameModesManager.GAME_MODES.challenge;
		GameManager.manager.StartChallengeSession();
		int total = WinChallenge();
		EventSessionScreen session = Session();
		Assert.True(session.resultSession.victoryReached);
		Assert.Equal("Congratulations !", session.sprTxtSuccessFail.Text);
		// The record label shows because the first session in a fresh world beats an empty record.
		Assert.True(session.sprTxtRecord.gameObject.active);
		Assert.Equal(total + " pts", session.sprTxtTotalPts.Text);
		Assert.Equal("3/3 victories", session.sprTxtVictories.Text);
		Assert.Equal("1 1 1", Medals(session));
		Assert.Equal(total.ToString(), session.sprTxtPersoSessionRecord.Text);
		Assert.True(Played(session, "SESSION_VICTORY"));
		// In a fresh world, the single session sets both the personal and the world record to its
		// total.
		Assert.Equal(total, pm.GetPersonalSessionRecord(challenge));
		Assert.Equal(total, pm.GetWorldSessionRecord(challenge));
		foreach (AthleticEventsSetup.EventSetup s in AthleticEventsSetup.manager.listEventSetups)
			Assert.Equal(pm.GetPersonalEventRecord(s.eventName), pm.GetWorldEventRecord(s.eventName));

		// Replay: a new session; won again under a higher record, which stays.
		pm.SetPersonalSessionRecord(challenge, 100000);
		World.Find<UIButton>("Replay").Tap();
		// Replay starts a new session with sessionScore back to 0.
		Assert.Equal(0, pm.sessionScore);
		int second = WinChallenge();
		session = Session();
		Assert.True(session.resultSession.victoryReached);
		Assert.False(session.sprTxtRecord.gameObject.active);
		Assert.Equal(100000, pm.GetPersonalSessionRecord(challenge));
		// globalScore adds up both sessions, and the leaderboard entry reported for "JO2012LB1"
		// holds the same sum.
		Assert.Equal(total + second, pm.globalScore);
		Assert.Equal(total + second, GameCenterCustomManager.manager.bestScores["JO2012LB1"]);
	}

	[Fact]
	public void ChallengeIsWonOnlyWithBothObjectives()
	{
		World.Start();
		GameManager.manager.StartChallengeSession();
		// Lost at levels 0 and 1: the result screen shows the failure and the level's medal.
		EventResultsScreen failed = Play(false);
		Assert.Equal("What a pity !", failed.sprTxtSuccessFail.Text);
		Assert.False(failed.sprTxtBonus.gameObject.active);
		// The failed result at level 0 still shows the medal slot for level 0, index 0.
		Assert.True(failed.medalsGO[0].active);
		Assert.True(Played(failed, "EVENT_FAIL"));
		Click();
		Play(false);
		Click();
		// Won at level 2: enough points (300), one victory of the two needed.
		Play(true);
		Click();
		Host.Step(100);
		EventSessionScreen session = Session();
		// The single win at level 2 alone brings at least the 300 points the session needs.
		Assert.True(PlayerManager.manager.sessionScore >= 300);
		Assert.False(session.resultSession.victoryReached);
		Assert.Equal("What a pity !", session.sprTxtSuccessFail.Text);
		Assert.False(session.sprTxtRecord.gameObject.active);
		Assert.Equal("1/3 victories", session.sprTxtVictories.Text);
		Assert.Equal("0 0 1", Medals(session));
		Assert.True(Played(session, "SESSION_FAIL"));

		// Enough victories, too few points; then both just met.
		PlayerManager.manager.sessionVictories = 3;
		PlayerManager.manager.sessionScore = 299;
		Assert.False(AthleticEventsSetup.manager.GetResultSessionChallenge(false).victoryReached);
		PlayerManager.manager.sessionVictories = 2;
		PlayerManager.manager.sessionScore = 300;
		Assert.True(AthleticEventsSetup.manager.GetResultSessionChallenge(false).victoryReached);
	}

	// 8. single-event session

	[Fact]
	public void SingleEventRaisesTheLevelOnSuccessAndEndsOnFailure()
	{
		World.Start();
		World.Tap("Play");
		World.Tap("Mode_singleEvent");
		World.Tap("Mode_singleEvent");
		World.Tap("BMX");
		Program.Ride(true);
		// The level is still 0 right after the ride; it rises only after the click and one more
		// step.
		Assert.Equal(0, GameManager.manager.Level);
		Click();
		Host.Step();
		Assert.Equal(1, GameManager.manager.Level);
		// In single-event mode the loading screen hides the level text.
		Assert.False(World.Find<EventLoadingScreen>().sprTxtLevel.gameObject.active);
		Program.Ride(false);
		Assert.False(Results().result.objectiveReached);
		Click();
		Host.Step(100);
		EventSessionScreen session = Session();
		// After one success and then a failure, the session is shown as a victory at "Level 1"
		// with personal record "1". Yet resultSession.level is 0, and the stored singleEvent
		// session record stays 0.
		Assert.Equal(0, session.resultSession.level);
		Assert.True(session.resultSession.victoryReached);
		Assert.Equal("Level 1", session.sprTxtTotalPts.Text);
		Assert.Equal("1", session.sprTxtPersoSessionRecord.Text);
		Assert.True(session.sprTxtRecord.gameObject.active);
		Assert.Equal(0, PlayerManager.manager.GetPersonalSessionRecord(GameModesManager.GAME_MODES.singleEvent));
	}

	// 9. event over

	[Fact]
	public void EventOverBooksTheResultAndTheScreenShowsIt()
	{
		World.Start();
		PlayerManager pm = PlayerManager.manager;
		// Start values let the increments be checked: credits 5+10=15, global score 1000+220=1220.
		CreditsManager.manager.credits = 5;
		pm.globalScore = 1000;
		GameManager.manager.StartSingleEventSession(Setup("Football"), 0);
		EventResultsScreen screen = Play(true); // 12 juggles for an objective of 10, a record
		AthleticEventsSetup.Result r = screen.result;
		// 50 for the record, 50 for the first time, 100 for the objective and 20 of bonus make the
		// 220 total.
		Assert.Equal(new[] { 50, 50, 100, 20, 220, 10 }, new[] { r.recordBeatenPts, r.objectiveFirstTimePts, r.objectivePts, r.bonusPts, r.totalPoints, r.credits });
		Assert.Equal(15, CreditsManager.manager.credits);
		Assert.Equal(220, pm.sessionScore);
		Assert.Equal(1220, pm.globalScore);
		Assert.Equal(220, pm.GetCountryScore("FR"));
		Assert.Equal(1, pm.sessionVictories);
		Assert.Equal(1, pm.GetSessionVictories(0));
		Assert.Equal(0, pm.GetPersonalEventLevel("Football"));
		// The medal for Football at level 0 is saved as a preference.
		Assert.Equal(1, PlayerPrefs.GetInt("MEDALS_Football_0"));
		Assert.Equal(12f, pm.GetPersonalEventRecord("Football"));
		Assert.Equal("Result: 12", screen.sprTxtResult.Text);
		Assert.Equal("Bonus: 2", screen.sprTxtBonus.Text);
		Assert.Equal("12", screen.sprTxtPersoRecord.Text);
	}

	[Fact]
	public void ObjectivePointsForTheFirstTimeAndTheRecordOnlyOnce()
	{
		World.Start();
		GameManager.manager.StartSingleEventSession(Setup("BMX"), 0);
		Program.Ride(true);
		Assert.Equal(50, Results().result.objectiveFirstTimePts);
		Assert.True(Results().newMsgGO.active);
		// The same ride at the next launch: neither first-time points nor record, the rest as before.
		World.Relaunch();
		GameManager.manager.StartSingleEventSession(Setup("BMX"), 0);
		Program.Ride(true);
		AthleticEventsSetup.Result r = Results().result;
		// 0+0+100+32 gives 132; the 32 bonus points go with the 3.24 s bonus the result-screen
		// test shows for the same ride.
		Assert.Equal(new[] { 0, 0, 100, 32, 132, 10 }, new[] { r.recordBeatenPts, r.objectiveFirstTimePts, r.objectivePts, r.bonusPts, r.totalPoints, r.credits });
		Assert.False(r.recordBeaten);
		Assert.False(Results().newMsgGO.active);
		Assert.False(Results().sprTxtRecord.gameObject.active);
	}

	[Fact]
	public void LevelsPastTheLastReuseItAndShowTheLevelIcon()
	{
		World.Start();
		// Level 4 is past the last defined level, so it reuses that level's values: objective 8,
		// 300 points, 30 credits. The icon shows "Lvl\n5", and no medal slot is lit.
		GameManager.manager.StartSingleEventSession(Setup("BMX"), 4);
		EventResultsScreen screen = Play(true);
		Assert.Equal(8f, screen.result.objective);
		Assert.Equal(300, screen.result.objectivePts);
		Assert.Equal(30, screen.result.credits);
		Assert.True(screen.iconLevelGO.active);
		Assert.Equal("Lvl\n5", screen.sprTxtIconLevel.Text);
		Assert.True(screen.medalsGO.All(m => !m.active));
		Click();
		screen = Play(false);
		// The level icon shows only on a won result.
		Assert.False(screen.iconLevelGO.active);
	}

	// 10. result screen

	[Fact]
	public void ResultScreenCountsThePointsUpAndGoesOnWithAClick()
	{
		World.Start();
		GameManager.manager.StartSingleEventSession(Setup("BMX"), 0);
		Started();
		// A held stationary touch keeps the BMX ride held, so the objective is reached.
		Host.SetTouches(new Touch { phase = TouchPhase.Stationary });
		Program.StepUntil(() => GameManager.manager.eventResultScreenIsDisplayed);
		EventResultsScreen screen = Results();
		List<string> shown = new List<string>();
		// Each new total text is recorded once over 100 frames. This shows the count-up: 0, then
		// 50 for the record, then 200 after first-time and objective points, then 232 with the
		// bonus.
		for (int i = 0; i < 100; i++)
		{
			Host.Step();
			if (shown.LastOrDefault() != screen.sprTxtTotalPts.Text) shown.Add(screen.sprTxtTotalPts.Text);
		}
		Assert.Equal(new[] { "0 pts", "50 pts", "200 pts", "232 pts" }, shown);
		Assert.Equal("232 pts", screen.sprTxtGlobalScore.Text);
		Assert.Equal("SINGLE EVENT", screen.sprTxtGlobalScoreLabel.Text);
		Assert.Equal("Well played !", screen.sprTxtSuccessFail.Text);
		Assert.Equal("Result: 6.76 s", screen.sprTxtResult.Text);
		Assert.Equal("Objective reached: 10.00 s", screen.sprTxtReachedObjective.Text);
		Assert.Equal("Bonus: 3.24 s", screen.sprTxtBonus.Text);
		Assert.Equal("+ 10", screen.sprTxtCredits.Text);
		Assert.Equal("Record !", screen.sprTxtRecord.Text);
		Assert.Equal("Lvl 1", screen.sprTxtEventProgress.Text);
		Assert.Equal(new[] { true, false, false }, screen.medalsGO.Select(m => m.active));
		Assert.False(screen.iconLevelGO.active);
		Assert.True(Played(screen, "EVENT_VICTORY"));
		Click();
		// The click removes the result screen, raises the level to 1 and shows the next loading
		// screen.
		Assert.True(Results() == null);
		Assert.Equal(1, GameManager.manager.Level);
		Assert.True(GameManager.manager.eventLoadingScreenIsDisplayed);
	}

	// 11. session screen

	[Fact]
	public void SessionScreenDefeatReplayAndHome()
	{
		World.Start();
		GameManager.manager.StartSingleEventSession(Setup("BMX"), 0);
		Program.Ride(false);
		Click();
		Host.Step(100);
		EventSessionScreen session = Session();
		Assert.False(session.resultSession.victoryReached);
		Assert.Equal("What a pity !", session.sprTxtSuccessFail.Text);
		// After a failure on the first level, the session screen shows "Level 0" and a "-" record,
		// and it hides the victories and medals.
		Assert.Equal("Level 0", session.sprTxtTotalPts.Text);
		Assert.Equal("-", session.sprTxtPersoSessionRecord.Text);
		Assert.False(session.sprTxtRecord.gameObject.active);
		Assert.False(session.sprTxtVictories.gameObject.active);
		Assert.True(session.medalsGO.All(m => !m.active));
		Assert.True(session.teamToonDefeat.active && !session.teamToonVictory.active);
		Assert.True(Played(session, "SESSION_FAIL"));

		World.Tap("Replay");
		// Replay closes the session screen and goes straight to a new loading screen.
		Assert.True(Session() == null);
		Assert.True(GameManager.manager.eventLoadingScreenIsDisplayed);
		Program.Ride(false);
		Click();
		Host.Step(100);
		World.Tap("Home");
		// Two steps let the Menu scene load after Home; the Boxe button proves the event chooser's
		// buttons are present.
		Host.Step(2);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(World.Find<UIButton>("Boxe") != null);
		Assert.False(ResetFlagsShortcutsMenu.manager.isOPENCHOOSEEVENT);
	}

	// 13. game mode settings

	[Fact]
	public void GameModeSettingsFeedTheChallenge()
	{
		World.Start();
		GameModesManager gmm = GameModesManager.manager;
		GameManager.manager.StartChallengeSession();
		Assert.Equal(300, PlayerPrefs.GetInt("SESSIONOBJECTIVEPTS"));
		Assert.Equal(2, PlayerPrefs.GetInt("SESSIONOBJECTIVEVICTORIES"));
		Assert.Equal(3, PlayerPrefs.GetInt("SESSIONNEVENTS"));
		Assert.Equal("SINGLE\nEVENT", gmm.GetGameModeTitle(GameModesManager.GAME_MODES.singleEvent));
		Assert.Equal("Coming soon.", gmm.GetGameModeDescription(GameModesManager.GAME_MODES.survival));
		// Counts told apart: {3,2,1}, the example of the code's own comment.
		gmm.listGameModes[0].nEvents = new[] { 3, 2, 1 };
		GameModesManager.GAME_MODES c = GameModesManager.GAME_MODES.challenge;
		Assert.Equal(new[] { 3, 2, 1, 1 }, new[] { 0, 1, 2, 7 }.Select(l => gmm.GetGameModeNEvents(c, l)));
		Assert.Equal(6, gmm.GetGameModeNEvents(c));
		Assert.Equal(new[] { 3, 5, 6 }, new[] { 0, 1, 2 }.Select(l => gmm.GetGameModeNEventsUnderLevel(c, l)));
	}

	// 14. BMX event

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BMXRideTimedFromTheFirstTouch_HeldReachesTheObjective_LetGoMissesIt(bool held)
	{
		World.Start();
		GameManager.manager.StartSingleEventSession(Setup("BMX"), 0);
		Started();
		AchievedVSObjective hud = AchievedVSObjective.manager;
		Rigidbody rider = World.Find<BMXRider>().rigidbody;
		Assert.Equal(10f, AthleticEvent.manager.objective);
		Assert.Equal("100", hud.sprTxtObjective.Text);
		// Without a touch, 50 frames pass with the chrono at 0 and the rider still.
		Host.Step(50);
		Assert.Equal(0f, TimeManager.manager.elapsedTime);
		Assert.Equal("0", hud.sprTxtAchieved.Text);
		Assert.Equal(0f, rider.velocity.x);
		// The first touch starts the ride at the start speed (10 m/s) and the chrono.
		Host.SetTouches(new Touch { phase = TouchPhase.Stationary });
		Host.Step();
		Assert.Equal(10f, rider.velocity.x);
		// The 50 frames since the first touch come to about one second, and the speed has risen
		// from 10 to about 15 m/s.
		Host.Step(49);
		Assert.InRange(TimeManager.manager.elapsedTime, 0.97f, 1.01f);
		Assert.InRange(rider.velocity.x, 14.9f, 15f);
		if (!held) Host.SetTouches();
		Host.Step(50);
		// A held touch keeps about 15 m/s, while letting go for 50 frames slows the rider to
		// between 5 and 6.5 m/s.
		Assert.InRange(rider.velocity.x, held ? 14.99f : 5f, held ? 15f : 6.5f);
		// IncreaseBonus takes 2 s off, shown as "-2 s". After about 2 s of riding, the shown time
		// is therefore near 0.
		AthleticEvent.manager.SendMessage("IncreaseBonus");
		Host.Step();
		Assert.InRange(float.Parse(TimeAndMetrics.manager.perfTime[0].Text, System.Globalization.CultureInfo.InvariantCulture), 0f, 0.05f);
		Assert.True(World.Find<SpriteText>(t => t.Text == "-2 s") != null);
		Program.StepUntil(() => GameManager.manager.eventResultScreenIsDisplayed);
		AthleticEventsSetup.Result r = Results().result;
		Assert.Equal(TimeManager.manager.elapsedTime - 2, r.performance);
		// The performance is the elapsed time minus the 2 s bonus, and only the held ride reaches
		// the objective.
		Assert.Equal(held, r.objectiveReached);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void BMXBoosterAndBubblesFollowBoost(int boost)
	{
		World.Start();
		// BOOST is saved before the session starts, so the event reads it when it sets up.
		PlayerPrefs.SetInt("BOOST", boost);
		GameManager.manager.StartSingleEventSession(Setup("BMX"), 0);
		Started();
		Host.Step();
		Transform rider = World.Find<BMXRider>().transform;
		// Any boost adds the booster objects under the rider. Only a boost of 2 adds bubbles,
		// placed under an object named "Bubbles".
		Assert.Equal(boost > 0, rider.FindChild("BOOSTER(Clone)") != null);
		Assert.Equal(boost > 0, rider.FindChild("RIDER_BOOSTER(Clone)") != null);
		Assert.Equal(boost == 2, GameObject.Find("BUBBLES(Clone)") != null);
		if (boost == 2) Assert.Equal("Bubbles", GameObject.Find("BUBBLES(Clone)").transform.parent.name);
	}
}
