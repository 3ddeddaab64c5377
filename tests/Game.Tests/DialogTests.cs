/*
 * Tests the story dialog pop-up in the match scene. StartMission gives GameFlow a MissionType, the
 * start dialog opens, and the game pauses. Clicks on DialogBox or DialogBackground step through
 * the nodes, and closing the last node lets the game timer run again. Critical objectives trigger
 * the win or lose dialog. A hand-written XML file covers unknown ids, a broken chain and a
 * duplicate id.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Story dialogs: the DialogController pop-up of scene 2 with the files in Resources/Xml/Dialogs.
	public class DialogTests : HostTest
	{
		/// <summary>Starts the match as campaign mission n on Map01, as the mission selection screen hands it on.</summary>
		void StartMission(int n, params MissionObject[] missions)
		{
			// Mission n reads its nodes from Xml/Dialogs/Mission plus n. dialogStart, dialogWin
			// and dialogLose name the first node shown at the start, on a win and on a loss.
			GameFlow.setMissionSelection(new MissionType { missionID = n, missionAIOn = true, missionMapName = "Map01", missionBGMName = "bgm_DrumOfWar",
				missionTierUnlock = 3, missionBestTime = 120, missionBestTimeMultipler = 2, missionObjects = missions,
				dialogPath = "Xml/Dialogs/Mission" + n, dialogStart = "S01", dialogWin = "W01", dialogLose = "L01" });
			Start((int)Enum.scene.gamePlay);
			Run("wait 1");
		}

		/// <summary>
		/// Joins the texts the GUI drew in the last frame with "|". The dialog line comes first and
		/// the speaker's name last, and an empty string means nothing was drawn, as in "first|One".
		/// </summary>
		static string Drawn { get { return string.Join("|", GUI.LastFrame.Select(d => d.text)); } }
		/// <summary>
		/// The pop-up counts as open while an object named DialogBox exists.
		/// </summary>
		static bool Showing { get { return GameObject.Find("DialogBox") != null; } }

		[Fact]
		public void MissionStartDialogPausesTheMatchShowsALineAClickAndResumesAfterTheLast()
		{
			StartMission(1);
			Assert.True(Showing);
			Assert.False(GameFlow.isGameRunning());
			// "show" writes the drawn GUI labels to the log, so the first line and its speaker can
			// be checked before any click.
			Run("show");
			Assert.Contains("gui label \"The scouts are back.", Log.ToString());
			Assert.Contains("gui label \"Captain Rell\"", Log.ToString());
			Run("click DialogBox");
			Assert.StartsWith("They hold the east side.", Drawn);
			Assert.EndsWith("|Scout Mira", Drawn);
			// A click on the background advances the dialog in the same way as a click on the box.
			Run("click DialogBackground");
			Assert.StartsWith("Pick a card,", Drawn);
			// The timer stays at 0 while the dialog is open. After the last click, one second of
			// waiting moves it to about 1.
			Assert.Equal(0f, GameFlow.getGameTimer());
			Run("click DialogBox");
			Assert.False(Showing);
			Assert.Equal("", Drawn);
			Assert.True(GameFlow.isGameRunning());
			Run("wait 1");
			Assert.InRange(GameFlow.getGameTimer(), 0.9f, 1.1f);
		}

		[Theory]
		[InlineData(1, "EnemyHQ", MissionObject.WinLose.WIN, "AIHQ", "Their headquarters has fallen!", "Player Win!")]
		[InlineData(2, "PlayerHQ", MissionObject.WinLose.LOSE, "PlayerHQ", "They broke through at the river.", "AI Win!")]
		public void ResolvingACriticalMissionShowsTheWinOrLoseDialog(int mission, string target, MissionObject.WinLose winLose, string hq, string line, string winner)
		{
			StartMission(mission, new MissionKillTarget { objectInitPos = target, isCritical = true, winLose = winLose });
			while (Showing) Run("click DialogBox");
			// Setting the HQ's HP to 0 resolves the objective. AIHQ under a WIN objective makes
			// the player the winner, and PlayerHQ under a LOSE objective makes the AI the winner.
			Run("set " + hq + " ObjectHQ.HP 0", "wait 0.1");
			Assert.True(Showing);
			Assert.StartsWith(line, Drawn);
			Assert.Equal(winner, GameFlow.getWinner());
			// The end dialog takes two clicks before the pop-up closes.
			Run("click DialogBox", "click DialogBox");
			Assert.False(Showing);
		}

		[Fact]
		public void TheObjectivesOwnDialogAndTheMissionsEndDialogShowOneAfterTheOther()
		{
			// The objective carries its own dialogWin S02. It shows first, and the mission's win
			// dialog W01 follows it.
			StartMission(3, new MissionKillTarget { objectInitPos = "EnemyHQ", isCritical = true, winLose = MissionObject.WinLose.WIN, dialogWin = "S02" });
			while (Showing) Run("click DialogBox");
			Run("set AIHQ ObjectHQ.HP 0", "wait 0.1");
			Assert.StartsWith("Then we end it here.", Drawn);
			Run("click DialogBox");
			Assert.StartsWith("It is over.", Drawn);
			Run("click DialogBox", "click DialogBox");
			Assert.False(Showing);
		}

		[Fact]
		public void UnknownIdOpensNothingAChainEndsOnAnUnknownNextNodeAndADuplicateIdKeepsTheFirst()
		{
			StartMatch();
			Assert.Contains("dialogdata loaded", Log.ToString());
			// Writes a temporary dialog file in which two nodes share id A1 and the first points
			// to Z9, which no node has.
			string file = Path.Combine(Resources.Folder, "Xml/Dialogs/RulesTest.xml");
			File.WriteAllText(file, "<DialogData><Dialog><id>A1</id><name>One</name><dialog>first</dialog><image>x</image><nextNode>Z9</nextNode></Dialog>"
				+ "<Dialog><id>A1</id><name>Two</name><dialog>second</dialog><image>x</image><nextNode></nextNode></Dialog></DialogData>");
			DialogController.StatInit("Xml/Dialogs/RulesTest");
			// The file is removed straight after StatInit reads it, and the rest of the test runs
			// on the data already loaded.
			File.Delete(file);
			// The duplicate id is logged as an error. Loading still keeps the first A1, as the
			// drawn "first|One" below shows.
			Assert.Contains("[error] FAIL INITING DIALOGDATA", Log.ToString());
			// S01 is not in this file, so nothing opens and the game keeps running.
			DialogController.StatStartShowDialog("S01");
			Run("wait 0.1");
			Assert.False(Showing);
			Assert.True(GameFlow.isGameRunning());
			DialogController.StatStartShowDialog("A1");
			Run("wait 0.1");
			Assert.Equal("first|One", Drawn);
			Assert.False(GameFlow.isGameRunning());
			// The chain ends after one click because Z9 does not exist.
			Run("click DialogBox");
			Assert.False(Showing);
			Assert.True(GameFlow.isGameRunning());
		}
	}
}
