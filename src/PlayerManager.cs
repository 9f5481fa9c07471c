using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent player profile: session counters, personal levels, scores, countries, medals and
/// records. Everything is kept in PlayerPrefs, so it persists between launches.
/// </summary>
public class PlayerManager : MonoBehaviour {

	public static PlayerManager manager;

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
	/// Clears the session score and victories, and the per-level victories of the medal levels 0
	/// to 2 (the only ones a session screen reads).
	/// </summary>
	public void InitSession()
	{
		sessionScore = 0;
		sessionVictories = 0;
		for(int level = 0; level < 3; level++)
		{
			SetSessionVictories(level, 0);
		}
	}

	public int sessionScore
	{
		set { PlayerPrefs.SetInt("SESSIONSCORE", value); }
		get { return PlayerPrefs.GetInt("SESSIONSCORE"); }
	}

	public int sessionVictories
	{
		set { PlayerPrefs.SetInt("SESSIONVICTORIES", value); }
		get { return PlayerPrefs.GetInt("SESSIONVICTORIES"); }
	}

	public int GetSessionVictories(int level)
	{
		return PlayerPrefs.GetInt("SESSIONVICTORIES" + level);
	}

	public void SetSessionVictories(int level, int nVictories)
	{
		PlayerPrefs.SetInt("SESSIONVICTORIES" + level, nVictories);
	}

	/// <summary>
	/// The highest level whose objective was reached in that event, -1 for none.
	/// </summary>
	public int GetPersonalEventLevel(string eventName)
	{
		return PlayerPrefs.GetInt("EVENTLEVEL_" + eventName, -1);
	}

	public void SetPersonalEventLevel(string eventName, int level)
	{
		PlayerPrefs.SetInt("EVENTLEVEL_" + eventName, level);
	}

	public int globalScore
	{
		set { PlayerPrefs.SetInt("GLOBALSCORE", value); }
		get { return PlayerPrefs.GetInt("GLOBALSCORE"); }
	}

	/// <summary>
	/// Empty until a country is chosen. Choosing one adds it to the supported countries.
	/// </summary>
	public string currentCountry
	{
		set
		{
			PlayerPrefs.SetString("COUNTRY", value);
			if(!string.IsNullOrEmpty(value) && !CountryHasAlreadyBeenChosen(value))
			{
				string countries = PlayerPrefs.GetString("COUNTRIES", "");
				PlayerPrefs.SetString("COUNTRIES", countries == "" ? value : countries + "," + value);
			}
		}
		get { return PlayerPrefs.GetString("COUNTRY", ""); }
	}

	/// <summary>
	/// The supported countries, kept as codes separated by commas.
	/// </summary>
	private List<string> chosenCountries
	{
		get
		{
			string countries = PlayerPrefs.GetString("COUNTRIES", "");
			return countries == "" ? new List<string>() : new List<string>(countries.Split(','));
		}
	}

	public int nCountries
	{
		get { return chosenCountries.Count; }
	}

	public bool CountryHasAlreadyBeenChosen(string code)
	{
		return chosenCountries.Contains(code);
	}

	public void IncrementCountryScore(string code, int pts)
	{
		PlayerPrefs.SetInt("COUNTRYSCORE_" + code, GetCountryScore(code) + pts);
	}

	public int GetCountryScore(string code)
	{
		return PlayerPrefs.GetInt("COUNTRYSCORE_" + code);
	}

	public void IncrementNumberOfMedals(string eventName, int level)
	{
		string key = "MEDALS_" + eventName + "_" + level;
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
	}

	/// <summary>
	/// -1 for no record.
	/// </summary>
	public float GetPersonalEventRecord(string eventName)
	{
		return PlayerPrefs.GetFloat("EVENTRECORD_" + eventName, -1f);
	}

	public void SetPersonalEventRecord(string eventName, float record)
	{
		PlayerPrefs.SetFloat("EVENTRECORD_" + eventName, record);
	}

	/// <summary>
	/// -1 for no record.
	/// </summary>
	public float GetWorldEventRecord(string eventName)
	{
		return PlayerPrefs.GetFloat("WORLDEVENTRECORD_" + eventName, -1f);
	}

	/// <summary>
	/// Points for a challenge, the last cleared level for a single event; -1 for no record.
	/// </summary>
	public int GetPersonalSessionRecord(GameModesManager.GAME_MODES gameMode)
	{
		return PlayerPrefs.GetInt("SESSIONRECORD_" + gameMode, -1);
	}

	public void SetPersonalSessionRecord(GameModesManager.GAME_MODES gameMode, int record)
	{
		PlayerPrefs.SetInt("SESSIONRECORD_" + gameMode, record);
	}

	public string GetPersonalSessionRecordString(GameModesManager.GAME_MODES gameMode)
	{
		int record = GetPersonalSessionRecord(gameMode);
		return record == -1 ? "-" : record.ToString();
	}

	/// <summary>
	/// -1 for no record.
	/// </summary>
	public float GetWorldSessionRecord(GameModesManager.GAME_MODES gameMode)
	{
		return PlayerPrefs.GetFloat("WORLDSESSIONRECORD_" + gameMode, -1f);
	}

	/// <summary>
	/// The world records came from an online server, which is not part of this build. With no
	/// other player, each stored world record is raised to the player's own where that is better
	/// (by the event's record type; session records: higher is better), then the prefs are saved.
	/// </summary>
	public void SynchronizeRecords()
	{
		foreach(AthleticEventsSetup.EventSetup setup in AthleticEventsSetup.manager.listEventSetups)
		{
			float perso = GetPersonalEventRecord(setup.eventName);
			float world = GetWorldEventRecord(setup.eventName);
			bool lowerIsBetter = setup.recordType == AthleticEventsSetup.RECORD_TYPE.time;
			if(perso != -1f && (world == -1f || (lowerIsBetter ? perso < world : perso > world)))
			{
				PlayerPrefs.SetFloat("WORLDEVENTRECORD_" + setup.eventName, perso);
			}
		}
		foreach(GameModesManager.GAME_MODES gameMode in System.Enum.GetValues(typeof(GameModesManager.GAME_MODES)))
		{
			int perso = GetPersonalSessionRecord(gameMode);
			if(perso != -1 && perso > GetWorldSessionRecord(gameMode))
			{
				PlayerPrefs.SetFloat("WORLDSESSIONRECORD_" + gameMode, perso);
			}
		}
		PlayerPrefs.Save();
	}
}
