/*
 * Shows the end of a whole session. Start reads the injected resultSession, toggles the victory or
 * defeat team art, sets the texts for challenge or single-event mode, plays the session sound, and
 * on victory spawns the COTILLONS media under this object. It then plays the success or fail list
 * of GUIAnimationEvent groups with the same swing reveal as the event results screen, ending on a
 * durationPauseEnd wait. HomeButtonHasBeenHit leaves by loading the Menu scene.
 * ReplayButtonHasBeenHit destroys this object and asks GameManager to replay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventSessionScreen : MonoBehaviour
{
	/// <summary>
	/// Same shape as in EventResultsScreen: one group is revealed together, and its optional
	/// msgName is sent after it lands.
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
	/// Must be assigned before Start, which reads it at once.
	/// </summary>
	[HideInInspector]
	public AthleticEventsSetup.ResultSession	resultSession;
	
	public GameObject		bannerEventGO;
	public SpriteText		sprTxtSuccessFail;
	public SpriteText		sprTxtRecord;
		
	public SpriteText		sprTxtTotalPts;
	
	public SpriteText		sprTxtVictories;
	
	public SpriteText		sprTxtGameModeName;

	public SpriteText		sprTxtPersoSessionRecord;
	
	
	public GameObject[]		medalsGO;
	public SpriteText		nMedalsBronze;
	public SpriteText		nMedalsSilver;
	public SpriteText		nMedalsGold;
	
	public Transform		logoPosTransf;

	public List<GUIAnimationEvent> listGUIAnimsSuccess = new List<GUIAnimationEvent>();
	public List<GUIAnimationEvent> listGUIAnimsFail    = new List<GUIAnimationEvent>();
	
	public float	durationSwing;
	public float	durationPauseBetweenSwings;
	public float 	durationPauseEnd;
	
	/// <summary>
	/// Overshoot factor of the swing; values between 0 and 1 make the Asin in Start return NaN.
	/// </summary>
	public float	coefScaleSwing;
	private float	kPI;
	
	/// <summary>
	/// Found by name in Start; InstantiateCotillons relies on it, so it must run after that lookup.
	/// </summary>
	private Camera	cameraGUI;
	
	public GameObject	teamToonVictory;
	public GameObject	teamToonDefeat;
	
	public float	logoSizeCoef = 1.0f;

	/// <summary>
	/// Stores authored scales and SpriteText components, possibly null, at the same indexes as
	/// transforms, then zeroes every scale so groups stay hidden until their turn.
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
			float	elapsedTime = 0.0f;
			
			// Looping anm
			while( elapsedTime < durationSwing )
			{
				// The swing peaks at coefScaleSwing times the target scale and ends at exactly the
				// target, because kPI makes sin at k = 1 equal 1/coefScaleSwing.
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
																				
				yield return null;
			}
		
			// Forearch elements to animate
			for( int i = 0; i < animEvent.transforms.Count; ++i )
			{
				// Assign end values for precision
				if( animEvent.sprites[i] )
				{
					// Sets exact end values, since the last frame can leave k below 1; with
					// durationSwing at 0 the loop above is skipped entirely.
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
			
			yield return new WaitForSeconds( durationPauseBetweenSwings );
		}
		
		// Final hold after the last group; nothing follows it in this coroutine.
		yield return new WaitForSeconds( durationPauseEnd );
	}
	
	void HomeButtonHasBeenHit()
	{
		// Single-event sessions set a menu flag before the Menu scene loads; other modes load the
		// scene without that flag.
		if( GameModesManager.manager.currGameMode == GameModesManager.GAME_MODES.singleEvent )
		{
			ResetFlagsShortcutsMenu.manager.isOPENCHOOSEEVENT = true;
		}
		
		Application.LoadLevel( "Menu" );
	}
	
	void ReplayButtonHasBeenHit()
	{		
		// Input is turned off first. Destroying this object also removes the cotillons parented to
		// it, and since Unity defers Destroy to the end of the frame, the GameManager call below
		// still runs.
		UIManager.instance.enabled = false;
		
		// Delete cotillons
		Destroy( gameObject );
		
		GameManager.manager.ReplayButtonHasBeenHitFromSessionResultScreen();
	}
	
	void InstantiateCotillons()
	{
		GameObject go = Instantiate( GlobalMediaManager.manager.GetMedia( "COTILLONS") ) as GameObject;
		
		go.transform.parent = transform;
		// orthographicSize is half the camera's visible height, so with this object at the
		// camera's centre the cotillons start at the top edge, at z -1, in front of the screen.
		go.transform.localPosition = new Vector3( 0,  cameraGUI.orthographicSize, -1 );
	}
	
	////////////////////////////////////	
	void Start()
	{
		// Turns input back on; EventResultsScreen disables it when its screen is skipped.
		UIManager.instance.enabled = true;
		
		cameraGUI = GameObject.Find( "CameraGUI" ).camera;
		
		// Same swing constant as in EventResultsScreen: coefScaleSwing 2 gives kPI 5/6.
		kPI = 1.0f - Mathf.Asin( 1.0f / coefScaleSwing ) / Mathf.PI;
		
		if( Screen.orientation == ScreenOrientation.LandscapeLeft ||
			Screen.orientation == ScreenOrientation.LandscapeRight )
		{
			// Landscape banner shrink is 0.9 times the short side over the long side, divided by
			// 2/3; a 16:9 screen gives about 0.76.
			bannerEventGO.transform.localScale *= 0.9f * ( (float) Mathf.Min( Screen.width, Screen.height ) / (float) Mathf.Max( Screen.width, Screen.height ) ) / 0.666666f;
		}
		
		// Unlike the event screen, layout follows the device's current orientation. Inactive
		// children are included only in this positioning pass.
		XPositionGUIElement[] listPositioningGUIElements = gameObject.GetComponentsInChildren<XPositionGUIElement> (true);
		
		foreach (XPositionGUIElement gElts in listPositioningGUIElements)
		{
			gElts.SetScreenOrientation( Screen.orientation );
			gElts.Reposition();
		}
		
		RescaleQuadToFitScreenSize[] listRescaleScreen = gameObject.GetComponentsInChildren<RescaleQuadToFitScreenSize>();
		
		foreach( RescaleQuadToFitScreenSize sr in listRescaleScreen )
		{
			sr.SetScreenOrientation( Screen.orientation );
		}
		
		// Exactly one of the two team figures is active.
		teamToonDefeat.active 	= !resultSession.victoryReached;
		teamToonVictory.active 	= resultSession.victoryReached;
		
		/////////////
		// Victory //
		/////////////
		if( resultSession.victoryReached )
		{
			// On victory the record line shows only when resultSession.recordBeaten is true; on
			// failure it is always hidden.
			sprTxtRecord.Text 			= LANG.manager.TEXT( "RECORD" ) + " !";
			sprTxtSuccessFail.Text 		= LANG.manager.TEXT( "CONGRATULATIONS" ) + " !";
			
			if( !resultSession.recordBeaten)
			{
				sprTxtRecord.gameObject.SetActiveRecursively( false );
			}
					
			// Sounds
			audio.clip = GlobalMediaManager.manager.GetMediaAudio("SESSION_VICTORY");
			// Unlike the event screen, these session sounds play whatever the music setting.
			audio.Play();
			
			InstantiateCotillons();
		}
		
		//////////
		// FAIL //
		//////////
		else
		{		
			sprTxtSuccessFail.Text 		= LANG.manager.TEXT( "WHAT_A_PITY" ) + " !";
			sprTxtRecord.gameObject.SetActiveRecursively( false );
			
			// Sounds
			audio.clip = GlobalMediaManager.manager.GetMediaAudio("SESSION_FAIL");
			audio.Play();
		}
		
		// Game modes other than these two leave every mode-specific text unchanged.
		switch( resultSession.gameMode )
		{
		case GameModesManager.GAME_MODES.challenge:
			// Personal score
			sprTxtPersoSessionRecord.Text 	= PlayerManager.manager.GetPersonalSessionRecordString( resultSession.gameMode );
		
			sprTxtGameModeName.Text		= GameModesManager.manager.GetGameModeTitle( resultSession.gameMode ).Replace( '\n', ' ' ) ;
			
			sprTxtTotalPts.Text = resultSession.totalPoints + " " + LANG.manager.TEXT( "PTS" );	
			sprTxtVictories.Text	= resultSession.nVictories.ToString() + "/" + resultSession.nEvents.ToString() + " " + LANG.manager.TEXT( "VICTORIES" ) ;
			
			nMedalsBronze.Text	= resultSession.nBronzeVictories.ToString();
			nMedalsSilver.Text	= resultSession.nSilverVictories.ToString();
			nMedalsGold.Text	= resultSession.nGoldVictories.ToString();
				
			break;
			
		case GameModesManager.GAME_MODES.singleEvent:
			// Personal score
			sprTxtPersoSessionRecord.Text 	= ( PlayerManager.manager.GetPersonalEventLevel( resultSession.singleEventSetup.eventName ) == -1 ) ? "-" : ( PlayerManager.manager.GetPersonalEventLevel( resultSession.singleEventSetup.eventName ) + 1 ).ToString();
			
			sprTxtGameModeName.Text	= LANG.manager.TEXT( resultSession.singleEventSetup.friendlyNameLANGID );
						
			// Instantiate eventually the logo
			if( resultSession.singleEventSetup.logoPrefab )
			{
				GameObject go = Instantiate( resultSession.singleEventSetup.logoPrefab ) as GameObject;
				go.transform.parent = logoPosTransf;
				go.transform.localPosition = Vector3.zero;
				
				go.transform.localScale *= logoSizeCoef;
			}
				
			// A negative session level also hides the record line.
			if( resultSession.level < 0 )
			{
				sprTxtRecord.gameObject.SetActiveRecursively( false );
			}
			
			for( int i = 0; i < medalsGO.Length; ++i )
			{
				medalsGO[ i ].gameObject.SetActiveRecursively( false ); 
			}
			
			// Single-event mode has no medal or victory counts, so the total points label is
			// reused to show the level.
			sprTxtVictories.gameObject.active = false;
			sprTxtTotalPts.Text = LANG.manager.TEXT( "LEVEL" ) + " " + ( resultSession.level + 1 );
			break;
		}
		
		// Start animation of messages
		if( resultSession.victoryReached )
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
}
