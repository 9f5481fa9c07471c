/*
 * Runs the main menu screen. Start fixes the orientation, builds the language-specific world
 * challenge button and syncs the music. It can then open the country chooser, or the game modes
 * popup when the shortcut flag is set. Each popup is instantiated from a prefab and kept in its
 * own field. Opening the same popup again destroys the earlier copy first, so each field tracks at
 * most one instance. Other menus reach this object through the static manager to report choices,
 * such as a game mode or a single event. They also read the bool properties, which decide whether
 * ads may show.
 */
using System;

using UnityEngine;

public class Menu : MonoBehaviour {

	public static Menu manager;
    public Transform transfPosWorldChallenge;
    public string buttonWorldChallengeFrenchPrefabName;
    public string buttonWorldChallengeEnglishPrefabName;
    private UIButton buttonWorldChallenge;
    public UIButton buttonPlay;
	public GameObject menuGameModesGOPrefab;
	private GameObject menuGameModesGO;
	public GameObject menuSingleEventGOPrefab;
	private GameObject menuSingleEventGO;
	public GameObject menuOptionsGOPrefab;
	private GameObject menuOptionsGO;
	public GameObject menuHelpGOPrefab;
	private GameObject menuHelpGO;
	public GameObject menuMarketGOPrefab;
	private GameObject menuMarketGO;
	public GameObject menuStatsGOPrefab;
	private GameObject menuStatsGO;
	public GameObject menuChooseCountryGOPrefab;
	private GameObject menuChooseCountryGO;
    public GameObject menuBuyCreditsIPHONEHORIZ_GOPrefab;
    public GameObject menuBuyCreditsANDROIDHORIZ_GOPrefab;
    private GameObject menuBuyCreditsGO;

	
	/// <summary>
	/// A GameObject converts to true only while it exists, so this and the next property report
	/// whether that popup is currently open.
	/// </summary>
	public Boolean menuBuyCreditsIsDisplayed {
		get {
			return menuBuyCreditsGO;
		}
	}
	
	public Boolean chooseCountryPopupIsDisplayed {
		get {
			return menuChooseCountryGO;
		}
	}
	
	/// <summary>
	/// True only when none of the six listed popups is open and no event loading screen is showing.
	/// </summary>
	public Boolean canDisplayMainMenuAd {
		get {
            return (!menuGameModesGO && !menuOptionsGO && !menuMarketGO && !menuStatsGO && !menuChooseCountryGO && !menuHelpGO && !GameManager.manager.eventLoadingScreenIsDisplayed);
		}
	}

	/// <summary>
	/// True when at least one listed popup is open, no iPhone buy-credits menu exists and no event
	/// loading screen is showing; the single event and buy-credits fields are not checked here.
	/// </summary>
	public Boolean canDisplayOtherMenusAd {
		get {
            return ((menuGameModesGO || menuOptionsGO || menuMarketGO || menuStatsGO || menuChooseCountryGO || menuHelpGO) && !MenuBuyCreditsIPHONE.manager && !GameManager.manager.eventLoadingScreenIsDisplayed);
		}
	}

	/// <summary>
	/// The first instance becomes the static manager; a later instance leaves it unchanged.
	/// </summary>
	void Awake() {
		if (!manager) {
			manager = this;
		}
    }

    /// <summary>
    /// French loads the French prefab and every other language loads the English one; the button
    /// then calls WorldChallengeButtonHasBeenHit on this script by name.
    /// </summary>
    private void InstantiateWorldChallengeButton() {
        GameObject buttonWorldChallengeGO;
        switch(LANG.manager.lang)
        {
        case LANG.LANGUAGE.french:
            buttonWorldChallengeGO = Instantiate(Resources.Load(buttonWorldChallengeFrenchPrefabName)) as GameObject;
            break;
        default:
            buttonWorldChallengeGO = Instantiate(Resources.Load(buttonWorldChallengeEnglishPrefabName)) as GameObject;
            break;
        }

        buttonWorldChallengeGO.transform.parent = transform;
        buttonWorldChallengeGO.transform.position = transfPosWorldChallenge.position;
        buttonWorldChallenge = buttonWorldChallengeGO.GetComponent<UIButton>();
        buttonWorldChallenge.methodToInvoke = "WorldChallengeButtonHasBeenHit";
        buttonWorldChallenge.scriptWithMethodToInvoke = this;
    }

	void Start() {
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        InstantiateWorldChallengeButton();
		ResetMusic();
		// With no country stored yet, the chooser opens at once.
		if (String.IsNullOrEmpty(PlayerManager.manager.currentCountry)) {
			manager.ChooseCountryHasBeenHit();
		}
		// The shortcut flag skips straight to the game modes popup, whose own Start goes on to the
		// single event list.
		if (ResetFlagsShortcutsMenu.manager.isOPENCHOOSEEVENT) {
			PlayButtonHasBeenHit();
		}
	}
	
