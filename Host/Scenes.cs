// The host program's scenes (not part of the game): what Unity's scene files held, built in code. One
// builder per scene index of Enum.scene, holding just the objects the game's scripts look up or bind,
// with the inspector values they read. GUI sizes are in the design size 1024x768, z orders buttons above
// backgrounds and pop-ups above the game UI.
using System;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Holds one builder per scene plus helpers that create GUI objects. Register stores the host's
	/// options and hands each builder to Engine as a delegate, so a builder runs only when its
	/// scene loads and reads s_map and s_touch at that moment. Builders call Shared first because
	/// later steps look up its objects (DeckBuilder finds CommonLib by name). They also call
	/// Resources.Load on paths that exist only once Prefabs.Register has run.
	/// </summary>
	public static class Scenes
	{
		/// <summary>The map name the scenes' GridGenerator is authored with (the host's --map); null for the default.</summary>
		static string s_map;
		/// <summary>
		/// When true, GamePlay builds TouchInput instead of InputManager and mouse camera control,
		/// and Register picks TouchDeckBuilder for the deck builder scene.
		/// </summary>
		static bool s_touch;

		/// <summary>
		/// Program.Start calls this after Engine.Reset and before Prefabs.Register and
		/// Engine.LoadScene. Calling it again replaces both options and the registrations.
		/// </summary>
		public static void Register(bool touch, string map = null)
		{
			s_map = map;
			s_touch = touch;
			Engine.RegisterScene((int)Enum.scene.splash, Splash);
			Engine.RegisterScene((int)Enum.scene.menu, Menu);
			Engine.RegisterScene((int)Enum.scene.gamePlay, GamePlay);
			// The deck builder variant is fixed here, when the scene is registered, not when it
			// loads. Changing s_touch later without registering again switches GamePlay's input
			// but not this scene.
			Engine.RegisterScene((int)Enum.scene.deckBuilder, touch ? TouchDeckBuilder : DeckBuilder);
			Engine.RegisterScene((int)Enum.scene.missionSelection, MissionSelection);
			Engine.RegisterScene((int)Enum.scene.mapSelect, MapSelect);
			Engine.RegisterScene((int)Enum.scene.howToPlay, HowToPlayScreen);
			Engine.RegisterScene((int)Enum.scene.mapEditor, MapEditor);
		}

		// ---------------------------------------------------------------- helpers

		public static GameObject Obj(string name, Transform parent = null, params Type[] components)
		{
			// Components are added in the order given, after the parent is set, so each one is
			// attached to an object already in its place in the hierarchy.
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>A GUITexture at pixel inset x, y, w, h (design units) and depth z, with a placeholder texture.</summary>
		public static GUITexture Tex(string name, Transform parent, float x, float y, float w, float h, float z)
		{
			GameObject go = Obj(name, parent);
			// Only z is set in the position; it decides which GUI element is drawn and hit above
			// another. For example, a button at z 1 sits above a background at z 0.
			go.transform.position = new Vector3(0, 0, z);
			GUITexture t = go.AddComponent<GUITexture>();
			t.pixelInset = new Rect(x, y, w, h);
			// The placeholder is named after the object, so Program.Show prints a line such as
			// "texture Background ... Background". Sizes are truncated to whole pixels.
			t.texture = Placeholder(name, (int)w, (int)h);
			return t;
		}

		public static GUIText Text(string name, Transform parent, float x, float y, int fontSize, float z, string text = "")
		{
			GameObject go = Obj(name, parent);
			go.transform.position = new Vector3(0, 0, z);
			GUIText t = go.AddComponent<GUIText>();
			// Unlike Tex, the screen position goes in pixelOffset and the transform carries only
			// depth.
			t.pixelOffset = new Vector2(x, y);
			t.fontSize = fontSize;
			t.text = text;
			return t;
		}

		public static Texture2D Placeholder(string name, int w, int h)
		{
			// Builders pass zero sizes for elements they size elsewhere (the splash screen,
			// GameFlow), so width and height are clamped to at least 1. A 0x0 request gives a 1x1
			// texture.
			Texture2D t = new Texture2D(Math.Max(w, 1), Math.Max(h, 1));
			t.name = name;
			return t;
		}

		public static Camera MainCamera()
		{
			// GUILayer on the camera is what makes Unity's GUITextures and GUITexts render on it
			// and take hits.
			GameObject go = Obj("Main Camera", null, typeof(Camera), typeof(GUILayer));
			// The MainCamera tag is what Camera.main looks up; Program.ClickTile projects tile
			// positions through it.
			go.tag = "MainCamera";
			return go.camera;
		}

		/// <summary>The objects every screen shares: camera, CommonLib, AudioManager, LoadingBar.</summary>
		public static Camera Shared(string bgm = null)
		{
			// Every scene builder calls this, so each scene has exactly one camera, CommonLib,
			// AudioManager and LoadingBar.
			Camera cam = MainCamera();
			CommonLib lib = Obj("CommonLib").AddComponent<CommonLib>();
			lib.m_actualGameSize = new Vector2(1024, 768);
			lib.m_cardDeckStartPos = new Vector2(212, 0);
			lib.m_cardSize = new Vector2(116, 100);
			lib.m_cardBulletSize = new Vector2(60, 60);
			lib.m_superWeaponSize = new Vector2(60, 60);
			lib.m_shaderTransparent = Shader.Find("Transparent/Diffuse");
			lib.m_shaderOriginal = Shader.Find("Toon/Basic");
			// The same registered DefaultAura template serves as both spawn effects and as the
			// pre-effect of the die and summon-finish effects. A missing registration would leave
			// all four null.
			GameObject aura = (GameObject)Resources.Load("Particles/Prefab/DefaultAura");
			lib.m_PrePlayerSpawnEffect = aura;
			lib.m_PreNonPlayerSpawnEffect = aura;
			// A one-tile effect that shows the aura for 0.5 s before it finishes.
			lib.m_UnitDieEffect = new EffectStruct { m_Type = (int)Enum.EffectType.ONE_TILE, m_PreEffect = aura, m_PreTime = 0.5f };
			lib.m_UnitSummonFinishEffect = new EffectStruct { m_Type = (int)Enum.EffectType.ONE_TILE, m_PreEffect = aura, m_PreTime = 0.5f };
			// These resolve through Prefabs.Sound to registered sound objects under Sound/Effect/.
			lib.m_errorSoundPrefab = Prefabs.Sound("Error");
			lib.m_selectCardSoundPrefab = Prefabs.Sound("SelectCard");
			lib.m_upgradeCardSoundPrefab = Prefabs.Sound("UpgradeCard");
			lib.m_placeCardSoundPrefab = Prefabs.Sound("PlaceCard");

			AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
			// Splash, GamePlay and MapEditor pass no music, so m_bgm keeps whatever default
			// AudioManager gives it.
			if (bgm != null) audio.m_bgm = Prefabs.Bgm(bgm);

			LoadingBar bar = Obj("LoadingBar").AddComponent<LoadingBar>();
			bar.m_LoadingTextPosition = new Vector2(440, 400);
			bar.m_IntervalTime = 0.3f;
			// The loading text at z 21 sits just above the mask at z 20, and both sit above the
			// pop-ups (11–12) and game UI.
			Text("LoadingBar", bar.transform, 0, 0, 32, 21);
			// A full 1024x768 black sheet at 70% opacity that dims the screen behind the loading
			// text.
			Tex("LoadingMask", bar.transform, 0, 0, 1024, 768, 20).color = new Color(0, 0, 0, 0.7f);
			return cam;
		}

		public static InputManager Input(Camera cam)
		{
			// Mouse and GUI hit testing go through the shared camera. Inside this class this
			// method hides UnityEngine.Input, so builders calling Input(cam) get an InputManager.
			InputManager input = Obj("InputManager").AddComponent<InputManager>();
			input.m_uiCamera = cam;
			return input;
		}

		/// <summary>TouchInput, delivering the touches in place of InputManager.</summary>
		public static TouchInput Touches(Camera cam)
		{
			TouchInput input = Obj("TouchInput").AddComponent<TouchInput>();
			input.m_uiCamera = cam;
			return input;
		}

		/// <summary>A pop-up under PopUpManager: the object with its script and the named GUITexture children.</summary>
		public static T PopUp<T>(Transform manager, string name, params string[] children) where T : Component
		{
			// Pop-ups sit at z 11, above the PopUpMask at z 10 that GamePlay lays under them.
			GameObject go = Obj(name, manager);
			go.transform.position = new Vector3(0, 0, 11);
			// Every child starts as a 128x48 button at z 12; backgrounds and toggles are resized
			// and lowered afterwards with Inset.
			foreach (string child in children) Tex(child, go.transform, 0, 0, 128, 48, 12);
			// The script is attached last, after its named children already exist under it.
			return go.AddComponent<T>();
		}

		/// <summary>Gives a pop-up's child its authored size and depth (a background lies below its buttons).</summary>
		static void Inset(Component popUp, string child, float w, float h, float z)
		{
			// Find searches direct children only, so the child must be one named in the PopUp
			// call; otherwise t is null and the next line throws.
			Transform t = popUp.transform.Find(child);
			// Backgrounds get 11.5 here, between the pop-up's own 11 and its buttons at 12.
			t.position = new Vector3(0, 0, z);
			t.guiTexture.pixelInset = new Rect(0, 0, w, h);
		}

		// ---------------------------------------------------------------- scenes

		static void Splash()
		{
			Shared();
			// A zero-size inset gives a 1x1 placeholder; the pictures shown come from the splash
			// list below.
			GUITexture tex = Tex("SplashScreen", null, 0, 0, 0, 0, 1);
			SplashScreen splash = tex.gameObject.AddComponent<SplashScreen>();
			// Each entry takes 1 + 1.5 + 1 + 0.5 = 4 s of fades, hold and gap, so the two splashes
			// last 8 s of game time in all.
			splash.m_splashList = new System.Collections.Generic.List<SplashList> {
				new SplashList { splashTexture = Placeholder("splashTexture", 512, 256), textureWidth = 512, textureHeight = 256,
					fadeInTime = 1f, stayTime = 1.5f, fadeOutTime = 1f, waitNextTime = 0.5f },
				new SplashList { splashTexture = Placeholder("splashTexture", 400, 300), textureWidth = 400, textureHeight = 300,
					fadeInTime = 1f, stayTime = 1.5f, fadeOutTime = 1f, waitNextTime = 0.5f },
			};
		}

		static void Menu()
		{
			Camera cam = Shared("bgm_Menu");
			Input(cam);
			// An empty GUISkin is enough for the script's OnGUI drawing; Program.Show lists what
			// it draws.
			Obj("StartGameGUI").AddComponent<StartGameGUI>().gSkin = new GUISkin();
			GameObject root = Obj("StartGameUi");
			StartGameUi ui = root.AddComponent<StartGameUi>();
			ui.m_bottomPadding = 40;
			ui.m_backgroundTexture = Placeholder("m_backgroundTexture", 1024, 768);
			ui.m_foregroundTexture = Placeholder("m_foregroundTexture", 1024, 768);
			ui.m_AboutBtnTexture = Placeholder("m_AboutBtnTexture", 128, 48);
			ui.m_CampaignBtnTexture = Placeholder("m_CampaignBtnTexture", 128, 48);
			ui.m_Action2BtnTexture = Placeholder("m_Action2BtnTexture", 128, 48);
			// Depths 0, 0.1 and 1 keep the foreground over the background and the three buttons
			// over both.
			Tex("Background", root.transform, 0, 0, 1024, 768, 0);
			Tex("Foreground", root.transform, 0, 0, 1024, 768, 0.1f);
			Tex("BtnAbout", root.transform, 0, 0, 128, 48, 1);
			Tex("BtnCampaign", root.transform, 0, 0, 128, 48, 1);
			Tex("BtnAction2", root.transform, 0, 0, 128, 48, 1);
		}

		/// <summary>The match: board, players, hand, evo bar, timer, pop-ups, and the camera above the board.</summary>
		static void GamePlay()
		{
			Camera cam = Shared();
			// The camera stands above and in front of the board, pitched 65° down and turned 45°
			// about the vertical.
			cam.transform.position = new Vector3(0.02f, 0.15f, -0.05f);
			cam.transform.rotation = Quaternion.Euler(65, 45, 0);
			// In touch mode nothing moves the camera by mouse and no InputManager exists;
			// TouchInput takes its place.
			if (s_touch) Touches(cam);
			else { cam.gameObject.AddComponent<MouseCameraControl>(); Input(cam); }
			Obj("CameraController", null, typeof(CameraController));
			Obj("Cursor", null, typeof(Cursor));

			// GameFlow rides on a zero-size GUITexture at z -1, below every other element.
			Tex("GameFlow", null, 0, 0, 0, 0, -1).gameObject.AddComponent<GameFlow>();
			HexGrid grid = Obj("GridGenerator").AddComponent<HexGrid>();
			// Both the map name and its data file take the --map value, else "Map01".
			grid.mapName = grid.mapDataFileName = s_map ?? "Map01";
			// This is the same constant Prefabs uses to size each tile's hex collider, so tile hit
			// areas match the grid spacing.
			grid.HexSideLength = Prefabs.HexSide;
			// Needs Prefabs.Register to have run; otherwise Resources.Load finds nothing and the
			// grid gets no tile template.
			grid.HexTilePrefab = (GameObject)Resources.Load("Prefab/Tile/HexTile");
			Obj("PlayerManager", null, typeof(PlayerManager));
			Obj("CardManager", null, typeof(CardManager));
			Obj("EffectsManager", null, typeof(EffectsManager));
			Obj("GameAIManager", null, typeof(GameAIManager));
			Obj("MissionController", null, typeof(MissionController));

			Transform pops = Obj("PopUpManager", null, typeof(PopUpManager)).transform;
			// The full-screen mask at z 10 lies above the game UI (1–2.5) and below the pop-ups
			// (11 and up).
			Tex("PopUpMask", pops, 0, 0, 1024, 768, 10);
			DialogController dialog = PopUp<DialogController>(pops, "DialogController", "DialogBackground", "DialogBox", "CharLeft", "CharRight", "CharMid");
			dialog.gSkin = new GUISkin();
			OptionMenu options = PopUp<OptionMenu>(pops, "OptionMenu", "Optionbackground", "OptionBackButton", "OptionMainMenuButton", "OptionBGMToggleButton", "OptionSoundToggleButton");
			Inset(options, "Optionbackground", 420, 420, 11.5f);
			Inset(options, "OptionBGMToggleButton", 32, 32, 12);
			Inset(options, "OptionSoundToggleButton", 32, 32, 12);
			options.m_backgroundTexture = Placeholder("m_backgroundTexture", 420, 420);
			options.m_backButtonTexture = Placeholder("m_backButtonTexture", 128, 48);
			options.m_mainMenuButtonTexture = Placeholder("m_mainMenuButtonTexture", 128, 48);
			options.m_tickButtonTexture = Placeholder("m_tickButtonTexture", 32, 32);
			options.m_untickButtonTexture = Placeholder("m_untickButtonTexture", 32, 32);
			options.gameObject.AddComponent<AudioSoundEffect>().Sound = Prefabs.Sound("PopUp");
			ConfirmationPopUp confirmation = PopUp<ConfirmationPopUp>(pops, "ConfirmationPopUp", "ConfirmationBg", "ConfirmationBtnOk", "ConfirmationBtnCancel");
			Inset(confirmation, "ConfirmationBg", 400, 200, 11.5f);
			Text("ConfirmationText", confirmation.transform, 0, 0, 20, 11.6f);
			confirmation.m_backgroundTexture = Placeholder("m_backgroundTexture", 400, 200);
			confirmation.m_OkButtonTexture = Placeholder("m_OkButtonTexture", 128, 48);
			confirmation.m_CancelButtonTexture = Placeholder("m_CancelButtonTexture", 128, 48);
			confirmation.gameObject.AddComponent<AudioSoundEffect>().Sound = Prefabs.Sound("PopUp");
			EndGamePopWin win = PopUp<EndGamePopWin>(pops, "EndGamePopWin", "EndGameBackground", "EndGameNextButton", "EndGameRetryButton", "EndGameMainMenuButton",
				"EndGameScoreStar0", "EndGameScoreStar1", "EndGameScoreStar2");
			Inset(win, "EndGameBackground", 500, 450, 11.5f);
			for (int i = 0; i < 3; i++) Inset(win, "EndGameScoreStar" + i, 40, 40, 12);
			// Both rects are in design units of the 1024x768 layout, on one row 332 units apart.
			win.transform.Find("EndGameRetryButton").guiTexture.pixelInset = new Rect(282, 239, 128, 48);   // the script leaves these two where they are authored
			win.transform.Find("EndGameMainMenuButton").guiTexture.pixelInset = new Rect(614, 239, 128, 48);
			// Five score lines at z 12, level with the buttons and stars.
			for (int i = 0; i < 5; i++) Text("EndGameScore" + i, win.transform, 0, 0, 20, 12);
			win.m_backgroundTexture = Placeholder("m_backgroundTexture", 500, 450);
			win.m_nextButtonTexture = Placeholder("m_nextButtonTexture", 128, 48);
			win.m_retryButtonTexture = Placeholder("m_retryButtonTexture", 128, 48);
			win.m_starTexture = Placeholder("m_starTexture", 40, 40);
			EndGamePopLose lose = PopUp<EndGamePopLose>(pops, "EndGamePopLose", "EndGameBackground", "EndGameMainMenuButton", "EndGameRetryButton");
			Inset(lose, "EndGameBackground", 400, 300, 11.5f);
			Text("EndGameText", lose.transform, 0, 0, 20, 12);
			lose.m_backgroundTexture = Placeholder("m_backgroundTexture", 400, 300);
			lose.m_mainMenuButtonTexture = Placeholder("m_mainMenuButtonTexture", 128, 48);
			lose.m_retryButtonTexture = Placeholder("m_retryButtonTexture", 128, 48);

			GUITexture deck = Tex("CardDeckUi", null, 0, 0, 600, 40, 1);
			CardDeckUi deckUi = deck.gameObject.AddComponent<CardDeckUi>();
			// 212 matches the x of CommonLib's m_cardDeckStartPos set in Shared.
			deckUi.startPosition = 212;
			deckUi.m_deckBgTexture = Placeholder("m_deckBgTexture", 600, 40);
			deckUi.m_cancelButtonTexture = Placeholder("m_cancelButtonTexture", 96, 48);
			// One slot per hand card. Within a slot, depths rise from image (2.1) to half-black
			// mask (2.2), to the cover tagged cardSlot (2.3), to stars (2.4). The cancel button at
			// 2.5 tops them all.
			for (int i = 0; i < GlobalDefinition.maxHandSize; i++)
			{
				GameObject slot = Obj("CardSlot" + i, deck.transform);
				slot.transform.position = new Vector3(0, 0, 2);
				CardSlot cs = slot.AddComponent<CardSlot>();
				cs.slotIndex = i;
				cs.m_CardSlotCover = Placeholder("m_CardSlotCover", 116, 150);
				cs.m_FilledStar = Placeholder("m_FilledStar", 16, 16);
				Tex("CardSlotImage", slot.transform, 0, 0, 116, 100, 2.1f);
				Tex("CardSlotMask", slot.transform, 0, 0, 116, 100, 2.2f).color = new Color(0, 0, 0, 0.5f);
				// Setting the tag through the GUITexture tags the cover's GameObject, which is
				// what tag lookups see.
				Tex("CardSlotCover", slot.transform, 0, 0, 116, 150, 2.3f).tag = "cardSlot";
				for (int s = 0; s < 3; s++) Tex("CardSlotStar" + s, slot.transform, 0, 0, 16, 16, 2.4f);
			}
			Tex("CardDeckCancel", deck.transform, 0, 0, 96, 48, 2.5f);

			Transform evo = Obj("EvoBarUi").transform;
			// The bar's pieces stack by depth: background 1, fill 1.1, cover 1.2.
			evo.position = new Vector3(0, 0, 1);
			EvoBarUi evoBar = evo.gameObject.AddComponent<EvoBarUi>();
			evoBar.m_backgroundTexture = Placeholder("m_backgroundTexture", 80, 520);
			evoBar.m_fillTexture = Placeholder("m_fillTexture", 40, 280);
			evoBar.m_coverTexture = Placeholder("m_coverTexture", 50, 300);
			Tex("EvoBarBackground", evo, 0, 0, 80, 520, 1);
			Tex("EvoBarFill", evo, 0, 0, 40, 280, 1.1f);
			Tex("EvoBarCover", evo, 0, 0, 50, 300, 1.2f);

			Transform top = Obj("TopPart").transform;
			top.gameObject.AddComponent<TopPart>().m_backgroundTexture = Placeholder("m_backgroundTexture", 400, 60);
			Tex("background", top, 0, 0, 400, 60, 1);
			Tex("PauseGameButton", top, 0, 0, 40, 40, 1.5f).gameObject.AddComponent<PauseGameButton>().m_buttonTexture = Placeholder("m_buttonTexture", 40, 40);
			Text("GamePlayTimerUi", top, 0, 0, 24, 1.5f);

			// The objectives text sits at 1.5, between its background at 1.4 and its toggle button
			// at 1.6.
			GUIText objectivesText = Text("MissionObjectivesUI", null, 0, 0, 16, 1.5f);
			MissionObjectivesUI objectives = objectivesText.gameObject.AddComponent<MissionObjectivesUI>();
			objectives.m_ObjectivesButtonExpandTexture = Placeholder("m_ObjectivesButtonExpandTexture", 40, 40);
			objectives.m_ObjectivesButtonCollapsedTexture = Placeholder("m_ObjectivesButtonCollapsedTexture", 40, 40);
			objectives.m_ObjectivesBackgroundTexture = Placeholder("m_ObjectivesBackgroundTexture", 300, 120);
			Tex("MissionObjectivesBackground", objectivesText.transform, 0, 0, 300, 120, 1.4f);
			Tex("MissionObjectivesButton", objectivesText.transform, 0, 0, 40, 40, 1.6f);
		}

		/// <summary>The children a selection screen's UI finds: background, picture, prev/next/back/start, title and description.</summary>
		static void SelectionChildren(Transform root, string prefix, string picture)
		{
			// Children are named prefix plus role. For example, "mSelection" + "BtnStart" gives
			// "mSelectionBtnStart", the name Program's click command finds.
			Tex(prefix + "Bg", root, 0, 0, 1024, 768, 0);
			Tex(prefix + picture, root, 0, 0, 400, 300, 1);
			foreach (string button in new[] { "BtnPrev", "BtnNext" }) Tex(prefix + button, root, 0, 0, 64, 64, 2);
			foreach (string button in new[] { "BtnBack", "BtnStart" }) Tex(prefix + button, root, 0, 0, 128, 48, 2);
			Text(prefix + "MapSelect", root, 0, 0, 32, 1.5f);
			Text(prefix + "Description", root, 0, 0, 20, 1.5f);
		}

		static void MissionSelection()
		{
			// Shared returns the camera, which becomes the InputManager's UI camera.
			Input(Shared("bgm_Menu"));
			Obj("MissionSelectionCore").AddComponent<MissionSelectionCore>();
			GameObject root = Obj("MissionSelectionUi");
			MissionSelectionUi ui = root.AddComponent<MissionSelectionUi>();
			ui.m_backgroundTexture = Placeholder("m_backgroundTexture", 1024, 768);
			ui.m_backButtonTexture = Placeholder("m_backButtonTexture", 128, 48);
			ui.m_startButtonTexture = Placeholder("m_startButtonTexture", 128, 48);
			ui.m_prevButtonTexture = Placeholder("m_prevButtonTexture", 64, 64);
			ui.m_nextButtonTexture = Placeholder("m_nextButtonTexture", 64, 64);
			ui.m_missionLockedTexture = Placeholder("m_missionLockedTexture", 400, 300);
			SelectionChildren(root.transform, "mSelection", "MissionPic");
		}

		static void MapSelect()
		{
			Input(Shared("bgm_Menu"));
			Obj("MapSelectionCore").AddComponent<MapSelectionCore>();
			GameObject root = Obj("MapSelectionUi");
			MapSelectionUi ui = root.AddComponent<MapSelectionUi>();
			ui.m_backgroundTexture = Placeholder("m_backgroundTexture", 1024, 768);
			ui.m_backButtonTexture = Placeholder("m_backButtonTexture", 128, 48);
			ui.m_startButtonTexture = Placeholder("m_startButtonTexture", 128, 48);
			ui.m_prevButtonTexture = Placeholder("m_prevButtonTexture", 64, 64);
			ui.m_nextButtonTexture = Placeholder("m_nextButtonTexture", 64, 64);
			ui.m_missionLockedTexture = Placeholder("m_missionLockedTexture", 400, 300);
			SelectionChildren(root.transform, "QPlay", "MapPic");
		}

		static void HowToPlayScreen()
		{
			Input(Shared("bgm_Menu"));
			GameObject root = Obj("HowToPlay");
			HowToPlay how = root.AddComponent<HowToPlay>();
			how.m_backButtonTexture = Placeholder("m_backButtonTexture", 96, 40);
			how.m_nextButtonTexture = Placeholder("m_nextButtonTexture", 64, 40);
			how.m_prevButtonTexture = Placeholder("m_prevButtonTexture", 64, 40);
			how.m_howToTextureList = new System.Collections.Generic.List<Texture2D>();
			for (int i = 0; i < 3; i++) how.m_howToTextureList.Add(Placeholder("m_howToTextureList" + i, 1024, 768));
			Tex("HowToContent", root.transform, 0, 0, 1024, 768, 0);
			Tex("HowToBtnBack", root.transform, 0, 0, 96, 40, 1);
			Tex("HowToBtnNext", root.transform, 0, 0, 64, 40, 2);
			Tex("HowToBtnPrev", root.transform, 0, 0, 64, 40, 2);
		}

		static void DeckBuilder()
		{
			Input(Shared("bgm_Menu"));
			// Overrides the 116x100 hand-slot size from Shared with 96x128, the pixel inset
			// Prefabs gives each card. This only works because Shared has already created
			// CommonLib.
			GameObject.Find("CommonLib").GetComponent<CommonLib>().m_cardSize = new Vector2(96, 128);
			// Types 1 to 7 index Soldier through Healer in Prefabs' card class table, leaving out
			// 0 (the HQ) and 8 (the legendary weapon).
			Obj("DeckBuilderCore").AddComponent<DeckBuilderCore>().m_availableCardTypes = new[] { 1, 2, 3, 4, 5, 6, 7 };
			GameObject root = Obj("DeckBuilderUi");
			DeckBuilderUi ui = root.AddComponent<DeckBuilderUi>();
			ui.m_backgroundTexture = Placeholder("m_backgroundTexture", 1024, 768);
			ui.m_backButtonTexture = Placeholder("m_backButtonTexture", 128, 48);
			ui.m_startButtonTexture = Placeholder("m_startButtonTexture", 128, 48);
			ui.m_prevButtonTexture = Placeholder("m_prevButtonTexture", 64, 64);
			ui.m_nextButtonTexture = Placeholder("m_nextButtonTexture", 64, 64);
			ui.m_selectButtonTexture = Placeholder("m_selectButtonTexture", 128, 48);
			ui.m_selectedCardEmptyTexture = Placeholder("m_selectedCardEmptyTexture", 96, 128);
			ui.m_cardPicTexture = Placeholder("m_cardPicTexture", 192, 256);
			// In design units; DeckBuilderUi reads it as the start of the picked-cards row.
			ui.m_selectedCardStartPos = new Vector2(262, 200);
			Tex("DbuilderBg", root.transform, 0, 0, 1024, 768, 0);
			Tex("DbuilderCardSlot", root.transform, 0, 0, 192, 256, 1);
			Tex("DbuilderBtnPrev", root.transform, 0, 0, 64, 64, 2);
			Tex("DbuilderBtnNext", root.transform, 0, 0, 64, 64, 2);
			Tex("DbuilderBtnSelect", root.transform, 0, 0, 128, 48, 2);
			Tex("DbuilderBtnBack", root.transform, 0, 0, 128, 48, 2);
			Tex("DbuilderBtnStart", root.transform, 0, 0, 128, 48, 2);
			Text("DbuilderCardName", root.transform, 0, 0, 32, 1.5f);
			Text("DbuilderDescription", root.transform, 0, 0, 20, 1.5f);
			// The tip text is the only text this builder authors; the other texts start empty.
			Text("DbuilderSelectedCardsTips", root.transform, 0, 0, 20, 1.5f, "Pick five cards; click a picked card to put it back");
			Transform row = Obj("DbuilderSelectedCards", root.transform).transform;
			// One 96x128 slot per hand card, the same size as the override above.
			for (int i = 0; i < GlobalDefinition.maxHandSize; i++) Tex("DbuilderSlot" + i, row, 0, 0, 96, 128, 1);
		}

		/// <summary>
		/// The map editor: the map named by --map with its preset units, else (createEmptyMap clears the grid's
		/// map name) a blank board of 8 columns and 10 rows of the default tile; the camera straight above it.
		/// </summary>
		static void MapEditor()
		{
			Camera cam = Shared();
			// The camera looks straight down (90° pitch) from over the board.
			cam.transform.position = new Vector3(0.065f, 0.25f, 0.07f);
			cam.transform.rotation = Quaternion.Euler(90, 0, 0);
			MapEditorVars vars = Obj("MapInitialize").AddComponent<MapEditorVars>();
			// An empty board is made only when no --map was given. The grid below still gets
			// "Map01", which createEmptyMap then clears.
			vars.createEmptyMap = s_map == null;
			vars.mapRow = 10;
			vars.mapCol = 8;
			// Resolves to a registered tile template, so Prefabs.Register must have run.
			vars.defaultTile = (GameObject)Resources.Load("Prefab/Tile/Tile001");
			HexGrid grid = Obj("GridGenerator").AddComponent<HexGrid>();
			// Authored the same way as GamePlay's grid, so a named map loads with the same spacing
			// and tile template.
			grid.mapName = grid.mapDataFileName = s_map ?? "Map01";
			grid.HexSideLength = Prefabs.HexSide;
			grid.HexTilePrefab = (GameObject)Resources.Load("Prefab/Tile/HexTile");
			Obj("GUIButtonMapEditorScript", null, typeof(GUIButtonMapEditorScript));
		}

		/// <summary>The touch deck builder: a card per type above the hand row (cells 128 px from the left), and Play.
		/// ButtonScript switches on each object's touch (copies included).</summary>
		static void TouchDeckBuilder()
		{
			Touches(Shared("bgm_Menu"));
			// Seven cards, the same types and order as DeckBuilder's available types 1–7.
			string[] cards = { "SoldierCard", "JesterCard", "BerserkerCard", "LeaderCard", "TankerCard", "SniperCard", "HealerCard" };
			for (int i = 0; i < cards.Length; i++)
			{
				// x = 64 + 128·i places the cards edge to edge: card 0 at 64 and card 6 at 832,
				// ending at 960.
				GameObject card = Tex(cards[i], null, 64 + 128 * i, 400, 128, 160, 1).gameObject;
				card.AddComponent<TouchListener>();
				card.AddComponent<DeckBuildingCard>();
				card.AddComponent<ButtonScript>();
			}
			// Play sits at x 832, under the last card's column, 40 units above the bottom.
			GameObject play = Tex("Play", null, 832, 40, 128, 48, 1).gameObject;
			play.AddComponent<TouchListener>();
			play.AddComponent<ButtonScript>();
		}
	}
}
