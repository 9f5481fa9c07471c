// The Menu scene and its popups, driven as a player would: taps and frames.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the world, acts only through taps on named UIButtons and Host.Step frames, and
/// reads the result back from the singleton managers and from the popup components found in the
/// scene.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Counts live GameObjects whose name matches exactly, so a clone suffix such as "(Clone)" must
	/// be part of the argument; a result of 1 shows a popup or answer object exists once and has
	/// not been stacked.
	/// </summary>
	static int Count(string name)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == name);
	}

	/// <summary>
	/// Picks a country in the open picker with two taps: first the letter button whose Data is that
	/// char, which filters the list, then the list button whose Data is the Country with that code.
	/// A Host.Step follows each tap so the next lookup sees what that tap produced.
	/// </summary>
	static void Pick(char letter, string code)
	{
		World.Find<UIButton>(b => letter.Equals(b.Data)).Tap();
		Host.Step();
		World.Find<UIButton>(b => b.Data is CountryManager.Country c && c.code == code).Tap();
		Host.Step();
	}

	/// <summary>
	/// Reads each country list item's child named "label" in item order, so a whole filtered list
	/// can be compared at once, for example Canada and China after the letter C.
	/// </summary>
	static string[] Listed()
	{
		return World.Find<MenuChooseCountry>().scrollListCountries.items.Select(i => i.transform.Find("label").GetComponent<SpriteText>().Text).ToArray();
	}

	/// <summary>
	/// A button counts as highlighted only while it carries a SpriteRescaleLoop component.
	/// </summary>
	static bool Swings(string button) { return World.Find<UIButton>(button).GetComponent<SpriteRescaleLoop>() != null; }

	// ---------------------------------------------------------------- 1. Menu start

	[Fact]
	public void FirstRun_ForcesACountryChoice()
	{
		// Unlike the plain World.Start() used elsewhere, this start opens the picker on its own
		// and without a Cancel button, so a pick followed by OK is the only way out.
		World.Start(false);
		MenuChooseCountry picker = World.Find<MenuChooseCountry>();
		Assert.True(picker != null);
		Assert.True(World.Find<UIButton>("Cancel") == null);
		Assert.True(World.Find<UIButton>("WorldChallengeEN(Clone)") != null);
		Assert.True(Menu.manager.audio.isPlaying);

		World.Tap("OK"); // nothing chosen yet: OK does nothing
		Assert.True(World.Find<MenuChooseCountry>() != null);
		// Germany, Belgium and the rest are reached by letter first; here B, then the BE entry,
		// and OK then stores the code and closes the picker.
		Pick('B', "BE");
		World.Tap("OK");
		Assert.Equal("BE", PlayerManager.manager.currentCountry);
		Assert.True(World.Find<MenuChooseCountry>() == null);
	}

	[Fact]
	public void MenuLoad_FollowsOrientationLanguageSoundAndShortcut()
	{
		World.Start();
		Screen.orientation = ScreenOrientation.Portrait;
		LANG.manager.lang = LANG.LANGUAGE.french;
		SoundsManager.manager.isMusicON = false;
		ResetFlagsShortcutsMenu.manager.isOPENCHOOSEEVENT = true;
		// The managers are changed after the first start and then Menu is reloaded, so the checks
		// show what a fresh load does with them: portrait turns into LandscapeLeft, the French
		// world-challenge clone replaces the English one, music stays off, and the
		// isOPENCHOOSEEVENT shortcut opens the game modes popup with its event buttons and is then
		// cleared.
		Application.LoadLevel("Menu");
		Host.Step(2);

		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.True(World.Find<UIButton>("WorldChallengeFR(Clone)") != null);
		Assert.True(World.Find<UIButton>("WorldChallengeEN(Clone)") == null);
		Assert.False(Menu.manager.audio.isPlaying);
		Assert.True(World.Find<MenuGameModes>() != null);
		Assert.True(World.Find<UIButton>("BMX") != null);
		Assert.False(ResetFlagsShortcutsMenu.manager.isOPENCHOOSEEVENT);
		Assert.True(World.Find<MenuChooseCountry>() == null);
	}

	// ---------------------------------------------------------------- 2. Menu buttons

	[Fact]
	public void MenuButtons_OpenTheirPopup_ReplacingTheOlderCopy()
	{
		World.Start();
		// Each entry is button:popup prefab. The button is tapped twice, once through the found
		// button and once through World.Tap, yet exactly one clone must remain, so a second open
		// replaces the first. BuyCredits opens the Android prefab.
		foreach (string popup in new[] { "Play:GameModes", "Options:Options", "Market:Market", "Stats:Stats", "Help:Help", "BuyCredits:BuyCreditsANDROID" })
		{
			string[] p = popup.Split(':');
			World.Find<UIButton>(p[0]).Tap();
			World.Tap(p[0]);
			Assert.Equal(1, Count(p[1] + "(Clone)"));
		}
		// BuyCredits was opened last, so its flag is still set when the loop ends.
		Assert.True(Swings("Play"));
		Assert.True(Menu.manager.menuBuyCreditsIsDisplayed);
	}

	[Fact]
	public void AdPredicates_FollowThePopupsAndTheLoadingScreen()
	{
		World.Start();
		// On the bare menu only the main-menu ad is allowed; any popup such as Options swaps the
		// two predicates, and once the challenge's loading screen is up the other-menus ad is off
		// as well.
		Assert.True(Menu.manager.canDisplayMainMenuAd);
		Assert.False(Menu.manager.canDisplayOtherMenusAd);
		World.Tap("Options");
		Assert.False(Menu.manager.canDisplayMainMenuAd);
		Assert.True(Menu.manager.canDisplayOtherMenusAd);
		World.Tap("Play");
		World.Find<UIButton>("Mode_challenge").Tap(); // challenge is preselected: this starts it
		Assert.True(GameManager.manager.eventLoadingScreenIsDisplayed);
		Assert.False(Menu.manager.canDisplayOtherMenusAd);
	}

	[Fact]
	public void Music_StopPlayAndReset()
	{
		World.Start();
		// StopMusic and PlayMusic switch the menu audio directly, while ResetMusic follows
		// SoundsManager.isMusicON: false leaves it stopped and true plays it.
		Menu.manager.StopMusic();
		Assert.False(Menu.manager.audio.isPlaying);
		Menu.manager.PlayMusic();
		Assert.True(Menu.manager.audio.isPlaying);
		SoundsManager.manager.isMusicON = false;
		Menu.manager.ResetMusic();
		Assert.False(Menu.manager.audio.isPlaying);
		SoundsManager.manager.isMusicON = true;
		Menu.manager.ResetMusic();
		Assert.True(Menu.manager.audio.isPlaying);
	}

	// ---------------------------------------------------------------- 3. URLs

	[Fact]
	public void MoreGamesAndWorldChallenge_OpenTheirUrlsWithThePlayersParameters()
	{
		World.Start();
		World.Tap("MoreGames");
		World.Tap("WorldChallengeEN(Clone)");
		// Both URLs carry the player's country (FR after World.Start) and language, and the world
		// challenge adds an action parameter; Host.openedURLs keeps them in the order they were
		// opened.
		Assert.Equal(new[] { "https://games.example.com/more?country=FR&lang=english", "https://games.example.com/world?country=FR&lang=english&action=RESULTS" }, Host.openedURLs);
	}

	// ---------------------------------------------------------------- 4. Game modes popup

	[Fact]
	public void GameModes_FirstTapShowsAMode_SecondOpensIt()
	{
		World.Start();
		// A personal record of 1234 is set before the popup opens so the challenge panel has a
		// value to show.
		PlayerManager.manager.SetPersonalSessionRecord(GameModesManager.GAME_MODES.challenge, 1234);
		World.Tap("Play");
		MenuGameModes modes = World.Find<MenuGameModes>();

		// The first tap on a mode only shows its title and description, and single event has no
		// record panel; a second tap on the same mode opens it, showing the event buttons while
		// the modes popup stays open.
		World.Tap("Mode_singleEvent");
		Assert.Equal("Mode SINGLE EVENT :", modes.sprTxtGameMode.Text);
		Assert.Equal(LANG.manager.TEXT("MODE_SINGLE_EVENT_DESCR"), modes.sprTxtGameModeDescription.Text);
		Assert.False(modes.recordPersoGO.activeSelf);
		Assert.True(World.Find<UIButton>("BMX") == null);
		World.Tap("Mode_singleEvent");
		Assert.True(World.Find<UIButton>("BMX") != null);
		Assert.True(World.Find<MenuGameModes>() != null);

		// Two taps on survival still only show its description: no loading screen appears and the
		// popup stays.
		World.Tap("Mode_survival");
		World.Tap("Mode_survival");
		Assert.Equal("Mode SURVIVAL :", modes.sprTxtGameMode.Text);
		Assert.True(World.Find<MenuGameModes>() != null);
		Assert.True(World.Find<EventLoadingScreen>() == null);

		// Survival was the last choice, so this first tap only selects challenge, unlike the ad
		// test where challenge is preselected and one tap starts it. Both record panels show, the
		// personal 1234 and "-" for the world.
		World.Tap("Mode_challenge");
		Assert.Equal("Mode CHALLENGE :", modes.sprTxtGameMode.Text);
		Assert.True(modes.recordPersoGO.activeSelf && modes.recordWorldGO.activeSelf);
		Assert.Equal("1234", modes.sprTxtRecordPerso.Text);
		Assert.Equal("-", modes.sprTxtRecordWorld.Text);
		// The second tap sets currGameMode, opens the event loading screen and closes the popup.
		World.Tap("Mode_challenge");
		Assert.True(World.Find<EventLoadingScreen>() != null);
		Assert.Equal(GameModesManager.GAME_MODES.challenge, GameModesManager.manager.currGameMode);
		Assert.True(World.Find<MenuGameModes>() == null);
	}

	[Fact]
	public void GameModes_BackAnimatesOut()
	{
		World.Start();
		World.Tap("Play");
		// Right after Back the popup still exists but is scaled below 1; twenty frames later it is
		// gone.
		Host.Step(20);
		World.Tap("Back");
		MenuGameModes modes = World.Find<MenuGameModes>();
		Assert.True(modes != null && modes.transform.localScale.x < 1f);
		Host.Step(20);
		Assert.True(World.Find<MenuGameModes>() == null);
	}

	[Fact]
	public void GameModes_FlagOpensThePicker_BackHiddenWhileItIsOpen()
	{
		World.Start();
		World.Tap("Play");
		// The back button is captured before the picker opens, because the check needs it while
		// the picker is open: it is hidden then and shown again one frame after Cancel.
		GameObject back = World.Find<MenuGameModes>().backButton;
		World.Tap("Flag");
		Host.Step();
		Assert.True(World.Find<MenuChooseCountry>() != null);
		Assert.False(back.activeSelf);
		World.Tap("Cancel");
		Host.Step();
		Assert.True(back.activeSelf);
	}

	[Fact]
	public void GameModes_OnlyTheLastChosenButtonSwings()
	{
		World.Start();
		World.Tap("Play");
		// Three modes are chosen in turn, and only the last one keeps its swing.
		World.Tap("Mode_survival");
		World.Tap("Mode_challenge");
		World.Tap("Mode_singleEvent");
		Assert.False(Swings("Mode_challenge"));
		Assert.False(Swings("Mode_survival"));
		Assert.True(Swings("Mode_singleEvent"));
	}

	// ---------------------------------------------------------------- 5. Country picker

	[Fact]
	public void CountryPicker_LettersFilterTheList_APickShowsNameAndFlag()
	{
		World.Start();
		World.Tap("ChooseCountry");
		// Letter buttons are the UIButtons whose Data is a char, concatenated in the order
		// FindObjectsOfType returns them; the list first shows the A countries.
		string letters = string.Concat(UnityEngine.Object.FindObjectsOfType(typeof(UIButton)).Select(b => ((UIButton)b).Data).OfType<char>());
		Assert.Equal("ABCDEFGHIJKLMNOPQRSTUVZ", letters);
		Assert.Equal(new[] { "Argentina", "Australia" }, Listed());

		MenuChooseCountry picker = World.Find<MenuChooseCountry>();
		// Picking CA filters the list to C and shows Canada's name and its flag's uvRect; picking
		// CN afterwards changes only the selection, since the list stays on C.
		Pick('C', "CA");
		Assert.Equal(new[] { "Canada", "China" }, Listed());
		Assert.Equal("Canada", picker.sprTxtYourCountryName.Text);
		Assert.Equal(new Rect(256, 0, 64, 64), picker.sprYourCountryFlag.uvRect);
		Pick('C', "CN");
		Assert.Equal("China", picker.sprTxtYourCountryName.Text);
		Assert.Equal(new Rect(961, 961, 63, 63), picker.sprYourCountryFlag.uvRect);
	}

	[Fact]
	public void CountryPicker_OkSavesAndRefreshesTheOpenPanels()
	{
		World.Start();
		World.Tap("Stats");
		World.Tap("Play");
		World.Tap("Flag");
		// Germany is found under G although its code is DE, so the letter follows the shown name.
		// The picker is opened from Flag while Stats is open too, and OK updates the name in game
		// modes, its flag button's uvRect and both stats panels.
		Pick('G', "DE");
		World.Tap("OK");
		Assert.Equal("DE", PlayerManager.manager.currentCountry);
		Assert.True(World.Find<MenuChooseCountry>() == null);
		Assert.Equal("Germany", World.Find<MenuGameModes>().sprTxtSupportedCtryName.Text);
		Assert.Equal(new Rect(384, 0, 64, 64), World.Find<MenuGameModes>().sprCurrentCtryFlagButton.uvRect);
		Assert.Equal("Germany", World.Find<StatsCountriesPanel>().sprTxtCountryName.Text);
		Assert.Equal("Germany", World.Find<StatsGeneralPanel>().sprTxtCountryName.Text);

		// After a relaunch the country is still DE and the picker does not reopen, so the choice
		// was stored.
		World.Relaunch();
		Assert.Equal("DE", PlayerManager.manager.currentCountry);
		Assert.True(World.Find<MenuChooseCountry>() == null);
	}

	[Fact]
	public void CountryPicker_AnEleventhNewCountryIsRefused_AnOldOneIsNot()
	{
		World.Start();
		// Nine codes set after the starting FR give ten supported countries, so IT would be an
		// eleventh: it is refused with a message, GB stays current and the picker stays open.
		foreach (string code in new[] { "AR", "AU", "BE", "BR", "CA", "CN", "DE", "ES", "GB" })
			PlayerManager.manager.currentCountry = code;
		World.Tap("ChooseCountry");
		Pick('I', "IT");
		World.Tap("OK");
		SpriteText msg = World.Find<SpriteText>("Message(Clone)");
		Assert.Equal(LANG.manager.TEXT("YOU_CANT_SUPPORT_MORE_THAN_COUNTRIES"), msg.Text);
		Assert.Equal("GB", PlayerManager.manager.currentCountry);
		Assert.True(World.Find<MenuChooseCountry>() != null);
		// The refusal message lasts between 195 and 205 frames.
		Host.Step(195);
		Assert.True(msg != null);
		Host.Step(10);
		Assert.True(msg == null);

		// Argentina is already among the ten, so choosing it again is accepted and closes the
		// picker.
		Pick('A', "AR");
		World.Tap("OK");
		Assert.Equal("AR", PlayerManager.manager.currentCountry);
		Assert.True(World.Find<MenuChooseCountry>() == null);
	}

	[Fact]
	public void CountryPicker_CancelClosesWithoutSaving()
	{
		World.Start();
		World.Tap("ChooseCountry");
		Pick('J', "JP");
		World.Tap("Cancel");
		Assert.True(World.Find<MenuChooseCountry>() == null);
		Assert.Equal("FR", PlayerManager.manager.currentCountry);
	}

	// ---------------------------------------------------------------- 6. Buy credits (Android)

	[Fact]
	public void BuyCredits_APaidPackAddsItsChipsEverywhereAndTurnsAdsOff()
	{
		World.Start();
		World.Tap("Market");
		World.Tap("BuyCredits");
		// The next purchase answer is primed as paid. While that answer is pending the shop hides
		// its back button; one frame later Credits2's 400 chips reach CreditsManager, both credit
		// labels and the formatted message, ads are turned off and back returns.
		IABAndroid.AnswerNextPurchasePaid();
		World.Find<UIButton>("Credits2").Tap();
		MenuBuyCreditsANDROID shop = World.Find<MenuBuyCreditsANDROID>();
		Assert.False(shop.backButton.activeSelf);
		Host.Step();
		Assert.Equal(400, CreditsManager.manager.credits);
		Assert.Equal("400", shop.sprTxtCredits.Text);
		Assert.Equal("400", World.Find<MenuMarket>().sprTxtCredits.Text);
		Assert.Equal(string.Format(LANG.manager.TEXT("CHIPS_ADDED_SUCCESS"), 400), World.Find<SpriteText>("Message(Clone)").Text);
		Assert.False(AdManager.manager.adsOn);
		Assert.True(shop.backButton.activeSelf);
	}

	[Fact]
	public void BuyCredits_UnpaidShowsTheError_OnePurchaseAtATime_BackCloses()
	{
		World.Start();
		World.Tap("BuyCredits");
		// Without a primed answer the purchase fails. A second tap while the first is waiting
		// leaves one answer object and one message.
		World.Find<UIButton>("Credits1").Tap();
		World.Find<UIButton>("Credits3").Tap(); // while waiting: starts nothing
		Assert.Equal(1, Count("IABAndroidAnswer"));
		Assert.Equal(1, Count("Message(Clone)"));
		Host.Step();
		SpriteText msg = World.Find<SpriteText>("Message(Clone)");
		Assert.Equal(LANG.manager.TEXT("ERROR_TRY_LATER"), msg.Text);
		Assert.Equal(0, CreditsManager.manager.credits);
		Assert.True(AdManager.manager.adsOn);

		World.Find<UIButton>("Credits3").Tap(); // the message still blocks
		Assert.Equal(0, Count("IABAndroidAnswer"));
		// After 155 frames the error message is gone, and only then can a new purchase start.
		Host.Step(155);
		Assert.True(msg == null);
		World.Find<UIButton>("Credits3").Tap();
		Assert.Equal(1, Count("IABAndroidAnswer"));
		Host.Step();

		// Back closes the shop and clears menuBuyCreditsIsDisplayed.
		World.Tap("Back");
		Assert.True(World.Find<MenuBuyCreditsANDROID>() == null);
		Assert.False(Menu.manager.menuBuyCreditsIsDisplayed);
	}
}
