using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent list of the event setups (scene, orientation, record type, per-level objectives,
/// points and credits) and the result and session result computations.
/// </summary>
public class AthleticEventsSetup : MonoBehaviour {

	public static AthleticEventsSetup manager;

	/// <summary>
	/// A time is better when lower; a count or a distance is better when higher.
	/// </summary>
	public enum RECORD_TYPE
	{
		time,
		count,
		distance
	}

	[System.Serializable]
	public class EventLevel
	{
		public float objective;
		public int objectivePts;
		public int objectiveFirstTimePts;
		public int credits;
	}

	[System.Serializable]
	public class EventSetup
	{
		public string eventName;
		public string friendlyNameLANGID;
		public ScreenOrientation screenOrientation;
		public ScreenOrientation reducedScreenOrientation;
		public GameObject logoPrefab;
		public RECORD_TYPE recordType;
		public int recordBeatenPts;
		public float bonusPtsPerUnit;
		public List<EventLevel> levels = new List<EventLevel>();
	}

	public class Result
	{
		public float performance;
		public float objective;
		public float bonus;
		public bool objectiveReached;
		public bool recordBeaten;
		public int recordBeatenPts;
		public int objectiveFirstTimePts;
		public int objectivePts;
		public int bonusPts;
		public int totalPoints;
		public int credits;
	}

	public class ResultSession
	{
		public GameModesManager.GAME_MODES gameMode;
		public bool victoryReached;
		public bool recordBeaten;
		public int totalPoints;
		public int nVictories;
		public int nEvents;
		public int nBronzeVictories;
		public int nSilverVictories;
		public int nGoldVictories;
		public EventSetup singleEventSetup;
		public int level;
	}

	public List<EventSetup> listEventSetups = new List<EventSetup>();

	void Awake()
	{
		if(!manager)
		{
			manager = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Null when no setup has that name.
	/// </summary>
	public EventSetup GetEventSetup(string eventName)
	{
		foreach(EventSetup setup in listEventSetups)
		{
			if(setup.eventName == eventName)
				return setup;
		}
		return null;
	}

	/// <summary>
	/// Levels past the last entry reuse it, and negative levels use the first.
	/// </summary>
	public EventLevel GetEventLevel(EventSetup eventSetup, int level)
	{
		return eventSetup.levels[Mathf.Clamp(level, 0, eventSetup.levels.Count-1)];
	}

	/// <summary>
	/// First-time points are given only while the personal level of the event is below this level,
	/// so this must run before that level is raised.
	/// </summary>
	public Result GetResult(string eventName, int level, float performance, bool objectiveReached, bool recordBeaten)
	{
		EventSetup setup = GetEventSetup(eventName);
		EventLevel eventLevel = GetEventLevel(setup, level);
		Result result = new Result();
		result.performance = performance;
		result.objective = eventLevel.objective;
		result.objectiveReached = objectiveReached;
		result.recordBeaten = recordBeaten;
		
		if(recordBeaten)
		{
			result.recordBeatenPts = setup.recordBeatenPts;
		}
		if(objectiveReached)
		{
			// How far the objective was beaten, e.g. 40 s for an objective of 45 s gives 5.
			result.bonus = setup.recordType == RECORD_TYPE.time ? eventLevel.objective - performance : performance - eventLevel.objective;
			result.objectivePts = eventLevel.objectivePts;
			result.credits = eventLevel.credits;
			if(PlayerManager.manager.GetPersonalEventLevel(eventName) < level)
			{
				result.objectiveFirstTimePts = eventLevel.objectiveFirstTimePts;
			}
		}
		result.bonusPts = (int)(result.bonus * setup.bonusPtsPerUnit);
		result.totalPoints = result.recordBeatenPts + result.objectiveFirstTimePts + result.objectivePts + result.bonusPts;
		return result;
	}

	/// <summary>
	/// A victory when both the points and the victories objectives stored at the session's start
	/// are met.
	/// </summary>
	public ResultSession GetResultSessionChallenge(bool recordBeaten)
	{
		ResultSession resultSession = new ResultSession();
		resultSession.gameMode = GameModesManager.GAME_MODES.challenge;
		resultSession.recordBeaten = recordBeaten;
		resultSession.totalPoints = PlayerManager.manager.sessionScore;
		resultSession.nVictories = PlayerManager.manager.sessionVictories;
		resultSession.nEvents = PlayerPrefs.GetInt("SESSIONNEVENTS");
		resultSession.nBronzeVictories = PlayerManager.manager.GetSessionVictories(0);
		resultSession.nSilverVictories = PlayerManager.manager.GetSessionVictories(1);
		resultSession.nGoldVictories = PlayerManager.manager.GetSessionVictories(2);
		resultSession.victoryReached = resultSession.totalPoints >= PlayerPrefs.GetInt("SESSIONOBJECTIVEPTS") && resultSession.nVictories >= PlayerPrefs.GetInt("SESSIONOBJECTIVEVICTORIES");
		return resultSession;
	}

	/// <summary>
	/// level is the last cleared level, -1 when none was: a victory when at least one was cleared.
	/// </summary>
	public ResultSession GetResultSessionSingleEvent(EventSetup eventSetup, int level, bool recordBeaten)
	{
		ResultSession resultSession = new ResultSession();
		resultSession.gameMode = GameModesManager.GAME_MODES.singleEvent;
		resultSession.singleEventSetup = eventSetup;
		resultSession.level = level;
		resultSession.victoryReached = level >= 0;
		resultSession.recordBeaten = recordBeaten;
		resultSession.totalPoints = PlayerManager.manager.sessionScore;
		resultSession.nVictories = PlayerManager.manager.sessionVictories;
		return resultSession;
	}

	/// <summary>
	/// "-" for -1 (no record); otherwise e.g. "12.35 s", "7" or "103.5 m".
	/// </summary>
	public string GetRecordString(RECORD_TYPE recordType, float value)
	{
		if(value == -1f)
			return "-";
		switch(recordType)
		{
			case RECORD_TYPE.time:
				return value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " s";
			case RECORD_TYPE.count:
				return ((int)value).ToString();
		}
		return value.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " m";
	}
}
