/*
 * Drives whole matches through the host's script commands ("wait", "click", "tile", "set") and
 * checks how missions resolve, how the end-of-game pop-ups appear and what campaign level is
 * saved. StartMission gives GameFlow a mission selection before the gameplay scene is started, so
 * the scene builds its missions from it. Start writes the given prefs text as the saved
 * preferences the run begins with, and Prefs reads that file back afterwards. Many assertions
 * depend on timing: the end pop-up appears between 2.9 s and 3.1 s after a win, and its score rows
 * then appear one at a time.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using WinLose = MissionObject.WinLose;
using Status = MissionObject.MissionStatus;

namespace Game.Tests
{
	// Missions, the end of the game with its pop-ups, score and stars, and the saved campaign progress.
	public class MissionTests : MatchWithoutAiTest
	{
		/// <summary>
		/// Text reads a GUIText's current string. Shown is true only while the host can find an
		/// element with that name.
		/// </summary>
		static string Text(string name) { return Find<GUIText>(name).text; }
		static bool Shown(string name) { return Host.Program.FindElement(name) != null; }
		/// <summary>
		/// The file is re-read on every use, so each assertion sees what the game has written by
		/// that point.
		/// </summary>
		string Prefs { get { return File.ReadAllText(PrefsFile); } }

		/// <summary>A match on Map01 started as mission id with the AI off and these missions, as the mission selection hands it on.</summary>
		void StartMission(int id, string prefs, params MissionObject[] missions)
		{
			// This selection has to be set before Start, because the gameplay scene takes its
			// missions from it. Best time 120 and multiplier 2 are the inputs to the time bonus
			// checked further down.
			GameFlow.setMissionSelection(new MissionType { missionID = id, missionMapName = "Map01", missionBGMName = "bgm_DrumOfWar", missionTierUnlock = 3,
				missionBestTime = 120, missionBestTimeMultipler = 2, missionObjects = missions, dialogPath = "Xml/Dialogs/Mission1", dialogStart = "", dialogWin = "", dialogLose = "" });
			Start((int)Enum.scene.gamePlay, prefs);
			// One second lets the scene finish setting up before a test places units or reads
			// mission states.
			Run("wait 1");
		}

		/// <summary>
		/// Quick play path: map select, then the deck builder, then a win by setting the AI
		/// headquarters' HP to 0 just after a soldier is placed.
		/// </summary>
		[Fact]
		public void QuickPlayWinStopsTheMatchThenShowsTheScoresAndStarsOneByOneAndNextLeadsToMapSelection()
		{
			Start((int)Enum.scene.mapSelect);
			Run("wait 0.1", "click QPlayBtnStart", "wait 0.5");
			// Five selections, one for each hand slot, before Start is clicked.
			for (int i = 0; i < 5; i++) Run("click DbuilderBtnSelect");
			Run("click DbuilderBtnStart", "wait 2", "click CardSlot0/CardSlotCover", "click CardSlot0/Soldier", "tile 19");
			CardObjects soldier = Unit(19);
			// The AI's unit count is taken before the win, so the equality check further down
			// shows that no AI unit was added after the match stopped.
			int aiUnits = CardManager.GetCardsOfFaction((int)Enum.player.AI1).Length;
			Run("set AIHQ ObjectHQ.HP 0", "wait 2.9");
			Assert.Equal("Player Win!", GameFlow.getWinner());
			Assert.False(soldier.HasInit());   // its 2 s of summoning stopped with the match
			Assert.Equal(aiUnits, CardManager.GetCardsOfFaction((int)Enum.player.AI1).Length);
			// At 2.9 s after the win the pop-up is still absent; 0.2 s later it is present, which
			// places its delay between the two.
			Assert.Null(GameObject.Find("EndGamePopWin"));
			Run("wait 0.2");
			Assert.NotNull(GameObject.Find("EndGamePopWin"));
			string[] rows = { "EndGameScore4", "EndGameScore3", "EndGameScore2", "EndGameScore1", "EndGameScore0", "EndGameScoreStar0", "EndGameScoreStar1", "EndGameNextButton" };
			List<string> seen = new List<string>();
			// Polls every 0.1 s for at most 10 s and records each row the first time it appears,
			// so seen holds the order in which the rows appeared.
			for (int i = 0; i < 100 && !Shown("EndGameNextButton"); i++)
			{
				Run("wait 0.1");
				foreach (string row in rows) if (Shown(row) && !seen.Contains(row)) seen.Add(row);
			}
			// The rows appear from score 4 down to score 0, then one star, then Next.
			// EndGameScoreStar1 never shows, so this result earns one star.
			Assert.Equal(new[] { "EndGameScore4", "EndGameScore3", "EndGameScore2", "EndGameScore1", "EndGameScore0", "EndGameScoreStar0", "EndGameNextButton" }, seen);
			// Score row 3 shows the player's territory count.
			Assert.Equal(Human.PlayerTerritoryCount.ToString(), Text("EndGameScore3"));
			// In quick play the Next button carries the retry texture. The campaign win below gets
			// m_nextButtonTexture instead.
			Assert.Equal("m_retryButtonTexture", Find<GUITexture>("EndGameNextButton").texture.name);
			Run("click EndGameNextButton", "wait 0.5");
			Assert.Equal((int)Enum.scene.mapSelect, Application.loadedLevel);
		}

		[Fact]
		public void LosingYourHqShowsTheLosePopUpWithItsTextAndItsMainMenuButtonLeadsToTheMenu()
		{
			// Lose path: after the player's headquarters falls, the lose text appears and the win
			// pop-up never does.
			StartMatch();
			Run("set PlayerHQ ObjectHQ.HP 0", "wait 3.6");
			Assert.Equal("AI Win!", GameFlow.getWinner());
			Assert.Null(GameObject.Find("EndGamePopWin"));
			Assert.Equal("You have been defeated. \nTry Again or Return to Main Menu!", Text("EndGameText"));
			Run("click EndGameMainMenuButton", "wait 0.5");
			Assert.Equal((int)Enum.scene.menu, Application.loadedLevel);
		}

		[Fact]
		public void CampaignFordIsTakenThenSixKillsWinAndTheObjectivesPanelTogglesAndListsThem()
		{
			Start((int)Enum.scene.splash, "Level=1\n");
			// Level=1 is saved first. Ten seconds take the splash to the menu, and the two
			// DialogBox clicks get past the mission's opening dialog.
			Run("wait 10", "click BtnCampaign", "wait 0.5", "click mSelectionBtnStart", "wait 2", "click DialogBox", "click DialogBox");
			Assert.Equal("Win Conditions : \nTake the ford in the middle of the map\n\nLose Conditions : \nYour headquarters destroyed\n", Text("MissionObjectivesUI"));
			Run("click MissionObjectivesButton");
			// The objectives button toggles two things together: the text's enabled flag and the
			// presence of its background.
			Assert.False(Find<GUIText>("MissionObjectivesUI").enabled);
			Assert.False(Shown("MissionObjectivesBackground"));
			Run("click MissionObjectivesButton");
			Assert.True(Find<GUIText>("MissionObjectivesUI").enabled && Shown("MissionObjectivesBackground"));
			// The leader placed on tile 20 takes the ford, tile 36, within 6 s.
			Run("click CardSlot2/CardSlotCover", "click CardSlot2/Leader", "tile 20", "wait 6");
			Assert.Equal((int)Enum.player.player1, HexGrid.GetTile(36).tileOwner);
			// When the ford objective succeeds, the next phase's objective is added to the win
			// conditions.
			Assert.StartsWith("Win Conditions : \nTake the ford in the middle of the map SUCCESS\nDefeat six enemy units\n\n", Text("MissionObjectivesUI"));
			while (Human.GetCounterValue("killCt") < 5) Unit(20).AddKillCount();   // what a killing blow calls
			Run("wait 0.1");
			// After five kills the match is still running. The sixth kill below completes the
			// objective and wins, so the match ends exactly at six.
			Assert.True(GameFlow.isGameRunning());
			Unit(20).AddKillCount();
			Run("wait 0.1");
			Assert.Contains("Defeat six enemy units SUCCESS", Text("MissionObjectivesUI"));
			Assert.Equal("Player Win!", GameFlow.getWinner());
			Run("click DialogBox", "wait 3.1");   // the win dialog W01, then the pop-up 3 s after the match resumes
			// A campaign win gives the Next button the next texture rather than the retry texture
			// used in quick play.
			Assert.Equal("m_nextButtonTexture", Find<GUITexture>("EndGameNextButton").texture.name);
		}

		[Fact]
		public void WinningMissionOneSavesLevelOneOpensMissionTwoAndRetryLeadsToMissionSelection()
		{
			Start((int)Enum.scene.splash);
			// There are no saved prefs, so mission one starts from a fresh save. Three DialogBox
			// clicks pass its opening dialog.
			Run("wait 10", "click BtnCampaign", "wait 0.5", "click mSelectionBtnStart", "wait 2", "click DialogBox", "click DialogBox", "click DialogBox");
			// The two clicks after the headquarters falls pass the win dialog, and 3.1 s later the
			// pop-up is up and Level=1 has been saved.
			Run("set AIHQ ObjectHQ.HP 0", "wait 0.1", "click DialogBox", "click DialogBox", "wait 3.1");
			Assert.Contains("Level=1", Prefs);
			Run("click EndGameRetryButton", "wait 0.5");
			Assert.Equal("First Watch", Text("mSelectionMapSelect"));
			// From mission selection, Next moves to the following mission, and Start then runs it
			// as mission 2.
			Run("click mSelectionBtnNext", "click mSelectionBtnStart");
			Assert.Equal(2, GameFlow.CurrentMissionId);
		}

		[Fact]
		public void EachMissionTypeResolvesByItsRuleOnlyInItsPhaseAndOpensTheNext()
		{
			// Each mission's onEndPhase names the phase that opens once it succeeds, which chains
			// kill, then capture, then kills, then hold. A mission whose phase has not opened
			// reports DISABLED.
			MissionKillTarget kill = new MissionKillTarget { objectInitPos = "35", onEndPhase = 1 };
			MissionCaptureTile capture = new MissionCaptureTile { strWho = "player", tileIdx = "36", phase = 1, onEndPhase = 2 };
			MissionKillNumber kills = new MissionKillNumber { strWho = "player", number = 2, phase = 2, onEndPhase = 3 };
			MissionHoldTime hold = new MissionHoldTime { objectInitPos = "27", holdTime = 1000, phase = 3, isCritical = true };
			StartMission(1, "", kill, capture, kills, hold);
			// The AI unit goes on tile 35, the position the kill mission's target is taken from.
			CardObjects jester = PlaceAi(35, 2);
			Run("wait 0.1");
			Assert.Equal(new[] { Status.UNRESOLVED, Status.DISABLED }, new[] { kill.GetMissionStatus(), capture.GetMissionStatus() });
			// Damage equal to the unit's full HP kills it, which resolves the kill mission and
			// opens phase 1.
			jester.Damage(jester.GetHP());
			Run("wait 0.1");
			Assert.Equal(new[] { Status.SUCCESS, Status.UNRESOLVED, Status.DISABLED }, new[] { kill.GetMissionStatus(), capture.GetMissionStatus(), kills.GetMissionStatus() });
			// After the leader on tile 27 has had 3 s, the capture of tile 36 succeeds and phase
			// 2, the kill count, opens.
			Run("click CardSlot0/CardSlotCover", "click CardSlot0/Leader", "tile 27", "wait 3");
			Assert.Equal(new[] { Status.SUCCESS, Status.UNRESOLVED }, new[] { capture.GetMissionStatus(), kills.GetMissionStatus() });
			Unit(27).AddKillCount();
			Run("wait 0.1");
			// One kill out of the required 2 leaves the kill-count mission unresolved.
			Assert.Equal(Status.UNRESOLVED, kills.GetMissionStatus());
			Unit(27).AddKillCount();
			// holdTime is set to one second past the current game time. At +0.5 s the hold is
			// still unresolved and at +1.1 s it has succeeded. Because the hold is critical, its
			// success ends the match as a player win.
			hold.holdTime = GameFlow.getGameTimer() + 1;
			Run("wait 0.5");
			Assert.Equal(new[] { Status.SUCCESS, Status.UNRESOLVED }, new[] { kills.GetMissionStatus(), hold.GetMissionStatus() });
			Assert.True(GameFlow.isGameRunning());
			Run("wait 0.6");
			Assert.Equal(Status.SUCCESS, hold.GetMissionStatus());
			Assert.Equal("Player Win!", GameFlow.getWinner());
		}

		[Fact]
		public void HoldFailsWhenItsTargetFallsAndTheFirstWinnerIsKept()
		{
			// Both missions track the player's headquarters: a LOSE-type kill target and a hold.
			// Both are critical.
			MissionKillTarget lose = new MissionKillTarget { objectInitPos = "PlayerHQ", winLose = WinLose.LOSE, isCritical = true, description = "Keep it" };
			MissionHoldTime hold = new MissionHoldTime { objectInitPos = "PlayerHQ", holdTime = 100, isCritical = true, description = "Hold it" };
			StartMission(1, "", lose, hold);
			Run("set PlayerHQ ObjectHQ.HP 0", "wait 0.1");
			Assert.Equal(Status.FAIL, hold.GetMissionStatus());
			// Each objective is printed as its description followed by its status. The lose
			// mission reads SUCCESS because its losing condition was met.
			Assert.Equal("Win Conditions : \nHold it FAIL\n\nLose Conditions : \nKeep it SUCCESS\n", Text("MissionObjectivesUI"));
			Assert.Equal("AI Win!", GameFlow.getWinner());   // the lose mission resolved first; the hold's critical end cannot change it
			// A second winner set after the first does not replace it.
			GameFlow.setWinner((int)Enum.player.player1);
			Assert.Equal("AI Win!", GameFlow.getWinner());
			Run("wait 3.5");
			// The lose pop-up still appears about 3.6 s after the headquarters fell.
			Assert.True(Shown("EndGameText"));
		}

		[Fact]
		public void TimeBonusGrowsWithTheTimePlayedUpToItsMultiplierAndTheTotalGivesTheStars()
		{
			StartMission(1, "");
			int tiles = Human.PlayerTerritoryCount;
			// The star bands scale with the territory count t: 0–10t gives 1, 10t–20t gives 2, and
			// 20t–99999 gives 3.
			GameFlow.setScoreStarBonus(new differenceSelection { shortest = new interval { minInterval = 0, maxInterval = tiles * 10, givenValue = 1 },
				middle = new interval { minInterval = tiles * 10, maxInterval = tiles * 20, givenValue = 2 }, longest = new interval { minInterval = tiles * 20, maxInterval = 99999, givenValue = 3 } });
			// The match is ended right away as a player win, so the elapsed game time stays small.
			GameFlow.endGame((int)Enum.player.player1);
			GameFlow.setBestTime(2 * GameFlow.getGameTimer());   // half the best time: half the multiplier 2, plus the base bonus 1
			Run("wait 11");
			// Rows 4 and 2 are 0, row 3 is t and row 1 is x 2.00. Following the weights in
			// setResult's example below, the total is t × 10 × 2 = 20t.
			Assert.Equal(new[] { "0", tiles.ToString(), "0", "x 2.00", (tiles * 20).ToString() },
				new[] { Text("EndGameScore4"), Text("EndGameScore3"), Text("EndGameScore2"), Text("EndGameScore1"), Text("EndGameScore0") });
			Assert.True(Shown("EndGameScoreStar1") && !Shown("EndGameScoreStar2"));   // a total on a band's top belongs to that band

			GameFlow.setBestTime(GameFlow.getGameTimer() / 2);   // over the best time: the whole multiplier
			// loadGameOver rebuilds the pop-up with the new best time. The multiplier reaches its
			// cap of 1 + 2 = 3, the total becomes 30t, and that falls in the third band.
			GameFlow.loadGameOver();
			Assert.Equal("x 3.00", Text("EndGameScore1"));
			Run("wait 9");
			Assert.True(Shown("EndGameScoreStar2"));

			Find<EndGamePopWin>("EndGamePopWin").setResult(3, 10, 2, 1.5f, null);
			Assert.Equal("750", Text("EndGameScore0"));   // (3 x 100 + 10 x 10 + 2 x 50) x 1.5
		}

		[Fact]
		public void LevelLockOnlyRisesAndOnceEveryMissionIsWonTheCampaignOpensOnTheLast()
		{
			// Level=2 is saved and loaded through the splash before any mission is played.
			Start((int)Enum.scene.splash, "Level=2\n");
			Run("wait 0.1");
			StartMission(1, Prefs);
			GameFlow.endGame((int)Enum.player.player1);
			Run("wait 3.1");
			// Winning mission 1 while the lock is already 2 leaves the lock at 2 and leaves the
			// save unchanged.
			Assert.Equal(2, GameFlow.LevelLock);
			Assert.Contains("Level=2", Prefs);
			StartMission(3, Prefs);
			GameFlow.endGame((int)Enum.player.player1);
			Run("wait 3.1");
			// Winning mission 3 raises the saved level to 3.
			Assert.Contains("Level=3", Prefs);

			GameFlow.resetLastPlayRecord();
			Start((int)Enum.scene.splash, Prefs);
			Run("wait 10", "click BtnCampaign", "wait 0.5");
			// Once Level=3 is saved, the campaign's mission selection opens on Last Stand.
			Assert.Equal("Last Stand", Text("mSelectionMapSelect"));
		}
	}
}
