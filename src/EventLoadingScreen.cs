using UnityEngine;

/// <summary>
/// Shown while an event scene loads: the event's name and, for the first event of a level, the
/// level. It survives the load and goes away once the new event has started.
/// </summary>
public class EventLoadingScreen : MonoBehaviour {

	[HideInInspector] public AthleticEventsSetup.EventSetup eventSetup;
	[HideInInspector] public bool notifyLevel;

	public SpriteText sprTxtEventName;
	public SpriteText sprTxtLevel;

	private AthleticEvent previousEvent;

	/// <summary>
	/// eventSetup and notifyLevel are set just after Instantiate, so they are read here, not in
	/// Awake.
	/// </summary>
	void Start()
	{
		DontDestroyOnLoad(this.gameObject);
		
		sprTxtEventName.Text = LANG.manager.TEXT(eventSetup.friendlyNameLANGID);
		if(notifyLevel)
		{
			sprTxtLevel.Text = LANG.manager.TEXT("LEVEL") + " " + (GameManager.manager.Level + 1);
			Debug.Log("Loading " + sprTxtEventName.Text + " - " + sprTxtLevel.Text);
		}
		else
		{
			sprTxtLevel.gameObject.active = false;
			Debug.Log("Loading " + sprTxtEventName.Text);
		}
		
		previousEvent = AthleticEvent.manager;
		Application.LoadLevel(eventSetup.eventName);
	}
	
	void Update()
	{
		// The event that was running (if any) is destroyed by the load; a live manager other than
		// it means the new event has started.
		if(AthleticEvent.manager && AthleticEvent.manager != previousEvent)
		{
			Destroy(gameObject);
		}
	}
}
