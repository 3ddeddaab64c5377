// The host program's scenes (not part of the game): what Unity's scene files held, built in code. One
// builder per scene index of Enum.scene, holding just the objects the game's scripts look up or bind,
// with the inspector values they read. GUI sizes are in the design size 1024x768, z orders buttons above
// backgrounds and pop-ups above the game UI.
using System;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static void Register(bool touch)
		{
			Engine.RegisterScene((int)Enum.scene.splash, Splash);
			Engine.RegisterScene((int)Enum.scene.menu, Menu);
			Engine.RegisterScene((int)Enum.scene.deckBuilder, DeckBuilder);
			Engine.RegisterScene((int)Enum.scene.missionSelection, MissionSelection);
			Engine.RegisterScene((int)Enum.scene.mapSelect, MapSelect);
			Engine.RegisterScene((int)Enum.scene.howToPlay, HowToPlayScreen);
		}

		// ---------------------------------------------------------------- helpers

		public static GameObject Obj(string name, Transform parent = null, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>A GUITexture at pixel inset x, y, w, h (design units) and depth z, with a placeholder texture.</summary>
		public static GUITexture Tex(string name, Transform parent, float x, float y, float w, float h, float z)
		{
			GameObject go = Obj(name, parent);
			go.transform.position = new Vector3(0, 0, z);
			GUITexture t = go.AddComponent<GUITexture>();
			t.pixelInset = new Rect(x, y, w, h);
			t.texture = Placeholder(name, (int)w, (int)h);
			return t;
		}

		public static GUIText Text(string name, Transform parent, float x, float y, int fontSize, float z, string text = "")
		{
			GameObject go = Obj(name, parent);
			go.transform.position = new Vector3(0, 0, z);
			GUIText t = go.AddComponent<GUIText>();
			t.pixelOffset = new Vector2(x, y);
			t.fontSize = fontSize;
			t.text = text;
			return t;
		}

		public static Texture2D Placeholder(string name, int w, int h)
		{
			Texture2D t = new Texture2D(Math.Max(w, 1), Math.Max(h, 1));
			t.name = name;
			return t;
		}

		public static Camera MainCamera()
		{
			GameObject go = Obj("Main Camera", null, typeof(Camera), typeof(GUILayer));
			go.tag = "MainCamera";
			return go.camera;
		}

		/// <summary>The objects every screen shares: camera, CommonLib, AudioManager, LoadingBar.</summary>
		public static Camera Shared(string bgm = null)
		{
			Camera cam = MainCamera();
			CommonLib lib = Obj("CommonLib").AddComponent<CommonLib>();
			lib.m_actualGameSize = new Vector2(1024, 768);
			lib.m_errorSoundPrefab = Prefabs.Sound("Error");
			lib.m_selectCardSoundPrefab = Prefabs.Sound("SelectCard");
			lib.m_upgradeCardSoundPrefab = Prefabs.Sound("UpgradeCard");
			lib.m_placeCardSoundPrefab = Prefabs.Sound("PlaceCard");

			AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
			if (bgm != null) audio.m_bgm = Prefabs.Bgm(bgm);

			LoadingBar bar = Obj("LoadingBar").AddComponent<LoadingBar>();
			bar.m_LoadingTextPosition = new Vector2(440, 400);
			bar.m_IntervalTime = 0.3f;
			Text("LoadingBar", bar.transform, 0, 0, 32, 21);
			Tex("LoadingMask", bar.transform, 0, 0, 1024, 768, 20).color = new Color(0, 0, 0, 0.7f);
			return cam;
		}

		public static InputManager Input(Camera cam)
		{
			InputManager input = Obj("InputManager").AddComponent<InputManager>();
			input.m_uiCamera = cam;
			return input;
		}

		// ---------------------------------------------------------------- scenes

		static void Splash()
		{
			Shared();
			GUITexture tex = Tex("SplashScreen", null, 0, 0, 0, 0, 1);
			SplashScreen splash = tex.gameObject.AddComponent<SplashScreen>();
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
			Obj("StartGameGUI").AddComponent<StartGameGUI>().gSkin = new GUISkin();
			GameObject root = Obj("StartGameUi");
			StartGameUi ui = root.AddComponent<StartGameUi>();
			ui.m_bottomPadding = 40;
			ui.m_backgroundTexture = Placeholder("m_backgroundTexture", 1024, 768);
			ui.m_foregroundTexture = Placeholder("m_foregroundTexture", 1024, 768);
			ui.m_AboutBtnTexture = Placeholder("m_AboutBtnTexture", 128, 48);
			ui.m_CampaignBtnTexture = Placeholder("m_CampaignBtnTexture", 128, 48);
			ui.m_Action2BtnTexture = Placeholder("m_Action2BtnTexture", 128, 48);
			Tex("Background", root.transform, 0, 0, 1024, 768, 0);
			Tex("Foreground", root.transform, 0, 0, 1024, 768, 0.1f);
			Tex("BtnAbout", root.transform, 0, 0, 128, 48, 1);
			Tex("BtnCampaign", root.transform, 0, 0, 128, 48, 1);
			Tex("BtnAction2", root.transform, 0, 0, 128, 48, 1);
		}

		static void MissionSelection()
		{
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
			Tex("mSelectionBg", root.transform, 0, 0, 1024, 768, 0);
			Tex("mSelectionMissionPic", root.transform, 0, 0, 400, 300, 1);
			Tex("mSelectionBtnPrev", root.transform, 0, 0, 64, 64, 2);
			Tex("mSelectionBtnNext", root.transform, 0, 0, 64, 64, 2);
			Tex("mSelectionBtnBack", root.transform, 0, 0, 128, 48, 2);
			Tex("mSelectionBtnStart", root.transform, 0, 0, 128, 48, 2);
			Text("mSelectionMapSelect", root.transform, 0, 0, 32, 1.5f);
			Text("mSelectionDescription", root.transform, 0, 0, 20, 1.5f);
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
			Tex("QPlayBg", root.transform, 0, 0, 1024, 768, 0);
			Tex("QPlayMapPic", root.transform, 0, 0, 400, 300, 1);
			Tex("QPlayBtnPrev", root.transform, 0, 0, 64, 64, 2);
			Tex("QPlayBtnNext", root.transform, 0, 0, 64, 64, 2);
			Tex("QPlayBtnBack", root.transform, 0, 0, 128, 48, 2);
			Tex("QPlayBtnStart", root.transform, 0, 0, 128, 48, 2);
			Text("QPlayMapSelect", root.transform, 0, 0, 32, 1.5f);
			Text("QPlayDescription", root.transform, 0, 0, 20, 1.5f);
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
			GameObject.Find("CommonLib").GetComponent<CommonLib>().m_cardSize = new Vector2(96, 128);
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
			Text("DbuilderSelectedCardsTips", root.transform, 0, 0, 20, 1.5f, "Pick five cards; click a picked card to put it back");
			Transform row = Obj("DbuilderSelectedCards", root.transform).transform;
			for (int i = 0; i < GlobalDefinition.maxHandSize; i++) Tex("DbuilderSlot" + i, row, 0, 0, 96, 128, 1);
		}
	}
}
