/*
 * Drives the deck builder scene with host clicks and checks three things: the list kept in
 * DeckBuilderCore, the card sets GameFlow holds for both players, and the human's hand once the
 * match has loaded. Start goes on only with exactly five entries. A Start below five and a sixth
 * Select each play the error sound instead.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The mouse deck builder, scene 3: five card types picked and handed to the match through GameFlow.
	public class DeckBuilderTests : HostTest
	{
		static string Shown(string name) { return Find<GUIText>(name).text; }

		[Fact]
		public void FiveChosenTypesWithOneRemovedAndReplacedAreHandedToTheHuman()
		{
			Start((int)Enum.scene.deckBuilder);
			Run("wait 0.1");
			Assert.Equal("Soldier", Shown("DbuilderCardName"));
			Assert.StartsWith("A steady foot soldier in plain armour. \nCheap", Shown("DbuilderDescription"));
			// The picker opens on Soldier, and Prev shows Healer. The Next and Select that follow
			// pick type 1, and each further Next and Select adds the following type, giving 1 to
			// 5.
			Run("click DbuilderBtnPrev");
			Assert.Equal("Healer", Shown("DbuilderCardName"));
			Run("click DbuilderBtnNext", "click DbuilderBtnSelect");
			for (int i = 0; i < 4; i++) Run("click DbuilderBtnNext", "click DbuilderBtnSelect");
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, DeckBuilderCore.currentSelectedDeckList);
			// Clicking the card in slot 1 removes index 1 (type 2), and the later entries shift
			// down. Slot 1 now shows the next type, and slot 4 is left empty.
			Run("click DbuilderSlot1/Jester");
			Assert.Equal(new[] { 1, 3, 4, 5 }, DeckBuilderCore.currentSelectedDeckList);
			Assert.NotNull(Host.Program.FindElement("DbuilderSlot1/Berserker"));
			Assert.Null(Host.Program.FindElement("DbuilderSlot4/Tanker"));

			// Select adds the type still on show (5) a second time, so a type may appear twice.
			// After Start, GameFlow holds this list for player1 with legendary weapon 22.
			Run("click DbuilderBtnSelect", "click DbuilderBtnStart");
			Assert.Equal(new[] { 1, 3, 4, 5, 5 }, GameFlow.getSelectedCardSet((int)Enum.player.player1));
			// The AI's five types are not fixed, so each is only checked to lie in 1 to 7.
			int[] ai = GameFlow.getSelectedCardSet((int)Enum.player.AI1);
			Assert.Equal(5, ai.Length);
			Assert.All(ai, type => Assert.InRange(type, 1, 7));
			Assert.Equal(22, GameFlow.getLegendaryWeaponId((int)Enum.player.player1));
			// In the match the human's five slots hold exactly the chosen trees.
			Run("wait 1.5");
			Assert.Equal((int)Enum.scene.gamePlay, Application.loadedLevel);
			// Each of these slots holds the first card of one of the five trees, and its parent
			// category is the chosen type.
			Enum.handIndexes[] slots = { Enum.handIndexes.card00, Enum.handIndexes.card10, Enum.handIndexes.card20, Enum.handIndexes.card30, Enum.handIndexes.card40 };
			Assert.Equal(new[] { 1, 3, 4, 5, 5 }, System.Array.ConvertAll(slots, i => (int)Human.getHand().getCard(i).getParentCategory()));
		}

		[Fact]
		public void SixthSelectStartUnderFiveAndRemovalOfABadIndexAreRefused()
		{
			Start((int)Enum.scene.deckBuilder);
			// Select and then Start with a single entry plays the error sound, and no loading mask
			// appears.
			Run("wait 0.1", "click DbuilderBtnSelect", "click DbuilderBtnStart", "wait 0.5");
			Assert.Contains("[sound] Error", Log.ToString());
			Assert.Null(GameObject.Find("LoadingMask"));
			// A one-entry list has no index 1, so removal returns false and leaves the list as it
			// was.
			Assert.False(DeckBuilderCore.RemoveSelectedCard(1));
			Assert.Single(DeckBuilderCore.currentSelectedDeckList);
			// These are five selects on top of the first one: the list stops at five, and the
			// refused sixth is the second error sound in the log.
			for (int i = 0; i < 5; i++) Run("click DbuilderBtnSelect");
			Assert.Equal(5, DeckBuilderCore.currentSelectedDeckList.Length);
			Assert.Equal(2, Regex.Matches(Log.ToString(), @"\[sound\] Error").Count);
		}
	}
}
