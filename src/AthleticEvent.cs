using UnityEngine;

/// <summary>
/// Base of an event scene: its objective and personal record at the current level, the chrono,
/// the background, booster and bubbles, and the hand-over to GameManager once the event is over.
/// </summary>
public class AthleticEvent : MonoBehaviour {

	public static AthleticEvent manager;

	/// <summary>
	/// Name of this event's setup in AthleticEventsSetup.
	/// </summary>
	public string eventName;
	
	public BackgroundManager backgroundManager;
	
	public CameraStartAnimation cameraStartAnimation;
	
	public string bullesParentName;
	public Vector3 bullesLocalPos;
	public Vector3 bullesLocalRot;
	
	[HideInInspector] public float objective;
	[HideInInspector] public float persoRecord = -1f;
	[HideInInspector] public bool gfxHasBeenInstantiated;
	
	public bool isBoostActive
	{
		get { return PlayerPrefs.GetInt("BOOST") > 0; }
	}
	
	void Awake()
	{
		if(!manager)
		{
			manager = this;
		}
	}
	
	void Start()
	{
		InitEvent(true);
		// Without the fly-in the event's cameras stay blank.
		cameraStartAnimation.StartAnimation();
	}
	
	/// <summary>
	/// Reads the objective at GameManager's level and the personal record (-1 for none), resets the
	/// chrono and starts it when asked.
	/// </summary>
	internal virtual void InitEvent(bool startChrono)
	{
		AthleticEventsSetup.EventSetup setup = AthleticEventsSetup.manager.GetEventSetup(eventName);
		objective = AthleticEventsSetup.manager.GetEventLevel(setup, GameManager.manager.Level).objective;
		persoRecord = PlayerManager.manager.GetPersonalEventRecord(eventName);
		
		TimeManager.manager.ResetChrono();
		if(startChrono)
		{
			TimeManager.manager.StartChrono();
		}
	}
	
	/// <summary>
	/// Called by the scene's MediaManager once its medias can be used.
	/// </summary>
	public virtual void MediaManagerIsReady()
	{
		backgroundManager.InstantiateGFX();
		if(isBoostActive)
		{
			InstantiateBooster();
		}
	}
	
	internal virtual void InstantiateBooster()
	{
		GameObject booster = Instantiate(GlobalMediaManager.manager.GetMedia("BOOSTER")) as GameObject;
		booster.transform.position = playerCenterPoint.position;
		booster.transform.parent = playerCenterPoint;
	}
	
	public void InstantiateBubbles(Transform parent, Vector3 localPos, Vector3 localRot)
	{
		GameObject bubbles = Instantiate(GlobalMediaManager.manager.GetMedia("BUBBLES")) as GameObject;
		bubbles.transform.parent = parent;
		bubbles.transform.localPosition = localPos;
		bubbles.transform.localEulerAngles = localRot;
	}
	
	internal virtual Transform playerCenterPoint
	{
		get { return transform; }
	}
	
	public virtual bool objectiveIsReached
	{
		get { return false; }
	}
	
	internal virtual void ActionIsOver()
	{
	}
	
	public void EventIsOverFinished(float performance, bool objectiveReached, bool recordBeaten)
	{
		TimeManager.manager.StopChrono();
		GameManager.manager.EventIsOver(performance, objectiveReached, recordBeaten);
	}
	
	public virtual void Update()
	{
	}
	
	/// <summary>
	/// Plays the named clip of GlobalMediaManager once, when sound is on.
	/// </summary>
	public void PlaySound(string clipName)
	{
		if(SoundsManager.manager.isMusicON)
		{
			audio.PlayOneShot(GlobalMediaManager.manager.GetMediaAudio(clipName));
		}
	}
}
