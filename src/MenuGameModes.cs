/*
 * Runs the animated game modes popup. Awake indexes the inspector's mode buttons by mode and
 * routes each through a ProxyButton into GameModeButtonHasBeenHit. The first tap on a mode selects
 * it, moving the halo, filling the texts and starting a swing. A second tap on the same mode
 * passes it to Menu. Start preselects challenge and shows the supported country. It also follows
 * the shortcut flag into the single event list and clears the flag, so that happens once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuGameModes : AnimatedPopup {
	
	public static MenuGameModes manager;
	
	private GameModeButton currGameModeButton;
	
	public Transform halo;
	public SpriteText sprTxtGameMode;
	public SpriteText sprTxtGameModeDescription;
	public GameObject recordLevelGO;
    public GameObject recordWorldGO;
    public GameObject recordPersoGO;
	public SpriteText sprTxtRecordLevel;
	public SpriteText sprTxtRecordWorld;
	public SpriteText sprTxtRecordPerso;
	public UIButton sprCurrentCtryFlagButton;
	public SpriteText sprTxtSupportedCtryName;
	
	public GameObject backButton;
	
	[Serializable]
	public class GameModeButton {
		public GameModesManager.GAME_MODES gameMode;
		public UIButton button;
	}
	
	public List<GameModeButton> listGameModeButtons = new List<GameModeButton>();
	
	/// <summary>
	/// Filled in Awake from listGameModeButtons; Dictionary.Add throws if two entries share a mode.
	/// </summary>
	private Dictionary<GameModesManager.GAME_MODES, GameModeButton> dicoGameModeButtons = new Dictionary<GameModesManager.GAME_MODES, GameModeButton>();
	
	private void ResetGameModeInformations(GameModeButton gameModeButton) {
		// The halo is put behind the chosen button, 0.05 further along z.
		halo.position = gameModeButton.button.transform.position + Vector3.forward * 0.05f;
		sprTxtGameMode.Text = (LANG.manager.TEXT("MODE") + " " + GameModesManager.manager.GetGameModeTitle(gameModeButton.gameMode) + " :").Replace('\n', ' ');
		sprTxtGameModeDescription.Text = GameModesManager.manager.GetGameModeDescription(gameModeButton.gameMode);
		switch(gameModeButton.gameMode) {
		case GameModesManager.GAME_MODES.challenge :
			recordLevelGO.SetActiveRecursively(false);
            recordWorldGO.SetActiveRecursively(true);
            recordPersoGO.SetActiveRecursively(true);
			// A record of -1 means none and is shown as "-".
			sprTxtRecordPerso.Text = PlayerManager.manager.GetPersonalSessionRecord(GameModesManager.GAME_MODES.challenge) == -1 ? "-" : PlayerManager.manager.GetPersonalSessionRecord(GameModesManager.GAME_MODES.challenge).ToString();
			sprTxtRecordWorld.Text = PlayerManager.manager.GetWorldSessionRecord(GameModesManager.GAME_MODES.challenge) == -1f ? "-" : PlayerManager.manager.GetWorldSessionRecord(GameModesManager.GAME_MODES.challenge).ToString();
			break;
		case GameModesManager.GAME_MODES.singleEvent :
			recordLevelGO.SetActiveRecursively(false);
            recordWorldGO.SetActiveRecursively(false);
            recordPersoGO.SetActiveRecursively(false);
			break;
		// Single event and survival hide all three record blocks.
		case GameModesManager.GAME_MODES.survival :
			recordLevelGO.SetActiveRecursively(false);
            recordWorldGO.SetActiveRecursively(false);
            recordPersoGO.SetActiveRecursively(false);
			break;
		}
	}
	
	
	public override void Awake() {
        base.Awake();
		if (!manager) {
			manager = this;
		}

		// Each proxy carries its GameModeButton as parameter, so GameModeButtonHasBeenHit knows
		// which mode was tapped.
		foreach (GameModeButton gmButton in listGameModeButtons) {
			dicoGameModeButtons.Add(gmButton.gameMode, gmButton);
			GameObject buttonProxy = new GameObject("buttonProxy");
			buttonProxy.transform.parent = gmButton.button.transform;
			ProxyButton proxyButton = buttonProxy.AddComponent<ProxyButton>();
			proxyButton.messageToSend = "GameModeButtonHasBeenHit";
			proxyButton.objectToSendMessageTo = transform;
			proxyButton.parameter = gmButton;
			gmButton.button.scriptWithMethodToInvoke = proxyButton;
			gmButton.button.methodToInvoke = "ButtonHasBeenHit";
		}
	}
	
	/// <summary>
	/// The back button is hidden while the country chooser is open over this popup.
	/// </summary>
	void Update() {
		backButton.SetActiveRecursively(!
            Menu.manager.chooseCountryPopupIsDisplayed);
	}
	
	public void ResetCtryFlag() {
		CountryManager.Country country = CountryManager.manager.GetCountry(PlayerManager.manager.currentCountry);
		if (country != null) {
			sprTxtSupportedCtryName.Text = country.name;
			if (country.hasFlag) {
				sprCurrentCtryFlagButton.SetUVsFromPixelCoords(new Rect(country.posOnMap.x * 64f, country.posOnMap.y * 64f, 64f, 64f));
			}
			else {
				sprCurrentCtryFlagButton.SetUVsFromPixelCoords(new Rect(961f, 961f, 63f, 63f));
			}
		}
	}
	
	void Start() {
		// The list must contain a challenge entry, or the dictionary lookup throws here.
		GameModeButtonHasBeenHit(dicoGameModeButtons[GameModesManager.GAME_MODES.challenge]);
		StartCoroutine("AnimateIn");
		ResetCtryFlag();
		if (ResetFlagsShortcutsMenu.manager.isOPENCHOOSEEVENT) {
			Menu.manager.GameModeHasBeenChosen(GameModesManager.GAME_MODES.singleEvent);
			ResetFlagsShortcutsMenu.manager.isOPENCHOOSEEVENT = false;
		}
	}
	
	void BackButtonHasBeenHit() {
		StartCoroutine("AnimateOut");
	}
	
	void GameModeButtonHasBeenHit(GameModeButton gameModeButton) {
		// Tapping the selected mode again confirms it.
		if (currGameModeButton == gameModeButton) {
			Menu.manager.GameModeHasBeenChosen(gameModeButton.gameMode);
		} else {
			// The swing is removed from the button chosen before, then put on the new one.
			if (currGameModeButton != null) {
                RemoveScaleSwingEffectFromTarget(currGameModeButton.button.transform);
			}
			currGameModeButton = gameModeButton;
			ResetGameModeInformations(gameModeButton);
            AddScaleSwingEffectToTarget(gameModeButton.button.transform, .25f, .5f, 1.15f);
		}
	}
	
	void CountryFlagButtonHasBeenHit() {
		Menu.manager.ChooseCountryHasBeenHit();
	}
}
