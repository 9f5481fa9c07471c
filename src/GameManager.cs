/*
 * Persistent singleton that runs sessions of athletic events: it picks the events, shows loading,
 * result and session-result screens in the orientation each event needs, and records points,
 * credits, medals and records through PlayerManager. Each event of a session goes through
 * StartEvent, EventIsOver and ResultScreenHasFinished, and that last call either starts the next
 * event or ends the session with a session screen. The current level lives in PlayerPrefs, so it
 * is shared by both modes and survives restarts. It also spawns hit effects and rescaling messages
 * from GlobalMediaManager prefabs and offers recursive transform helpers.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public static GameManager manager;

	public GameObject eventLoadingScreenHorizontalGOPrefab;
	
	public GameObject eventLoadingScreenVerticalGOPrefab;
	
	public GameObject eventResultScreenHorizontalGOPrefab;
	
	public GameObject eventResultScreenVerticalGOPrefab;
	
	public GameObject eventResultSessionScreenHorizontalGOPrefab;
	
	public GameObject eventResultSessionScreenVerticalGOPrefab;
	
	[HideInInspector] private GameObject eventLoadingScreenGO;
	private GameObject eventResultScreenGO;
	private GameObject eventResultSessionScreenGO;
	
	[HideInInspector] public List<AthleticEventsSetup.EventSetup> listChainEvents = new List<AthleticEventsSetup.EventSetup>();
	[HideInInspector] public int indexCurrEvent;
	private AthleticEventsSetup.EventSetup currEventSetup;
	private AthleticEventsSetup.EventSetup singleEventSetup;
	private bool singleEventSessionRecordBeaten;
	
	public int nEventsPerColumn = 0;
	
	public bool debug = false;
	
	/// <summary>
	/// Unity's overloaded comparison makes a destroyed screen read as null, so each flag turns
	/// false once its screen's destruction completes.
	/// </summary>
	public bool eventLoadingScreenIsDisplayed
	{
		get { return eventLoadingScreenGO != null; }
	}
	
	public bool eventResultScreenIsDisplayed
	{
		get { return eventResultScreenGO != null; }
	}
	
	public bool eventResultSessionScreenIsDisplayed
	{
		get { return eventResultSessionScreenGO != null; }
	}
	
	/// <summary>
	/// Levels 0, 1 and 2 map to bronze, silver and gold; any other level returns null.
	/// </summary>
	public GameObject GetMedalIconPrefab(int level)
	{
		switch(level)
		{
			case 0:
				return GlobalMediaManager.manager.GetMedia("BRONZE_MEDAL_ICON");
			case 1:
				return GlobalMediaManager.manager.GetMedia("SILVER_MEDAL_ICON");
			case 2:
				return GlobalMediaManager.manager.GetMedia("GOLD_MEDAL_ICON");
		}
		return null;
	}
	
	public GameObject GetMedalPrefab(int level)
	{
		switch(level)
		{
			case 0:
				return GlobalMediaManager.manager.GetMedia("BRONZE_MEDAL");
			case 1:
				return GlobalMediaManager.manager.GetMedia("SILVER_MEDAL");
			case 2:
				return GlobalMediaManager.manager.GetMedia("GOLD_MEDAL");
		}
		return null;		
	}
	
	
	/// <summary>
	/// The effect is turned so its forward axis matches normal; the prefab must carry
	/// ScaleAndFadeOut or setting its fields throws.
	/// </summary>
	public GameObject InstantiateHit1(Vector3 position, Vector3 normal, Vector3 scale, float duration = 1, float remainingAlpha = 0.1f)
	{
		GameObject instance = Instantiate(GlobalMediaManager.manager.GetMedia("HIT1")) as GameObject;
		instance.transform.position = position;
		instance.transform.forward = normal;
		instance.transform.localScale = scale;
		
		ScaleAndFadeOut saf = instance.GetComponent<ScaleAndFadeOut>();
		saf.duration = duration;
		saf.remainingAlpha = remainingAlpha;
		
		return instance;
	}
	
	public GameObject InstantiateHit2(Vector3 position, Vector3 normal, Vector3 scale, float duration = 1, float remainingAlpha = 0.1f)
	{
		GameObject instance = Instantiate(GlobalMediaManager.manager.GetMedia("HIT2")) as GameObject;
		instance.transform.position = position;
		instance.transform.forward = normal;
		instance.transform.localScale = scale;
		
		ScaleAndFadeOut saf = instance.GetComponent<ScaleAndFadeOut>();
		saf.duration = duration;
		saf.remainingAlpha = remainingAlpha;
		
		return instance;
	}
	
	public GameObject InstantiateHit3(Vector3 position, Vector3 normal, Vector3 scale, float duration = 1, float remainingAlpha = 0.1f)
	{
		GameObject instance = Instantiate(GlobalMediaManager.manager.GetMedia("HIT3")) as GameObject;
		instance.transform.position = position;
		instance.transform.forward = normal;
		instance.transform.localScale = scale;
		
		ScaleAndFadeOut saf = instance.GetComponent<ScaleAndFadeOut>();
		saf.duration = duration;
		saf.remainingAlpha = remainingAlpha;
		
		return instance;
	}
	
	public GameObject InstantiateActionFX1(Vector3 position, Vector3 normal, Vector3 scale)
	{
		GameObject instance = Instantiate(GlobalMediaManager.manager.GetMedia("ACTION_FX1")) as GameObject;
		instance.transform.position = position;
		instance.transform.forward = normal;
		instance.transform.localScale = scale;
		
		return instance;
	}
	
	public GameObject InstantiateSuccessFX1(Vector3 position, Vector3 normal, Vector3 scale)
	{
		GameObject instance = Instantiate(GlobalMediaManager.manager.GetMedia("SUCCESS_FX1")) as GameObject;
		instance.transform.position = position;
		instance.transform.forward = normal;
		instance.transform.localScale = scale;
		
		return instance;
	}
	
	/// <summary>
	/// FootballRacket passes 2 and 0.5f here, giving a two-second message that scales toward half
	/// size.
	/// </summary>
	public GameObject DisplayBigRescalingMessage(string message, float duration = 1, float coefScale = 2)
	{
		GameObject instance = Instantiate(GlobalMediaManager.manager.GetMedia("BIG_RESCALING_MESSAGE")) as GameObject;

		SpriteText txt = instance.GetComponent<SpriteText>();
		txt.Text = message;
		
		TextScaleFadeOut tsfo = instance.GetComponent<TextScaleFadeOut>();
		tsfo.duration = duration;
		tsfo.targetScaleCoef = coefScale;
		
		return instance;
	}
	
	public GameObject DisplaySmallRescalingMessage(string message, float duration = 1, float coefScale = 2)
	{
		GameObject instance = Instantiate(GlobalMediaManager.manager.GetMedia("SMALL_RESCALING_MESSAGE")) as GameObject;
		
		SpriteText txt = instance.GetComponent<SpriteText>();
		txt.Text = message;
		
		TextScaleFadeOut tsfo = instance.GetComponent<TextScaleFadeOut>();
		tsfo.duration = duration;
		tsfo.targetScaleCoef = coefScale;
		
		return instance;
	}

	void Awake()
	{
		// Keeps the first instance across scene loads and destroys any copy created when a scene
		// holding one is loaded again.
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
	/// Backed by the "LEVEL" key; PlayerPrefs.GetInt returns 0 while the key is absent.
	/// </summary>
	public int Level
	{
		set { PlayerPrefs.SetInt("LEVEL", value); }
		get { return PlayerPrefs.GetInt("LEVEL"); }
	}
	
	private void PrepareNewListChainEvents(int nEvents)
	{
		// Drops random setups until nEvents remain, then moves them over in random order. Example:
		// 10 setups and nEvents 6 remove 4 and shuffle 6; if nEvents exceeds the count the removal
		// loop is skipped and every setup is used.
		int nEventsToRemove = AthleticEventsSetup.manager.listEventSetups.Count - nEvents;
		listChainEvents.Clear();
		
		List<AthleticEventsSetup.EventSetup> pickUpList = new List<AthleticEventsSetup.EventSetup>(AthleticEventsSetup.manager.listEventSetups);
		for(int i = 0; i < nEventsToRemove; i++)
		{
			pickUpList.RemoveAt(Random.Range(0, pickUpList.Count));
		}
		
		while(pickUpList.Count > 0)
		{
			int index = Random.Range(0, pickUpList.Count);
			listChainEvents.Add(pickUpList[index]);
			pickUpList.RemoveAt(index);
		}
	}
	
	public void ReplayButtonHasBeenHitFromSessionResultScreen()
	{
		switch(GameModesManager.manager.currGameMode)
		{
			case GameModesManager.GAME_MODES.challenge:
				this.StartChallengeSession();
			break;
			case GameModesManager.GAME_MODES.singleEvent:
				// Level still holds the level at which the last session failed, so a replay
				// restarts there rather than at 0.
				this.StartSingleEventSession(singleEventSetup, this.Level);
			break;
		}
	}
	
	public void StartSingleEventSession(AthleticEventsSetup.EventSetup eventSetup,  int level)
	{
		this.singleEventSetup = eventSetup;
		this.singleEventSessionRecordBeaten = false;
		GameModesManager.manager.currGameMode = GameModesManager.GAME_MODES.singleEvent;
		PlayerManager.manager.InitSession();
		this.Level = level;
		this.StartEvent(this.singleEventSetup, false);
	}
	
	public void StartChallengeSession()
	{	
		GameModesManager.manager.currGameMode = GameModesManager.GAME_MODES.challenge;
		
		PlayerManager.manager.InitSession();
	
		// SESSIONNEVENTS is the sum of the per-level counts and sets how many events the chain
		// holds.
		PlayerPrefs.SetInt("SESSIONOBJECTIVEPTS", GameModesManager.manager.GetGameModeObjectivePts(GameModesManager.GAME_MODES.challenge));
		PlayerPrefs.SetInt("SESSIONOBJECTIVEVICTORIES", GameModesManager.manager.GetGameModeObjectiveVictories(GameModesManager.GAME_MODES.challenge));
		PlayerPrefs.SetInt("SESSIONNEVENTS", GameModesManager.manager.GetGameModeNEvents(GameModesManager.GAME_MODES.challenge));
		
		// A challenge always begins at level 0 with the first chained event, announcing the level.
		this.Level = 0;
		indexCurrEvent = 0;
		this.PrepareNewListChainEvents(PlayerPrefs.GetInt("SESSIONNEVENTS"));
		this.StartEvent(listChainEvents[indexCurrEvent], true);
	}
	
	public void StartEvent(AthleticEventsSetup.EventSetup eventSetup, bool notifyLevel)
	{
		this.currEventSetup = eventSetup;
		
		Destroy(eventLoadingScreenGO);
		// The orientation is applied first, and only the four fixed orientations pick a
		// loading-screen prefab.
		Screen.orientation = eventSetup.screenOrientation;
		switch(eventSetup.screenOrientation)
		{
			case ScreenOrientation.LandscapeLeft:
			case ScreenOrientation.LandscapeRight:
				eventLoadingScreenGO = Instantiate(eventLoadingScreenHorizontalGOPrefab) as GameObject;
				
			break;
			case ScreenOrientation.Portrait:
			case ScreenOrientation.PortraitUpsideDown:
				eventLoadingScreenGO = Instantiate(eventLoadingScreenVerticalGOPrefab) as GameObject;
			break;
		}
		// notifyLevel is true at the start of a challenge and when a challenge level changes.
		EventLoadingScreen ELS = eventLoadingScreenGO.GetComponent<EventLoadingScreen>();
		ELS.eventSetup = eventSetup;
		ELS.notifyLevel = notifyLevel;
	}
	
	private void DisableAllRenderers()
	{
		Renderer[] renderers = FindObjectsOfType(typeof(Renderer)) as Renderer[];
		foreach(Renderer r in renderers)
		{
			r.enabled = false;
		}
	}
	
	public void EventIsOver(float performance, bool objectiveReached, bool recordBeaten)
	{
		// FindObjectsOfType returns only active objects, so this hides every active renderer
		// before the result screen appears.
		DisableAllRenderers();
		
		Destroy(eventResultScreenGO);
		switch(currEventSetup.screenOrientation)
		{
			case ScreenOrientation.LandscapeLeft:
			case ScreenOrientation.LandscapeRight:
				eventResultScreenGO = Instantiate(eventResultScreenHorizontalGOPrefab) as GameObject;
			break;
			case ScreenOrientation.Portrait:
			case ScreenOrientation.PortraitUpsideDown:
				eventResultScreenGO = Instantiate(eventResultScreenVerticalGOPrefab) as GameObject;
			break;
		}
		EventResultsScreen ers = eventResultScreenGO.GetComponent<EventResultsScreen>();
		// The result is computed at the current Level; startGlobalPts captures the session score
		// before this event's points are added.
		AthleticEventsSetup.Result result = AthleticEventsSetup.manager.GetResult(currEventSetup.eventName, Level, performance, objectiveReached, recordBeaten);
		ers.eventSetup = currEventSetup;
		ers.result = result;
	
		ers.startTotalPts = 0;
		ers.startGlobalPts = PlayerManager.manager.sessionScore;
		
		CreditsManager.manager.credits+=result.credits;
		
		PlayerManager.manager.sessionScore += result.totalPoints;
		
		if(objectiveReached)
		{
			
			PlayerManager.manager.sessionVictories ++;
			PlayerManager.manager.SetSessionVictories(this.Level, PlayerManager.manager.GetSessionVictories(this.Level)+1);
			
			// Compared before SetPersonalEventLevel stores the new best, so it is true only when
			// this level beats the previous best. Example: stored best 1 and Level 2 give true,
			// then 2 is stored. Each victory overwrites the flag, in either mode.
			singleEventSessionRecordBeaten = this.Level > PlayerManager.manager.GetPersonalEventLevel(currEventSetup.eventName);
			
			PlayerManager.manager.SetPersonalEventLevel(currEventSetup.eventName, Mathf.Max(PlayerManager.manager.GetPersonalEventLevel(currEventSetup.eventName), this.Level));
		}
		
		// Global and country scores receive the points whether or not the objective was reached.
		PlayerManager.manager.globalScore += result.totalPoints;
		
		PlayerManager.manager.IncrementCountryScore(PlayerManager.manager.currentCountry, result.totalPoints);
		
		if(objectiveReached)
		{
			PlayerManager.manager.IncrementNumberOfMedals(currEventSetup.eventName, Level);
		}
		if(recordBeaten)
		{
			PlayerManager.manager.SetPersonalEventRecord(currEventSetup.eventName, performance);
		}		
	}
	
	private void ChallengeSessionIsOver()
	{
		Destroy(eventResultSessionScreenGO);
		switch(Screen.orientation)
		{
			case ScreenOrientation.LandscapeLeft:
			case ScreenOrientation.LandscapeRight:
				eventResultSessionScreenGO = Instantiate(eventResultSessionScreenHorizontalGOPrefab) as GameObject;
			break;
			case ScreenOrientation.Portrait:
			case ScreenOrientation.PortraitUpsideDown:
				eventResultSessionScreenGO = Instantiate(eventResultSessionScreenVerticalGOPrefab) as GameObject;
			break;
		}
		// The session score is compared with the stored record before any save, so equalling it
		// does not count.
		bool recordBeaten = PlayerManager.manager.sessionScore > PlayerManager.manager.GetPersonalSessionRecord(GameModesManager.GAME_MODES.challenge);
		EventSessionScreen eses = eventResultSessionScreenGO.GetComponent<EventSessionScreen>();
		AthleticEventsSetup.ResultSession resultSession = AthleticEventsSetup.manager.GetResultSessionChallenge(recordBeaten);
		eses.resultSession = resultSession;
		if(recordBeaten)
		{
			PlayerManager.manager.SetPersonalSessionRecord(GameModesManager.GAME_MODES.challenge, PlayerManager.manager.sessionScore);
		}
		
		GameCenterCustomManager.manager.GameCenterSetBestScore(PlayerManager.manager.globalScore, "JO2012LB1");
		PlayerManager.manager.SynchronizeRecords();
	}
	
	private void SingleEventSessionIsOver(AthleticEventsSetup.EventSetup eventSetup)
	{
		Destroy(eventResultSessionScreenGO);
		switch(Screen.orientation)
		{
			case ScreenOrientation.LandscapeLeft:
			case ScreenOrientation.LandscapeRight:
				eventResultSessionScreenGO = Instantiate(eventResultSessionScreenHorizontalGOPrefab) as GameObject;
			break;
			case ScreenOrientation.Portrait:
			case ScreenOrientation.PortraitUpsideDown:
				eventResultSessionScreenGO = Instantiate(eventResultSessionScreenVerticalGOPrefab) as GameObject;
			break;
		}
		EventSessionScreen eses = eventResultSessionScreenGO.GetComponent<EventSessionScreen>();
		// Level - 1 is the level before the one just failed, i.e. the last one won. Example: wins
		// at 0 and 1 then a loss at 2 report 1; a loss at the first level, 0, reports -1.
		AthleticEventsSetup.ResultSession resultSession = AthleticEventsSetup.manager.GetResultSessionSingleEvent(eventSetup, this.Level-1, this.singleEventSessionRecordBeaten);
		eses.resultSession = resultSession;
		
		
		if(this.singleEventSessionRecordBeaten)
		{
			PlayerManager.manager.SetPersonalSessionRecord(GameModesManager.GAME_MODES.singleEvent, this.Level-1);
		}
		
		GameCenterCustomManager.manager.GameCenterSetBestScore(PlayerManager.manager.globalScore, "JO2012LB1");
		PlayerManager.manager.SynchronizeRecords();
	}
	
	public void ResultScreenHasFinished(AthleticEventsSetup.EventSetup eventSetup, bool objectiveReached)
	{
		Destroy(eventResultScreenGO);
		
		switch(GameModesManager.manager.currGameMode)
		{
			case GameModesManager.GAME_MODES.none:
				Application.LoadLevel("Menu");
			break;
			case GameModesManager.GAME_MODES.challenge:
			
				indexCurrEvent++;

				// indexCurrEvent counts finished events and is compared with the cumulative count
				// through the current level. Example with nEvents {3,3,2}: after event 3 Level
				// becomes 1, after event 6 it becomes 2, and after event 8 the session ends. The
				// objective result plays no part here.
				if(indexCurrEvent == GameModesManager.manager.GetGameModeNEventsUnderLevel(GameModesManager.GAME_MODES.challenge, this.Level))
				{
					if(this.Level == 2)
					{
						this.ChallengeSessionIsOver();
					}
					else
					{
						this.Level++;
						this.StartEvent(listChainEvents[indexCurrEvent], true);
					}
				}
				else
				{
					this.StartEvent(listChainEvents[indexCurrEvent], false);
				}

			break;
			
			case GameModesManager.GAME_MODES.singleEvent:
				// A win raises the level and replays the same event; the first loss ends the
				// session.
				if(objectiveReached)
				{
					this.Level++;
					this.StartEvent(eventSetup, false);
				}
				else
				{
					this.SingleEventSessionIsOver(eventSetup);
				}
			break;
			case GameModesManager.GAME_MODES.survival:
				
			break;
		}
	}
	
	/// <summary>
	/// Depth-first: a direct child is checked before descending into each child in order, and the
	/// first match found is returned.
	/// </summary>
	public static Transform FindChildRecursive(Transform parent, string childName)
	{
		Transform result = parent.FindChild(childName);
		if (result)
			return result;
		foreach (Transform child in parent) 
		{
			result = FindChildRecursive(child, childName);
			if (result != null)
				return result;
		}
		return null;
	}
	
	/// <summary>
	/// Sets the layer on parent and on every descendant.
	/// </summary>
	public static void SetLayerRecursive(Transform parent, int layer)
	{
		parent.gameObject.layer = layer;
		if (parent.transform.childCount > 0) 
		{
			foreach (Transform child in parent) 
			{
				SetLayerRecursive(child, layer);
			}
		}
	}
}
