/*
 * Walks the menu scenes with host clicks: campaign mission selection, quick-play map selection
 * with the deck builder reached from it, and the how-to-play pages. The prefs text given to Start
 * sets how far the campaign is open. GameFlow remembers the last quick-play map across scenes, so
 * the test that changes it resets it afterwards.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The menu screens: campaign mission selection (4), quick-play map selection (5), how to play (6).
	public class MenuTests : HostTest
	{
		static string Shown(string name) { return Find<GUIText>(name).text; }
		/// <summary>
		/// Gives the name of a GUITexture's texture, or null when none is set.
		/// </summary>
		static string Picture(string name) { Texture t = Find<GUITexture>(name).texture; return t == null ? null : t.name; }

		[Fact]
		public void CampaignStepsThroughMissionsRefusesALockedOneAndStartsTheFirst()
		{
			Start((int)Enum.scene.splash);   // the splash reads LevelLock 0 from the empty prefs
			// After 10 s on the splash, the campaign button is clicked and mission selection
			// loads.
			Run("wait 10", "click BtnCampaign", "wait 0.5");
			Assert.Equal((int)Enum.scene.missionSelection, Application.loadedLevel);
			Assert.Equal("First Watch", Shown("mSelectionMapSelect"));
			// An open mission shows no picture, while a locked one shows the locked texture.
			Assert.Null(Picture("mSelectionMissionPic"));
			// With empty prefs only mission 1 is open. Starting mission 2 plays the error sound
			// and leaves the mission id at -1.
			Run("click mSelectionBtnNext", "click mSelectionBtnStart", "wait 0.5");
			Assert.Equal("m_missionLockedTexture", Picture("mSelectionMissionPic"));
			Assert.Contains("[sound] Error", Log.ToString());
			Assert.Equal((int)Enum.scene.missionSelection, Application.loadedLevel);
			Assert.Equal(-1, GameFlow.CurrentMissionId);
			// There are three missions: two Nexts from mission 2 wrap round to First Watch, and
			// Prev from it wraps to Last Stand.
			Run("click mSelectionBtnNext", "click mSelectionBtnNext");
			Assert.Equal("First Watch", Shown("mSelectionMapSelect"));
			Run("click mSelectionBtnPrev");
			Assert.Equal("Last Stand", Shown("mSelectionMapSelect"));
			Run("click mSelectionBtnBack", "wait 0.5");
			Assert.Equal((int)Enum.scene.menu, Application.loadedLevel);

			// The screen opens on First Watch again. Start sets mission 1's map, the human's card
			// set and the AI type in GameFlow.
			Run("click BtnCampaign", "wait 0.5", "click mSelectionBtnStart");
			Assert.Equal(1, GameFlow.CurrentMissionId);
			Assert.Equal("Map01", GameFlow.getSelectedMapName());
			Assert.Equal(new[] { 1, 2, 4, 5, 7 }, GameFlow.getSelectedCardSet((int)Enum.player.player1));
			Assert.Equal("Balanced", GameFlow.getSelectedAIType((int)Enum.player.AI1));
			Assert.IsType<MissionKillTarget>(GameFlow.getMissionType().missionObjects[0]);
		}

		[Fact]
		public void MissionIsOpenUpToOneAboveLevelLockAndTheScreenOpensOnTheNewest()
		{
			// Level=1 opens mission 2 as well, and the screen starts on it, The Ford.
			Start((int)Enum.scene.splash, "Level=1\n");
			Run("wait 10", "click BtnCampaign", "wait 0.5");
			Assert.Equal("The Ford", Shown("mSelectionMapSelect"));
			Assert.Null(Picture("mSelectionMissionPic"));
			// Mission 3 is still locked, so Start is refused.
			Run("click mSelectionBtnNext", "click mSelectionBtnStart");
			Assert.Equal("m_missionLockedTexture", Picture("mSelectionMissionPic"));
			Assert.Equal(-1, GameFlow.CurrentMissionId);
			Run("click mSelectionBtnPrev", "click mSelectionBtnStart");
			Assert.Equal(2, GameFlow.CurrentMissionId);
			MissionObject[] objectives = GameFlow.getMissionType().missionObjects;
			Assert.IsType<MissionCaptureTile>(objectives[0]);
			// Mission 2's objectives begin with a tile capture, and index 2 is a kill count of 6.
			Assert.Equal(6, Assert.IsType<MissionKillNumber>(objectives[2]).number);
		}

		[Fact]
		public void QuickPlayStepsThroughMapsStartsTheShownOneAndReopensOnIt()
		{
			Start((int)Enum.scene.menu);
			Run("wait 0.1", "click BtnAction2", "wait 0.5");
			Assert.Equal((int)Enum.scene.mapSelect, Application.loadedLevel);
			// The screen opens on Long Valley, and two Nexts return to it, so two maps are listed.
			Assert.Equal("Long Valley", Shown("QPlayMapSelect"));
			Run("click QPlayBtnNext", "click QPlayBtnNext");
			Assert.Equal("Long Valley", Shown("QPlayMapSelect"));
			// Prev wraps to map 2. Start records it as the quick-play choice and leaves the
			// mission id at -1.
			Run("click QPlayBtnPrev", "click QPlayBtnStart");
			Assert.Equal(2, GameFlow.CurrentQuickPlayId);
			Assert.Equal("Map02", GameFlow.getSelectedMapName());
			Assert.Equal(-1, GameFlow.CurrentMissionId);

			Run("wait 0.5");
			Assert.Equal((int)Enum.scene.deckBuilder, Application.loadedLevel);
			// Back from the deck builder reopens map selection on River Ford, the last map
			// started.
			Run("click DbuilderBtnBack", "wait 0.5");
			Assert.Equal("River Ford", Shown("QPlayMapSelect"));
			Run("click QPlayBtnBack", "wait 0.5");
			Assert.Equal((int)Enum.scene.menu, Application.loadedLevel);
		}

		[Fact]
		public void UnknownPreviousQuickPlayMapFallsBackToTheFirst()
		{
			// Map id 99 matches no map, so the screen shows the first one. The record is reset
			// afterwards.
			GameFlow.setQuickPlayMapSelection(new QuickPlayType { mapId = 99 });
			try
			{
				Start((int)Enum.scene.mapSelect);
				Run("wait 0.1");
				Assert.Equal("Long Valley", Shown("QPlayMapSelect"));
			}
			finally { GameFlow.resetLastPlayRecord(); }
		}

		[Fact]
		public void HowToPlayPagesWrapBothWaysAndBackReturnsToTheMenu()
		{
			Start((int)Enum.scene.menu);
			Run("wait 0.1", "click BtnAbout", "wait 0.5");
			Assert.Equal((int)Enum.scene.howToPlay, Application.loadedLevel);
			Assert.Equal("m_howToTextureList0", Picture("HowToContent"));
			// There are three pages: Next wraps from page 2 to 0, and Prev from 0 back to 2.
			Run("click HowToBtnNext", "click HowToBtnNext");
			Assert.Equal("m_howToTextureList2", Picture("HowToContent"));
			Run("click HowToBtnNext");
			Assert.Equal("m_howToTextureList0", Picture("HowToContent"));
			Run("click HowToBtnPrev");
			Assert.Equal("m_howToTextureList2", Picture("HowToContent"));
			Run("click HowToBtnBack", "wait 0.5");
			Assert.Equal((int)Enum.scene.menu, Application.loadedLevel);
		}
	}
}
