/*
 * Runs a BMX ride event where the score is the elapsed time minus an accumulated time bonus, and
 * lower is better. InitEvent resets the bonus and initializes the recycler, rider, environment and
 * dinosaure managers. Update then pushes the adjusted time and the rider's distance, clamped to
 * the ride length, to the HUD each frame. The same adjusted time decides objectiveIsReached and
 * the final score in ActionIsOver.
 */
using UnityEngine;

public class BMXEvent : AthleticEvent {

	public BMXRider rider;
	public BMXEnvironmentManager environment;
	public BMXDinosaureManager dinosaureManager;

	public ObjectRecyclerManagement objectsRecyclerManager;
	
	/// <summary>
	/// Seconds subtracted from the elapsed time. Each IncreaseBonus call adds timeBonus to it, and
	/// InitEvent resets it to zero.
	/// </summary>
	private float bonus;

	private float timeBonus{
		get { return BMXVariables.manager.timeBonus;}
	}

	private float distanceToRide{
		get { return BMXVariables.manager.distanceToRide;}
	}

	private void IncreaseBonus()
	{
		bonus+= timeBonus;
		SpriteText[] chronos = TimeAndMetrics.manager.perfTime;
		foreach(SpriteText chrono in chronos)
		{
			SpriteRescaleLoop animation = chrono.GetComponent<SpriteRescaleLoop>();
			// The first bonus adds and configures the pulse animation. Later bonuses only
			// re-enable it, because it disables itself after playing.
			if(!animation)
			{
				animation = chrono.gameObject.AddComponent<SpriteRescaleLoop>();
				animation.swingColor = true;
				animation.durationPause = 0f;
				animation.durationAnimLoop = 0.5f;
				animation.targetColor = Color.green;
				animation.targetScaleCoef = 1.25f;
				animation.disableAfterAnimation = true;
				animation.Animate();
			}
			else
				animation.enabled = true;
		}

		GameObject text = Instantiate(GlobalMediaManager.manager.GetMedia("TEXT")) as GameObject;
		text.transform.position = new Vector3(0,8,0);
		text.transform.localScale*=2f;
		SpriteText spriteText = text.GetComponent<SpriteText>();
		// The label truncates the bonus, so 2.7 shows as "-2 s" while the full 2.7 is subtracted.
		spriteText.Text = "-"+ ((int)timeBonus).ToString() + " s";
		spriteText.SetColor(Color.green);
		TextScaleFadeOut scaleFade = text.AddComponent<TextScaleFadeOut>();
		scaleFade.duration = 1f;
		scaleFade.targetScaleCoef = 1.5f;
	}
	
	internal override void InitEvent (bool startChrono)
	{
		// The startChrono argument is not forwarded; the base always receives false.
		base.InitEvent(false);
		objectsRecyclerManager.Init();
		rider.Init();
		environment.Init();
		dinosaureManager.Init();
		
		AchievedVSObjective.manager.SetObjective((int) distanceToRide);
		AchievedVSObjective.manager.SetAchieved(0);
		
		bonus = 0;
	}
	
	public override void MediaManagerIsReady ()
	{
		if(gfxHasBeenInstantiated)
			return;
		
		base.MediaManagerIsReady ();
		rider.InstantiateGFX();
		gfxHasBeenInstantiated = true;
	}
	
	internal override void InstantiateBooster ()
	{
		base.InstantiateBooster ();
		rider.InstantiateBooster();
		if(PlayerPrefs.GetInt("BOOST") == 2)
			InstantiateBubbles(GameManager.FindChildRecursive(rider.transform, bullesParentName),bullesLocalPos, bullesLocalRot);
	}
	
	internal override Transform playerCenterPoint {
		get {
			return rider.transform;
		}
	}

	public override bool objectiveIsReached {
		get {
			return TimeManager.manager.elapsedTime - bonus <= AthleticEvent.manager.objective;
		}
	}

	
	internal override void ActionIsOver ()
	{
		rider.rigidbody.isKinematic = true;
		float score = TimeManager.manager.elapsedTime - bonus;
		// The record counts as beaten when none exists yet (-1) or the new time is lower, such as
		// 58 s against 60 s.
		EventIsOverFinished(score, score <= AthleticEvent.manager.objective, persoRecord == -1f ||score < persoRecord);
	}
	
	public override void Update ()
	{
		base.Update ();
		TimeAndMetrics.manager.SetPerformance(TimeManager.manager.elapsedTime -bonus);
		AchievedVSObjective.manager.SetAchieved((int) Mathf.Clamp(rider.distanceAchieved, 0f, distanceToRide));
	}

}
