// The engine's part: the scenes and prefabs that the Unity editor would hold, built in code with
// blank placeholders for art. The tests build their scenes through this class too.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each Build method is handed to Host.RegisterScene as a callback and runs when that scene is
/// loaded. Only BuildMenu creates GameManager, PlayerManager, AthleticEventsSetup and the other
/// shared managers. The event scenes build none of these, yet AthleticEvent.InitEvent reads them,
/// so the managers made in Menu must still be alive when an event scene loads.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each entry is a two-letter code, one space, then the name. BuildMenu cuts it at fixed
	/// positions (0–2 and from 3), so an entry whose code is not two letters would be split
	/// wrongly.
	/// </summary>
	public static readonly string[] countries = { "AR Argentina", "AU Australia", "BE Belgium", "BR Brazil", "CA Canada", "CN China", "DE Germany", "ES Spain", "FR France", "GB Great Britain", "IT Italy", "JP Japan", "US United States" };

	/// <summary>Registers Menu as scene 0, then one scene per event setup, named by its eventName.</summary>
	public static void Register()
	{
		// The scene names must equal the eventName of the setups built in BuildManagers, since
		// events look their setup up by that name.
		Host.RegisterScene("Menu", BuildMenu);
		Host.RegisterScene("BMX", BuildBMX);
		Host.RegisterScene("Boxe", BuildBoxe);
		Host.RegisterScene("Football", BuildFootball);
		// These asset keys must match the strings set in buttonWorldChallengeEnglishPrefabName and
		// buttonWorldChallengeFrenchPrefabName in BuildMenu.
		Host.RegisterAsset("BUTTON_WORLD_CHALLENGE_EN", ButtonPrefab("WorldChallengeEN"));
		Host.RegisterAsset("BUTTON_WORLD_CHALLENGE_FR", ButtonPrefab("WorldChallengeFR"));
	}

	// ---------------------------------------------------------------- helpers

	public static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		// With no parent the object stays at the scene root.
		if (parent) go.transform.parent = parent;
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		// A null parent gives a root object, which is how Manager places every manager.
		return Child(name, parent).AddComponent<T>();
	}

	/// <summary>Gives every unset GameObject or component field of c a blank child named as the field.</summary>
	public static T Fill<T>(T c) where T : Component
	{
		// Only public instance fields are visited; private and static ones are left as they are.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Skips strings, numbers, lists and arrays, because a GameObject[] is not assignable
			// to UnityEngine.Object. It also skips fields already set. That is why callers assign
			// array fields such as medalsGO themselves, before calling Fill.
			if (!typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || (f.GetValue(c) as UnityEngine.Object) != null) continue;
			GameObject go = Child(f.Name, c.transform);
			// For example, an unset SpriteText field sprTxtResult gets a child named
			// "sprTxtResult" carrying a SpriteText. Later lookups by that child name, as in Steps,
			// depend on this naming.
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, go);
			else if (f.FieldType == typeof(Transform)) f.SetValue(c, go.transform);
			else f.SetValue(c, go.AddComponent(f.FieldType));
		}
		return c;
	}

	public static UIButton Button(string name, Transform parent, MonoBehaviour script, string method)
	{
		// The tap handler is wired by method name as a string, so renaming a handler such as
		// PlayButtonHasBeenHit without changing the string here disconnects the button.
		UIButton b = Add<UIButton>(name, parent);
		b.scriptWithMethodToInvoke = script;
		b.methodToInvoke = method;
		return b;
	}

	static GameObject ButtonPrefab(string name)
	{
		GameObject p = Host.CreatePrefab(name);
		p.AddComponent<UIButton>();
		return p;
	}

	static GameObject Prefab<T>(string name) where T : Component
	{
		GameObject p = Host.CreatePrefab(name);
		p.AddComponent<T>();
		return p;
	}

	static MediaManager.Media Media(string name, GameObject prefab)
	{
		// The name is the key that GetMedia looks up, as in AthleticEvent's GetMedia("BOOSTER").
		MediaManager.Media m = new MediaManager.Media();
		m.name = name;
		m.prefab = prefab;
		return m;
	}

	static T Manager<T>(string name) where T : Component
	{
		// Managers sit at the root. AthleticEventsSetup.Awake keeps only the first instance and
		// destroys later duplicates.
		return Add<T>(name);
	}

	static AthleticEventsSetup.EventSetup Setup(string name, string langId, ScreenOrientation orientation, AthleticEventsSetup.RECORD_TYPE type, params float[] objectives)
	{
		AthleticEventsSetup.EventSetup s = new AthleticEventsSetup.EventSetup();
		s.eventName = name;
		s.friendlyNameLANGID = langId;
		s.screenOrientation = orientation;
		// The reduced orientation is set equal to the main one.
		s.reducedScreenOrientation = orientation;
		s.recordType = type;
		// These feed GetResult: 50 points for a beaten record, and 10 points per unit by which the
		// objective is beaten.
		s.recordBeatenPts = 50;
		s.bonusPtsPerUnit = 10;
		s.logoPrefab = Host.CreatePrefab("LOGO_" + name);
		s.levels = new List<AthleticEventsSetup.EventLevel>();
		// One level per objective, with rewards growing by level index. For BMX (objectives 10, 9,
		// 8 s), level 0 gives 100 points, 50 first-time points and 10 credits; level 2 gives 300,
		// 150 and 30. Finishing level 0 in 8.5 s yields a bonus of 1.5, so 15 bonus points, for a
		// total of 165 with first-time points. GetEventLevel clamps the index, so levels above 2
		// reuse the last objective.
		for (int i = 0; i < objectives.Length; i++)
		{
			AthleticEventsSetup.EventLevel l = new AthleticEventsSetup.EventLevel();
			l.objective = objectives[i];
			l.objectivePts = 100 * (i + 1);
			l.objectiveFirstTimePts = 50 * (i + 1);
			l.credits = 10 * (i + 1);
			s.levels.Add(l);
		}
		return s;
	}

	static GameModesManager.GameMode Mode(GameModesManager.GAME_MODES mode, string lang, int objectivePts, int objectiveVictories, params int[] nEvents)
	{
		GameModesManager.GameMode m = new GameModesManager.GameMode();
		m.gameMode = mode;
		m.modeTitleLANG = lang;
		// The description id is always the title id plus "_DESCR".
		m.modeDescrLANG = lang + "_DESCR";
		m.nEvents = nEvents;
		m.objectivePts = objectivePts;
		m.objectiveVictories = objectiveVictories;
		return m;
	}

	// ---------------------------------------------------------------- the managers (Menu scene)

	static AthleticEventsSetup BuildManagers()
	{
		GameManager gm = Manager<GameManager>("GameManager");
		gm.eventLoadingScreenHorizontalGOPrefab = LoadingScreenPrefab("LoadingH");
		gm.eventLoadingScreenVerticalGOPrefab = LoadingScreenPrefab("LoadingV");
		gm.eventResultScreenHorizontalGOPrefab = ResultScreenPrefab("ResultH");
		gm.eventResultScreenVerticalGOPrefab = ResultScreenPrefab("ResultV");
		gm.eventResultSessionScreenHorizontalGOPrefab = SessionScreenPrefab("SessionH");
		gm.eventResultSessionScreenVerticalGOPrefab = SessionScreenPrefab("SessionV");

		GameModesManager gmm = Manager<GameModesManager>("GameModesManager");
		// Challenge mode uses objectivePts 300 and objectiveVictories 2; the other two modes have
		// no objectives.
		gmm.listGameModes.Add(Mode(GameModesManager.GAME_MODES.challenge, "MODE_CHALLENGE", 300, 2, 1, 1, 1));
		gmm.listGameModes.Add(Mode(GameModesManager.GAME_MODES.singleEvent, "MODE_SINGLE_EVENT", 0, 0, 1));
		gmm.listGameModes.Add(Mode(GameModesManager.GAME_MODES.survival, "MODE_SURVIVAL", 0, 0, 1));

		AthleticEventsSetup aes = Manager<AthleticEventsSetup>("AthleticEventsSetup");
		// BMX is timed, so its objectives fall (10, 9, 8 s) as it gets harder. Boxe and Football
		// are counts whose objectives rise.
		aes.listEventSetups.Add(Setup("BMX", "EVENT_BMX", ScreenOrientation.LandscapeLeft, AthleticEventsSetup.RECORD_TYPE.time, 10, 9, 8));
		aes.listEventSetups.Add(Setup("Boxe", "EVENT_BOXE", ScreenOrientation.Portrait, AthleticEventsSetup.RECORD_TYPE.count, 5, 8, 10));
		aes.listEventSetups.Add(Setup("Football", "EVENT_FOOTBALL", ScreenOrientation.Portrait, AthleticEventsSetup.RECORD_TYPE.count, 10, 15, 20));

		Manager<PlayerManager>("PlayerManager");
		Manager<CreditsManager>("CreditsManager");
		Manager<SoundsManager>("SoundsManager");
		Manager<ResetFlagsShortcutsMenu>("ResetFlagsShortcutsMenu");
		Manager<LANG>("LANG");
		Manager<GameCenterCustomManager>("GameCenterCustomManager");
		Manager<AdManager>("AdManager");

		GlobalMediaManager gmed = Manager<GlobalMediaManager>("GlobalMediaManager");
		// The game asks for these by name; for example, AthleticEvent uses BOOSTER and BUBBLES.
		foreach (string n in new[] { "BRONZE_MEDAL", "SILVER_MEDAL", "GOLD_MEDAL", "BRONZE_MEDAL_ICON", "SILVER_MEDAL_ICON", "GOLD_MEDAL_ICON", "ACTION_FX1", "SUCCESS_FX1", "COTILLONS", "BLACK_BCKG", "BOOSTER", "BUBBLES" })
			gmed.listMedias.Add(Media(n, Host.CreatePrefab(n)));
		// Unlike the blank medias above, these prefabs carry a PackedSprite and a ScaleAndFadeOut.
		foreach (string n in new[] { "HIT1", "HIT2", "HIT3" })
		{
			GameObject hit = Prefab<PackedSprite>(n);
			hit.AddComponent<ScaleAndFadeOut>();
			gmed.listMedias.Add(Media(n, hit));
		}
		foreach (string n in new[] { "BIG_RESCALING_MESSAGE", "SMALL_RESCALING_MESSAGE" })
		{
			GameObject msg = Prefab<SpriteText>(n);
			msg.AddComponent<TextScaleFadeOut>();
			gmed.listMedias.Add(Media(n, msg));
		}
		gmed.listMedias.Add(Media("TEXT", Prefab<SpriteText>("TEXT")));
		// Each entry needs a real clip, since AthleticEvent.PlaySound passes GetMediaAudio(name)
		// straight to PlayOneShot.
		foreach (string n in new[] { "EVENT_VICTORY", "EVENT_FAIL", "SESSION_VICTORY", "SESSION_FAIL", "BOOSTER_IMPACT1", "BOOSTER_IMPACT2", "IMPACT2" })
		{
			GlobalMediaManager.MediaAudio a = new GlobalMediaManager.MediaAudio();
			a.name = n;
			a.clip = new AudioClip();
			a.clip.name = n;
			gmed.listMediasAudio.Add(a);
		}
		// BuildMenu needs this returned instance to build one single-event button per setup.
		return aes;
	}

	static GameObject LoadingScreenPrefab(string name)
	{
		GameObject p = Host.CreatePrefab(name);
		Fill(p.AddComponent<EventLoadingScreen>());
		return p;
	}

	/// <summary>A screen prefab with its sound and the three medals.</summary>
	static T ScreenPrefab<T>(string name, out GameObject[] medals) where T : MonoBehaviour
	{
		GameObject p = Host.CreatePrefab(name);
		p.AddComponent<AudioSource>();
		// The medals are created in bronze, silver, gold order, the same order as the 0, 1, 2
		// indices used for session victories.
		medals = new[] { Child("bronze", p.transform), Child("silver", p.transform), Child("gold", p.transform) };
		return p.AddComponent<T>();
	}

	static GameObject ResultScreenPrefab(string name)
	{
		EventResultsScreen ers = ScreenPrefab<EventResultsScreen>(name, out GameObject[] medals);
		GameObject p = ers.gameObject;
		// medalsGO must be assigned explicitly, because Fill skips array fields.
		ers.medalsGO = medals;
		Fill(ers);
		Child("background", p.transform).AddComponent<RescaleQuadToFitScreenSize>();
		// sprTxtEventName exists only after Fill has created it.
		ers.sprTxtEventName.gameObject.AddComponent<XPositionGUIElement>();
		ers.durationSwing = 0.1f;
		ers.durationPauseBetweenSwings = 0.1f;
		ers.coefScaleSwing = 1.2f;
		// The success list has a Bonus step that the fail list lacks. Steps therefore pairs
		// messages differently. On success: Result gets CountRecordBeatenPoints, ReachedObjective
		// gets CountObjectivePoints, Bonus gets CountBonusPoints, and TotalPts gets none. On fail,
		// TotalPts gets CountBonusPoints.
		ers.listGUIAnimsSuccess = Steps(ers.transform, "sprTxtSuccessFail", "sprTxtResult", "sprTxtReachedObjective", "sprTxtBonus", "sprTxtTotalPts");
		ers.listGUIAnimsFail = Steps(ers.transform, "sprTxtSuccessFail", "sprTxtResult", "sprTxtReachedObjective", "sprTxtTotalPts");
		return p;
	}

	/// <summary>One step a transform; the count-up messages go with the steps after the first.</summary>
	static List<EventResultsScreen.GUIAnimationEvent> Steps(Transform screen, params string[] names)
	{
		string[] messages = { "CountRecordBeatenPoints", "CountObjectivePoints", "CountBonusPoints" };
		List<EventResultsScreen.GUIAnimationEvent> steps = new List<EventResultsScreen.GUIAnimationEvent>();
		for (int i = 0; i < names.Length; i++)
		{
			EventResultsScreen.GUIAnimationEvent step = new EventResultsScreen.GUIAnimationEvent();
			// Transform.Find matches direct children by name, so Fill must already have made these
			// children. Otherwise a null is added.
			step.transforms.Add(screen.Find(names[i]));
			// Step 0 gets no message, and steps past the third message get none either.
			if (i > 0 && i <= messages.Length) step.msgName = messages[i - 1];
			steps.Add(step);
		}
		return steps;
	}

	static GameObject SessionScreenPrefab(string name)
	{
		EventSessionScreen ess = ScreenPrefab<EventSessionScreen>(name, out GameObject[] medals);
		GameObject p = ess.gameObject;
		ess.medalsGO = medals;
		Fill(ess);
		ess.coefScaleSwing = 1.2f;
		ess.durationSwing = 0.1f;
		// Home and Replay are wired to the session screen. The tour taps Home to return to Menu.
		Button("Home", p.transform, ess, "HomeButtonHasBeenHit");
		Button("Replay", p.transform, ess, "ReplayButtonHasBeenHit");
		return p;
	}

	// ---------------------------------------------------------------- Menu

	static void BuildMenu()
	{
		// The managers come first, so the setup list is already filled when SingleEventPrefab
		// iterates it.
		AthleticEventsSetup aes = BuildManagers();
		Manager<UIManager>("UIManager");
		Camera cam = Add<Camera>("Main Camera");
		// The MainCamera tag is what Camera.main looks for.
		cam.gameObject.tag = "MainCamera";

		AppSettings app = Manager<AppSettings>("AppSettings");
		app.urlOtherGames = "https://games.example.com/more";
		app.urlWorldChallenge = "https://games.example.com/world";

		CountryManager cm = Manager<CountryManager>("CountryManager");
		// Countries at even indices have flags, and map positions run eight to a row. France, at
		// index 8, gets a flag and position (0, 1); the United States, at index 12, gets (4, 1).
		for (int i = 0; i < countries.Length; i++)
		{
			CountryManager.Country c = new CountryManager.Country();
			c.code = countries[i].Substring(0, 2);
			c.name = countries[i].Substring(3);
			c.hasFlag = i % 2 == 0;
			c.posOnMap = new Vector2(i % 8, i / 8);
			cm.listCountries.Add(c);
		}

		StoreKitANDROIDCustomManager store = Manager<StoreKitANDROIDCustomManager>("StoreKit");
		// Six packs with chips of 100·i²: 100, 400, 900, 1600, 2500 and 3600.
		for (int i = 1; i <= 6; i++)
		{
			StoreKitANDROIDCustomManager.Pack pack = new StoreKitANDROIDCustomManager.Pack();
			pack.productId = "credits_pack_" + i;
			pack.chips = 100 * i * i;
			store.listPacks.Add(pack);
		}

		Menu menu = Add<Menu>("Menu");
		menu.gameObject.AddComponent<AudioSource>();
		Transform mt = menu.transform;
		menu.transfPosWorldChallenge = Child("posWorldChallenge", mt).transform;
		menu.buttonWorldChallengeEnglishPrefabName = "BUTTON_WORLD_CHALLENGE_EN";
		menu.buttonWorldChallengeFrenchPrefabName = "BUTTON_WORLD_CHALLENGE_FR";
		// Only Play is kept in a field; the other buttons are reachable only through their names.
		menu.buttonPlay = Button("Play", mt, menu, "PlayButtonHasBeenHit");
		Button("Options", mt, menu, "OptionsButtonHasBeenHit");
		Button("Market", mt, menu, "MarketButtonHasBeenHit");
		Button("Stats", mt, menu, "StatsButtonHasBeenHit");
		Button("MoreGames", mt, menu, "MoreGamesButtonHasBeenHit");
		Button("Help", mt, menu, "HelpHasBeenHit");
		Button("BuyCredits", mt, menu, "BuyCreditsHasBeenHit");
		Button("ChooseCountry", mt, menu, "ChooseCountryHasBeenHit");

		menu.menuGameModesGOPrefab = GameModesPrefab();
		menu.menuSingleEventGOPrefab = SingleEventPrefab(menu, aes);
		menu.menuOptionsGOPrefab = Host.CreatePrefab("Options");
		menu.menuHelpGOPrefab = Host.CreatePrefab("Help");
		menu.menuMarketGOPrefab = Host.CreatePrefab("Market");
		Fill(menu.menuMarketGOPrefab.AddComponent<MenuMarket>());
		menu.menuStatsGOPrefab = Host.CreatePrefab("Stats");
		Fill(menu.menuStatsGOPrefab.AddComponent<StatsCountriesPanel>());
		// The stats prefab holds two panels: the countries panel on its root and the general panel
		// on a "General" child.
		Fill(Child("General", menu.menuStatsGOPrefab.transform).AddComponent<StatsGeneralPanel>());
		menu.menuChooseCountryGOPrefab = ChooseCountryPrefab();
		menu.menuBuyCreditsANDROIDHORIZ_GOPrefab = BuyCreditsPrefab();
		menu.menuBuyCreditsIPHONEHORIZ_GOPrefab = Host.CreatePrefab("BuyCreditsIPHONE");
	}

	static GameObject GameModesPrefab()
	{
		GameObject p = Host.CreatePrefab("GameModes");
		MenuGameModes mgm = p.AddComponent<MenuGameModes>();
		foreach (GameModesManager.GAME_MODES mode in new[] { GameModesManager.GAME_MODES.challenge, GameModesManager.GAME_MODES.singleEvent, GameModesManager.GAME_MODES.survival })
		{
			MenuGameModes.GameModeButton b = new MenuGameModes.GameModeButton();
			b.gameMode = mode;
			// Buttons are named "Mode_" plus the enum name, e.g. "Mode_singleEvent", which is the
			// name the tour taps.
			b.button = Add<UIButton>("Mode_" + mode, p.transform);
			mgm.listGameModeButtons.Add(b);
		}
		mgm.sprCurrentCtryFlagButton = Button("Flag", p.transform, mgm, "CountryFlagButtonHasBeenHit");
		mgm.backButton = Button("Back", p.transform, mgm, "BackButtonHasBeenHit").gameObject;
		// Fill runs after the explicit assignments, so it only blanks the fields still unset.
		Fill(mgm);
		return p;
	}

	/// <summary>A UIButton per event, each with a ProxyButton that sends SingleEventHasBeenChosen with its setup.</summary>
	static GameObject SingleEventPrefab(Menu menu, AthleticEventsSetup aes)
	{
		GameObject p = Host.CreatePrefab("SingleEvent");
		foreach (AthleticEventsSetup.EventSetup setup in aes.listEventSetups)
		{
			// Each button is named by its setup's eventName, so the tour can tap "BMX". Adding a
			// setup in BuildManagers adds a button here.
			UIButton b = Add<UIButton>(setup.eventName, p.transform);
			ProxyButton proxy = Add<ProxyButton>("buttonProxy", b.transform);
			proxy.messageToSend = "SingleEventHasBeenChosen";
			proxy.objectToSendMessageTo = menu.transform;
			proxy.parameter = setup;
			b.scriptWithMethodToInvoke = proxy;
			b.methodToInvoke = "ButtonHasBeenHit";
		}
		return p;
	}

	static GameObject ChooseCountryPrefab()
	{
		GameObject p = Host.CreatePrefab("ChooseCountry");
		MenuChooseCountry mcc = p.AddComponent<MenuChooseCountry>();
		// List items carry "button", "label" and "flag" children; letters carry "label" and
		// "button".
		mcc.listCountriesItemPrefab = Host.CreatePrefab("CountryItem");
		mcc.listCountriesItemPrefab.AddComponent<UIListItemContainer>();
		Add<UIButton>("button", mcc.listCountriesItemPrefab.transform);
		Add<SpriteText>("label", mcc.listCountriesItemPrefab.transform);
		Add<PackedSprite>("flag", mcc.listCountriesItemPrefab.transform);
		mcc.letterPrefab = Host.CreatePrefab("Letter");
		Add<SpriteText>("label", mcc.letterPrefab.transform);
		Add<UIButton>("button", mcc.letterPrefab.transform);
		mcc.msgGOPrefab = Prefab<SpriteText>("Message");
		// Set to one unit on each axis.
		mcc.deltaPosLetters = new Vector2(1, 1);
		mcc.buttonOK = Button("OK", p.transform, mcc, "OkButtonHasBeenHit").gameObject;
		mcc.buttonCANCEL = Button("Cancel", p.transform, mcc, "CancelButtonHasBeenHit").gameObject;
		Fill(mcc);
		return p;
	}

	static GameObject BuyCreditsPrefab()
	{
		GameObject p = Host.CreatePrefab("BuyCreditsANDROID");
		MenuBuyCreditsANDROID shop = p.AddComponent<MenuBuyCreditsANDROID>();
		shop.messagePrefab = Prefab<SpriteText>("Message");
		shop.backButton = Button("Back", p.transform, shop, "BackButtonHasBeenHit").gameObject;
		// Six buttons, Credits1 to Credits6, with handlers named Credits1HasBeenHit to
		// Credits6HasBeenHit. Their count matches the six store packs.
		for (int i = 1; i <= 6; i++) Button("Credits" + i, p.transform, shop, "Credits" + i + "HasBeenHit");
		Fill(shop);
		return p;
	}

	// ---------------------------------------------------------------- the event scenes

	/// <summary>What every event scene holds: cameras, fly-in, UI, chrono, medias and background.</summary>
	static T BuildEvent<T>(string name, params MediaManager.Media[] medias) where T : AthleticEvent
	{
		// Unlike the shared managers, every event scene gets its own UI manager, cameras and
		// TimeManager.
		Manager<UIManager>("UIManager");
		Camera cam = Add<Camera>("Main Camera");
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 2, -10);
		Add<Camera>("CameraGUI").orthographicSize = 5;
		Manager<TimeManager>("TimeManager");

		MediaManager mm = Manager<MediaManager>("MediaManager");
		// Listed in the scene's MediaManager under "BACKGROUND". Once the medias are ready,
		// AthleticEvent.MediaManagerIsReady calls backgroundManager.InstantiateGFX.
		GameObject background = Host.CreatePrefab("BACKGROUND");
		Add<MeshRenderer>("quad", background.transform).sharedMaterial = new Material();
		mm.listMedias.Add(Media("BACKGROUND", background));
		mm.listMedias.AddRange(medias);

		BackgroundManager bm = Manager<BackgroundManager>("BackgroundManager");
		bm.movingCamera = cam;
		bm.cycleMaterial = true;
		bm.bckgCycleSpeed = new Vector2(0.01f, 0);

		// The fly-in camera starts higher and farther back, at (0, 10, −30), than the main camera
		// at (0, 2, −10). AthleticEvent.Start runs it for one second.
		CameraStartAnimation fly = Add<CameraStartAnimation>("CameraFlyIn");
		fly.gameObject.AddComponent<Camera>();
		fly.transform.position = new Vector3(0, 10, -30);
		fly.duration = 1;

		T ev = Add<T>(name + "Event");
		ev.gameObject.AddComponent<AudioSource>();
		// This must equal a setup name, because InitEvent passes the result of
		// GetEventSetup(eventName) straight to GetEventLevel.
		ev.eventName = name;
		ev.backgroundManager = bm;
		ev.cameraStartAnimation = fly;
		return ev;
	}

	static void BuildBMX()
	{
		GameObject riderBooster = Host.CreatePrefab("RIDER_BOOSTER");
		// The "Bubbles" child matches bullesParentName set below.
		Child("Bubbles", riderBooster.transform);
		BMXEvent ev = BuildEvent<BMXEvent>("BMX", Media("RIDER", Host.CreatePrefab("RIDER")), Media("RIDER_BOOSTER", riderBooster));
		ev.bullesParentName = "Bubbles";

		BMXVariables vars = Manager<BMXVariables>("BMXVariables");
		vars.eventName = "BMX";
		vars.nSetups = 1;
		// A single setup, read from the BMXVariables text resource.
		vars.setupXMLdefault = Resources.Load("BMXVariables") as TextAsset;

		ev.rider = Add<BMXRider>("Rider");
		ev.rider.gameObject.AddComponent<Rigidbody>();
		ev.environment = Manager<BMXEnvironmentManager>("Environment");
		ev.environment.objects = new[] { Child("Cloud", null).transform };
		ev.dinosaureManager = Manager<BMXDinosaureManager>("Dinosaures");
		ev.dinosaureManager.objects = new[] { Child("Dinosaure", null).transform };
		ev.objectsRecyclerManager = Manager<ObjectRecyclerManagement>("Recycler");
		// The recycler gets an empty array rather than a null.
		ev.objectsRecyclerManager.objects = new Transform[0];

		// The main camera follows the rider.
		ev.backgroundManager.movingCamera.gameObject.AddComponent<CameraFollowsTarget>().target = ev.rider.transform;

		TimeAndMetrics hud = Manager<TimeAndMetrics>("TimeAndMetrics");
		hud.perfTime = new[] { Add<SpriteText>("Chrono", hud.transform) };
		// Fill gives sprTxtAchieved and sprTxtObjective blank texts, so SetAchieved and
		// SetObjective have targets.
		Fill(Manager<AchievedVSObjective>("AchievedVSObjective"));
	}

	static void BuildBoxe()
	{
		// Boxe needs no medias beyond BACKGROUND.
		BuildEvent<BoxeEvent>("Boxe");
		Boxer boxer = Add<Boxer>("Boxer");
		boxer.glovePosAmpY = 1;
		boxer.gloveLeft = Add<PackedSprite>("GloveLeft", boxer.transform).transform;
		boxer.gloveLeft.position = new Vector3(-1, 0, 0);
		boxer.gloveRight = Add<PackedSprite>("GloveRight", boxer.transform).transform;
		boxer.gloveRight.position = new Vector3(1, 0, 0);
		boxer.ouch = Child("Ouch", boxer.transform).transform;
		// The "Ouch" object starts hidden.
		boxer.ouch.gameObject.active = false;

		BoxerOpponent opponent = Add<BoxerOpponent>("Opponent");
		// The opponent and its glove both start at z = 3, in front of the player's gloves at x =
		// ±1.
		opponent.transform.position = new Vector3(0, 0, 3);
		opponent.boxerHuman = boxer;
		opponent.glove = Child("Glove", opponent.transform).transform;
		opponent.glove.position = new Vector3(0, 0, 3);
		opponent.moveAmp = new Vector2(1, 3);
		opponent.timeBetween2Hits = 2;
	}

	static void BuildFootball()
	{
		BuildEvent<FootballEvent>("Football");
		FootballVariables vars = Manager<FootballVariables>("FootballVariables");
		vars.eventName = "Football";
		vars.nSetups = 1;
		vars.setupXMLdefault = Resources.Load("FootballVariables") as TextAsset;

		// These root objects carry the names listed in feetNames below.
		Child("FootLeft", null).transform.position = new Vector3(-0.5f, 0, 0);
		Child("FootRight", null).transform.position = new Vector3(0.5f, 0, 0);
		FootballRacket racket = Add<FootballRacket>("Racket");
		racket.gameObject.AddComponent<Rigidbody>();
		racket.capsuleCollider = racket.gameObject.AddComponent<CapsuleCollider>();
		racket.feetNames = new[] { "FootLeft", "FootRight" };
		racket.sprTxtScore = Add<SpriteText>("Score");
		racket.sprTxtMaxScore = Add<SpriteText>("MaxScore");
		foreach (SpriteText text in new[] { racket.sprTxtScore, racket.sprTxtMaxScore })
			text.gameObject.AddComponent<SpriteRescaleLoop>().disableAfterAnimation = true;

		GameObject ball = Child("Ball", null);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<CapsuleCollider>();
		// The ball starts 3 units up, at z = −0.5.
		ball.transform.position = new Vector3(0, 3, -0.5f);
	}
}
