/*
 * Shows the outcome of one athletic event. Start fills the texts from the injected eventSetup and
 * result, and picks which medal or level icon to show for the current game mode. It then lays out
 * the children for the event's orientation, plays a sound, and runs AnimateInfos on either the
 * success list or the fail list. AnimateInfos reveals each GUIAnimationEvent group in turn and can
 * SendMessage a method name when a group lands, which is how the Count...Points methods can raise
 * the totals shown from startTotalPts and startGlobalPts. Update spins the medals and, on the
 * first mouse or touch release, stops the animation and hands control back to GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventResultsScreen : MonoBehaviour
{
	/// <summary>
	/// One step of the reveal: every transform in the list animates together, then msgName, if set,
	/// is sent to this GameObject. targetScales and sprites are rebuilt by InitTargetScale and
	/// share indexes with transforms.
	/// </summary>
	[System.Serializable]
	public class GUIAnimationEvent
	{
		public string msgName;
		
		[HideInInspector]
		public List<Vector3>			targetScales 	= new List<Vector3>();
		[HideInInspector]
		public List<SpriteText>			sprites 		= new List<SpriteText>();
		public List<Transform>			transforms		= new List<Transform>();		
	}
	
	/// <summary>
	/// Set by whoever creates this screen, and before Start runs, since Start reads eventSetup,
	/// result and both start totals straight away.
	/// </summary>
	[HideInInspector]
	public AthleticEventsSetup.EventSetup	eventSetup;
	[HideInInspector]
	public AthleticEventsSetup.Result		result;
	
	/// <summary>
	/// Points shown before this event's gains; each Count...Points method adds the result's points
	/// on top of these.
	/// </summary>
	[HideInInspector]
	public int	startTotalPts;
	[HideInInspector]
	public int	startGlobalPts;
	
	public SpriteText		sprTxtSuccessFail;
	public SpriteText		sprTxtResult;
	public SpriteText		sprTxtRecord;
	public SpriteText		sprTxtReachedObjective;
	public SpriteText		sprTxtBonus;
	
	public GameObject		coin;
	
	public SpriteText		sprTxtCredits;
		
	public SpriteText		sprTxtTotalPts;
	
	public SpriteText		sprTxtGlobalScore;
	public SpriteText		sprTxtGlobalScoreLabel;
	
	
	public GameObject		bannerEventGO;
	public SpriteText		sprTxtEventName;
	public SpriteText		sprTxtPersoRecord;
	public SpriteText		sprTxtWorldRecord;

	public SpriteText		sprTxtEventProgress;
	
	public GameObject		iconLevelGO;
	public SpriteText		sprTxtIconLevel;
	
	
	public GameObject		newMsgGO;
	
	public GameObject[]		medalsGO;
	
	public Transform		logoPosTransf;

	/// <summary>
	/// Only one of the two lists plays, chosen by result.objectiveReached.
	/// </summary>
	public List<GUIAnimationEvent> listGUIAnimsSuccess = new List<GUIAnimationEvent>();
	public List<GUIAnimationEvent> listGUIAnimsFail    = new List<GUIAnimationEvent>();
	
	public float	durationSwing;
	public float	durationPauseBetweenSwings;
	public float 	durationPauseEnd;
	
	/// <summary>
	/// Peak overshoot of the swing as a multiple of each element's authored scale; a value between
	/// 0 and 1 gives Asin in Start an argument above 1 and makes kPI NaN.
	/// </summary>
	public float	coefScaleSwing;
	/// <summary>
	/// Fraction of a half sine wave the swing covers, chosen in Start so the scale curve ends
	/// exactly at the target scale.
	/// </summary>
	private float	kPI;
	
	public float	logoSizeCoef = 1.0f;

	private int		level;
	
	private bool	screenHasBeenSkipped;
		
	/// <summary>
	/// Records each element's authored scale and its SpriteText, which may be null, into lists
	/// indexed like transforms. It then collapses the element to zero scale, so nothing in any
	/// group is visible before its turn.
	/// </summary>
	void InitTargetScale( ref List<GUIAnimationEvent> listGUIAnims )
	{
		foreach( GUIAnimationEvent animEvent in listGUIAnims )
		{
			animEvent.sprites.Clear();
			animEvent.targetScales.Clear();
			
			for( int i = 0; i < animEvent.transforms.Count; ++i )
			{
				animEvent.targetScales.Add( animEvent.transforms[i].localScale );
				animEvent.sprites.Add( animEvent.transforms[i].GetComponent<SpriteText>() );
				
				animEvent.transforms[i].localScale = Vector3.zero;
			}
		}
	}
	
	IEnumerator AnimateInfos( List<GUIAnimationEvent> listGUIAnims )
	{		
		InitTargetScale( ref listGUIAnims );
		
		// Forearch GUI animation event
		foreach( GUIAnimationEvent animEvent in listGUIAnims )
		{
			// With durationSwing at 0 the loop below never runs and the group jumps straight to
			// its end values.
			float	elapsedTime = 0.0f;
			
			// Looping anm
			while( elapsedTime < durationSwing )
			{
				// Rotation eases from 90 degrees about X down to 0. Alpha rises as sqrt(k), so k
				// 0.25 gives 0.5. Scale follows coefScaleSwing·sin(k·kPI·π), which peaks above the
				// target and settles on it exactly when k reaches 1.
				float k = Mathf.Clamp01( elapsedTime / durationSwing );
				
				// Forearch elements to animate
				for( int i = 0; i < animEvent.transforms.Count; ++i )
				{
					// Update rotation
					animEvent.transforms[i].localEulerAngles = new Vector3( Mathf.Lerp( 0.0f, 90.0f, 1.0f - k ) , 0.0f, 0.0f );
					
					// Update scale
					animEvent.transforms[i].localScale = animEvent.targetScales[i] * coefScaleSwing * Mathf.Sin( k * kPI * Mathf.PI );
					
					// Update color
					if( animEvent.sprites[i] )
					{
						animEvent.sprites[i].SetColor( new Color( animEvent.sprites[i].Color.r,
																  animEvent.sprites[i].Color.g,
																  animEvent.sprites[i].Color.b,
																  Mathf.Sqrt( k ) ) );	
					}
				}
							
				// Update elapsed time
				elapsedTime += Time.deltaTime;
																				
				// Waits one frame; elapsed time can jump past durationSwing, so the last drawn
				// frame may stop short of k = 1.
				yield return null;
			}
		
			// Forearch elements to animate
			for( int i = 0; i < animEvent.transforms.Count; ++i )
			{
				// Assign end values for precision
				if( animEvent.sprites[i] )
				{
					// End values are snapped here because the loop can exit before k reaches 1.
					animEvent.sprites[i].SetColor( new Color( animEvent.sprites[i].Color.r,
															  animEvent.sprites[i].Color.g,
															  animEvent.sprites[i].Color.b,
															  1.0f ) );	
				}					
				
				animEvent.transforms[i].localScale 		= animEvent.targetScales[i];
				animEvent.transforms[i].localEulerAngles= Vector3.zero;
			}
					
			// Sending msg
			if( !string.IsNullOrEmpty( animEvent.msgName ) )
				SendMessage( animEvent.msgName );
			
			// Pause before the next group. SendMessage above runs its target synchronously, so any
			// text it changed is already shown during this wait.
			yield return new WaitForSeconds( durationPauseBetweenSwings );
		}
	}
		
	////////////////////////////////////	
	void Start()
	{		
		// With coefScaleSwing 2, Asin(0.5) is π/6, so kPI is 5/6. The swing then peaks at twice
		// the target when k is 0.6 and equals 2·sin(5π/6), i.e. 1 times the target, at k = 1.
		kPI = 1.0f - Mathf.Asin( 1.0f / coefScaleSwing ) / Mathf.PI;

		// Result
		sprTxtResult.Text = LANG.manager.TEXT( "RESULT" ) + ": " + AthleticEventsSetup.manager.GetRecordString( eventSetup.recordType, result.performance );
		
		// Instantiate eventually the logo
		if( eventSetup.logoPrefab )
		{			
			// Optional event logo, parented under logoPosTransf at its origin and scaled by
			// logoSizeCoef on top of the prefab's own scale.
			GameObject go = Instantiate( eventSetup.logoPrefab ) as GameObject;
			go.transform.parent = logoPosTransf;
			go.transform.localPosition = Vector3.zero;
			
			go.transform.localScale *= logoSizeCoef;
		}

		if( Screen.orientation == ScreenOrientation.LandscapeLeft ||
			Screen.orientation == ScreenOrientation.LandscapeRight )
		{
			// Shrinks the banner in landscape by 0.9 times the short-to-long side ratio over 2/3.
			// A 3:2 screen gives about 0.9, and 1920x1080 gives 0.9·0.5625/0.666666 ≈ 0.76.
			bannerEventGO.transform.localScale *= 0.9f * ( (float) Mathf.Min( Screen.width, Screen.height ) / (float) Mathf.Max( Screen.width, Screen.height ) ) / 0.666666f;
		}
		
		// Title
		sprTxtEventName.Text 		= LANG.manager.TEXT( eventSetup.friendlyNameLANGID );
		// Personal and world records go through the same formatter as the result, keyed by the
		// event's record type.
		sprTxtPersoRecord.Text 		= AthleticEventsSetup.manager.GetRecordString( eventSetup.recordType, PlayerManager.manager.GetPersonalEventRecord( eventSetup.eventName ) );
		sprTxtWorldRecord.Text 		= AthleticEventsSetup.manager.GetRecordString( eventSetup.recordType, PlayerManager.manager.GetWorldEventRecord( eventSetup.eventName ) );
		
		// Newlines in the game mode title are flattened so it fits one label.
		sprTxtGlobalScoreLabel.Text	= GameModesManager.manager.GetGameModeTitle( GameModesManager.manager.currGameMode ).Replace( '\n', ' ' );

		level = GameManager.manager.Level;

		// Challenge mode
		switch( GameModesManager.manager.currGameMode )
		{
			// Game modes other than these two leave the progress text, medals and level icon as
			// authored.
			case GameModesManager.GAME_MODES.challenge:				
				////////////////////////
				sprTxtEventProgress.Text = LANG.manager.TEXT( "EVENT" ) + " " + ( GameManager.manager.indexCurrEvent + 1 ) + "/" + PlayerPrefs.GetInt( "SESSIONNEVENTS" ).ToString() ;	
				for( int i = 0; i < medalsGO.Length; ++i )
				{
					// Shows only the medal whose index equals level; a level beyond the array
					// shows none.
					medalsGO[i].active = ( level == i );
				}
				iconLevelGO.SetActiveRecursively( false );				
				break;
				
			// Single event
			case GameModesManager.GAME_MODES.singleEvent:
				////////////////////////
				sprTxtEventProgress.Text = LANG.manager.TEXT( "LEVEL_SHORT" ) + " " + ( level + 1 );
												
				// Levels from 3 up have no medal: the level icon replaces them and appears only
				// when the objective was reached. Lower levels show their own medal under the same
				// condition.
				if( level >= 3 )
				{					
					for( int i = 0; i < medalsGO.Length; ++i )
					{
						medalsGO[i].active = false;
					}
					
					sprTxtIconLevel.Text = LANG.manager.TEXT( "LEVEL_SHORT" ) + "\n" + ( level + 1 ) ;
					iconLevelGO.SetActiveRecursively( result.objectiveReached );
				}
				else
				{
					for( int i = 0; i < medalsGO.Length; ++i )
					{
						medalsGO[i].active = ( level == i ) && result.objectiveReached;
					}
					iconLevelGO.SetActiveRecursively( false );
				}
				break;
		}
				
		
		// Passing true includes inactive children, so elements hidden now are still positioned;
		// the rescale pass below only finds active ones. Both passes use the event's reduced
		// orientation rather than the device's.
		XPositionGUIElement[] listPositioningGUIElements = gameObject.GetComponentsInChildren<XPositionGUIElement> (true);
		
		foreach (XPositionGUIElement gElts in listPositioningGUIElements)
		{
			gElts.SetScreenOrientation( eventSetup.reducedScreenOrientation );
			gElts.Reposition();
		}

		
		RescaleQuadToFitScreenSize[] listRescaleScreen = gameObject.GetComponentsInChildren<RescaleQuadToFitScreenSize>();
		
		foreach( RescaleQuadToFitScreenSize sr in listRescaleScreen )
		{
			sr.SetScreenOrientation( eventSetup.reducedScreenOrientation );
		}

		
		// Credits
		sprTxtCredits.Text = "+ " + result.credits.ToString();
	
		// New record
		sprTxtRecord.gameObject.SetActiveRecursively( result.recordBeaten );
		sprTxtRecord.Text = LANG.manager.TEXT( "RECORD" ) + " !";
	
		
		/////////////
		// Victory //
		/////////////
		if( result.objectiveReached )
		{
			/////////////////
			sprTxtSuccessFail.Text = LANG.manager.TEXT( "WELL_PLAYED" ) + " !";
			sprTxtReachedObjective.Text = LANG.manager.TEXT( "OBJECTIVE_REACHED" ) + ": " + AthleticEventsSetup.manager.GetRecordString( eventSetup.recordType, result.objective );
			sprTxtBonus.Text = LANG.manager.TEXT( "BONUS" ) + ": " + AthleticEventsSetup.manager.GetRecordString( eventSetup.recordType, result.bonus );
			
			// The new badge appears only when this event awarded first-time objective points.
			newMsgGO.SetActiveRecursively( result.objectiveFirstTimePts > 0 );

			// Sounds
			if( SoundsManager.manager.isMusicON )
				audio.PlayOneShot( GlobalMediaManager.manager.GetMediaAudio( "EVENT_VICTORY" ) );
		}
		
		//////////
		// FAIL //
		//////////
		else
		{		
			newMsgGO.SetActiveRecursively( false );
			/////////////////
			sprTxtSuccessFail.Text = LANG.manager.TEXT( "WHAT_A_PITY" ) + " !";
			sprTxtReachedObjective.Text = LANG.manager.TEXT( "OBJECTIVE_NOT_REACHED" ) + ": " + AthleticEventsSetup.manager.GetRecordString( eventSetup.recordType, result.objective );
			// The bonus line is hidden on failure.
			sprTxtBonus.gameObject.SetActiveRecursively( false );
			
			// Sounds
			if( SoundsManager.manager.isMusicON )
				audio.PlayOneShot( GlobalMediaManager.manager.GetMediaAudio( "EVENT_FAIL" ) );
		}
		
		// Signification pour le joueur : les poitns qu'il a depuis le début de la session
		// + les points gagnés par l'event actuel 
		sprTxtTotalPts.Text = startTotalPts + " " + LANG.manager.TEXT( "PTS" ) ;
				
		// Both totals start at the pre-event values; the Count...Points messages then raise them
		// as the animation reaches each group.
		sprTxtGlobalScore.Text = startGlobalPts + " " + LANG.manager.TEXT( "PTS" ) ;
		
		// Start animation of messages
		if( result.objectiveReached )
		{			
			Debug.Log( "AnimateInfos(listGUIAnimsSuccess)" );
			StartCoroutine( AnimateInfos( listGUIAnimsSuccess ) );
		}
		else
		{
			Debug.Log( "AnimateInfos(listGUIAnimsFail)" );
			StartCoroutine( AnimateInfos( listGUIAnimsFail ) );
		}
	}
	
	/// <summary>
	/// Each Count method recomputes from the start totals rather than adding to the shown text, so
	/// repeats are harmless and the text reflects the last one called. With start 100, record 20,
	/// first-time 50, objective 30 and bonus 10, the three methods show 120, 200 and 210.
	/// </summary>
	void CountRecordBeatenPoints()
	{
		sprTxtTotalPts.Text = (startTotalPts + result.recordBeatenPts) + " " + LANG.manager.TEXT( "PTS" );
		sprTxtGlobalScore.Text = (startGlobalPts + result.recordBeatenPts) + " " + LANG.manager.TEXT( "PTS" );
	}
	
	void CountObjectivePoints()
	{
		sprTxtTotalPts.Text = (startTotalPts + result.recordBeatenPts + result.objectiveFirstTimePts + result.objectivePts) + " " + LANG.manager.TEXT( "PTS" );
		sprTxtGlobalScore.Text = ( startGlobalPts + result.recordBeatenPts + result.objectiveFirstTimePts + result.objectivePts) + " " + LANG.manager.TEXT( "PTS" );
	}
	
	void CountBonusPoints()
	{
		sprTxtTotalPts.Text = (startTotalPts + result.recordBeatenPts + result.objectiveFirstTimePts + result.objectivePts + result.bonusPts) + " " + LANG.manager.TEXT( "PTS" );
		sprTxtGlobalScore.Text= ( startGlobalPts + result.recordBeatenPts + result.objectiveFirstTimePts + result.objectivePts + result.bonusPts) + " " + LANG.manager.TEXT( "PTS" );
	}
	
	void Update()
	{
	    for( int i=0; i < medalsGO.Length; i++ )
	    {
			// Medals spin about their local up axis by an amount tied to frame time.
			medalsGO[i].transform.RotateAroundLocal( Vector3.up, Time.deltaTime );
	    }

		// The flag makes the first release of the left button or a touch end the screen only once.
		// StopAllCoroutines also cancels group messages that have not been sent yet, so the totals
		// can stay at a partial count.
		if( !screenHasBeenSkipped && Input.GetMouseButtonUp( 0 ) )
		{
			screenHasBeenSkipped = true;
						
			UIManager.instance.enabled = false;
			
			// Stop all animations
			StopAllCoroutines();
			
			GameManager.manager.ResultScreenHasFinished( eventSetup, result.objectiveReached );
		}
	}
}