	void Update() {
	}
	
	private void PlayButtonHasBeenHit() {
		if (menuGameModesGO) {
			Destroy(menuGameModesGO);
		}
		menuGameModesGO = Instantiate(menuGameModesGOPrefab) as GameObject;
        // The play button swings twice: 0.25 s pause, 0.5 s per swing, up to 1.15 times its scale.
        AddScaleSwingEffectToTarget(buttonPlay.transform, .25f, .5f, 1.15f);
    }

	private void OptionsButtonHasBeenHit() {
		if (menuOptionsGO) {
			Destroy(menuOptionsGO);
		}
		menuOptionsGO = Instantiate(menuOptionsGOPrefab) as GameObject;
	}
	
	private void MarketButtonHasBeenHit() {
		if (menuMarketGO) {
			Destroy(menuMarketGO);
		}
		menuMarketGO = Instantiate(menuMarketGOPrefab) as GameObject;
	}
	
	private void StatsButtonHasBeenHit() {
		if (menuStatsGO) {
			Destroy(menuStatsGO);
		}
		menuStatsGO = Instantiate(menuStatsGOPrefab) as GameObject;
	}

    private void MoreGamesButtonHasBeenHit()
    {
        Application.OpenURL(AppSettings.manager.urlOtherGames + AppSettings.manager.moreGamesParametersString);
    }

    private void WorldChallengeButtonHasBeenHit()
    {
        Application.OpenURL(AppSettings.manager.urlWorldChallenge + AppSettings.manager.commonParametersString + "&action=RESULTS");
    }
	
	/// <summary>
	/// Closes the game modes popup before the session starts, so it does not stay over the event.
	/// </summary>
	public void SingleEventHasBeenChosen(AthleticEventsSetup.EventSetup eventSetup) {
		Destroy(menuGameModesGO);
		GameManager.manager.StartSingleEventSession(eventSetup, 0);
	}
	
	public void GameModeHasBeenChosen(GameModesManager.GAME_MODES gameMode) {
		// Challenge closes the modes popup and starts a session; single event opens its list over
		// the modes popup; survival does nothing.
		switch(gameMode) {
		case GameModesManager.GAME_MODES.challenge :
			Destroy(menuGameModesGO);
			GameManager.manager.StartChallengeSession();
			break;
		case GameModesManager.GAME_MODES.singleEvent :
			if (menuSingleEventGO) {
				Destroy(menuSingleEventGO);
			}
			menuSingleEventGO = Instantiate(menuSingleEventGOPrefab) as GameObject;
			break;
		case GameModesManager.GAME_MODES.survival :
			break;
		}
	}
	
	public void ChooseCountryHasBeenHit() {
		if (menuChooseCountryGO) {
			Destroy(menuChooseCountryGO);
		}
		menuChooseCountryGO = Instantiate(menuChooseCountryGOPrefab) as GameObject;
	}
	
	public void HelpHasBeenHit() {
		Destroy(menuHelpGO);
		menuHelpGO = Instantiate(menuHelpGOPrefab) as GameObject;
	}
	
	public void BuyCreditsHasBeenHit() {
		if (menuBuyCreditsGO) {
			Destroy(menuBuyCreditsGO);
		}
        menuBuyCreditsGO = Instantiate(menuBuyCreditsANDROIDHORIZ_GOPrefab) as GameObject;
	}
	
	public void StopMusic() {
		audio.Stop();
	}
	
	public void PlayMusic() {
		audio.Play();
	}
	
	/// <summary>
	/// Matches the audio source to the sound settings; Start calls it so the menu opens in the
	/// right state.
	/// </summary>
	public void ResetMusic() {
		if (SoundsManager.manager.isMusicON) {
			PlayMusic();
		}
		else {
			StopMusic();
		}
	}
	
    /// <summary>
    /// An existing loop on the target is removed first, so a target never carries two
    /// SpriteRescaleLoop components from this method.
    /// </summary>
    public void AddScaleSwingEffectToTarget(Transform target, float pauseDuration, float swingDuration, float scaleCoef)
    {
        RemoveScaleSwingEffectFromTarget(target);
        SpriteRescaleLoop spriteRescale = target.gameObject.AddComponent<SpriteRescaleLoop>();
        spriteRescale.durationPause = pauseDuration;
        spriteRescale.durationAnimLoop = swingDuration;
        spriteRescale.targetScaleCoef = scaleCoef;
        spriteRescale.nSwings = 2;
    }
    
    public void RemoveScaleSwingEffectFromTarget(Transform target)
    {
        SpriteRescaleLoop spriteRescale = target.GetComponent<SpriteRescaleLoop>();
        if (spriteRescale)
        {
            Destroy(spriteRescale);
        }
    }
}
