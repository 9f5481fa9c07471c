/*
 * Persistent singleton holding the per-mode settings entered in an inspector list, indexed by mode
 * in a dictionary built in Awake. Every getter looks that dictionary up, so an asked-for mode
 * absent from the list throws KeyNotFoundException, and a mode listed twice makes Add throw in
 * Awake. nEvents holds the number of events at each level, from which totals and cumulative counts
 * are derived.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameModesManager : MonoBehaviour {

	public static GameModesManager manager;
	
	[HideInInspector] public GAME_MODES currGameMode;
	
	public List<GameMode> listGameModes = new List<GameMode>();

	public enum GAME_MODES	
	{
		challenge = 0,
		survival = 1,
		singleEvent = 2,
		none = 3
	}
	
	[System.Serializable]
	public class GameMode
	{
		public GAME_MODES gameMode;
		public string modeTitleLANG;
		public string modeDescrLANG;
		public int[] nEvents;
		public int objectivePts;
		public int objectiveVictories;
	}
	
	private Dictionary<GAME_MODES, GameMode> dicoGameModes = new Dictionary<GAME_MODES, GameMode>();
	
	void Awake()
	{
		if(!manager)
		{
			manager = this;
			DontDestroyOnLoad(this.gameObject);
			
			foreach(GameMode g in listGameModes)
			{
				dicoGameModes.Add(g.gameMode, g);
			}
		}
		else
		{
			Destroy(this.gameObject);	
		}
	}
	
	public string GetGameModeTitle(GAME_MODES gameMode)
	{
		return LANG.manager.TEXT(dicoGameModes[gameMode].modeTitleLANG);
	}
	
	public string GetGameModeDescription(GAME_MODES gameMode)
	{
		return LANG.manager.TEXT(dicoGameModes[gameMode].modeDescrLANG);
	}
	
	public int GetGameModeNEvents(GAME_MODES gameMode, int level)
	{
		// The level is clamped into the array. Example: nEvents {3,3,2} and level 5 give 2.
		return dicoGameModes[gameMode].nEvents[Mathf.Clamp(level, 0, dicoGameModes[gameMode].nEvents.Length-1)];
	}
	
	public int GetGameModeNEvents(GAME_MODES gameMode)
	{
		// Total over every level. Example: {3,3,2} gives 8.
		int sum = 0;
		foreach(int i in dicoGameModes[gameMode].nEvents)
		{
			sum+=i;
		}
		return sum;
	}	
	
	public int GetGameModeNEventsUnderLevel(GAME_MODES gameMode, int level)
	{
		int sum = 0;
		// Inclusive running total with no clamp, so level must be below nEvents.Length. Example:
		// {3,3,2} and level 1 give 6.
		for(int i = 0; i <= level; i++)
		{
			sum += dicoGameModes[gameMode].nEvents[i];
		}
		return sum;
	}		
	
	public int GetGameModeObjectivePts(GAME_MODES gameMode)
	{
		return dicoGameModes[gameMode].objectivePts;
	}
	
	public int GetGameModeObjectiveVictories(GAME_MODES gameMode)
	{
		return dicoGameModes[gameMode].objectiveVictories;
	}
}
