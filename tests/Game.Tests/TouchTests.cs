/*
 * Runs the game in touch mode and drives it with "tap" and "touch x y phase" commands. In the deck
 * builder, tapping a card adds a copy to the hand row and tapping a copy removes it. In a match,
 * touches carry the legendary weapon to a tile and pan the camera. The hands built here are
 * static, so Dispose clears them through reflection and the public setters before the base
 * cleanup.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Touch play (--touch): the touch deck builder, scene 3, and the match by touch: the legendary weapon and panning the board.
	public class TouchTests : HostTest
	{
		/// <summary>The hands built here are static: the deck builder's outlive its scene, and the other matches start with the default hands.</summary>
		public override void Dispose()
		{
			// The selectedCards field is private and static, so reflection is the only way to
			// reset it.
			typeof(DeckBuildingCard).GetField("selectedCards", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			DeckBuildingCard.deckBuildingCardEnumList = null;
			GameFlow.setSelectedCards(null);
			base.Dispose();
		}

		[Fact]
		public void TappedCardsFillTheHandRowAndPlayHandsAFullHandToTheMatch()
		{
			Start((int)Enum.scene.deckBuilder, touch: true);
			// The jester is added and then removed through its copy, which leaves soldier and
			// tanker.
			Run("wait 0.1", "tap SoldierCard", "tap JesterCard", "tap TankerCard", "tap JesterCard(Clone)");
			Assert.Equal(new[] { Enum.card.soldier, Enum.card.tanker }, DeckBuildingCard.deckBuildingCardEnumList);
			// Each row slot is 128 wide, so the second card sits at x = 128.
			Assert.Equal(new Rect(128, 0, 128, 160), Find<GUITexture>("TankerCard(Clone)").pixelInset);
			Assert.Null(GameObject.Find("JesterCard(Clone)"));
			// With only two cards, Play stays in the deck builder.
			Run("tap Play", "wait 0.2");
			Assert.Equal((int)Enum.scene.deckBuilder, Application.loadedLevel);
			Run("tap SniperCard", "tap HealerCard", "tap LeaderCard", "tap BerserkerCard");
			// The row holds five cards, so the fourth tap here, for the berserker, adds nothing.
			Assert.Equal(5, DeckBuildingCard.deckBuildingCardEnumList.Count);
			Assert.Null(GameObject.Find("BerserkerCard(Clone)"));
			Run("tap Play", "wait 1.5");
			Assert.Equal((int)Enum.scene.gamePlay, Application.loadedLevel);
			Enum.handIndexes[] slots = { Enum.handIndexes.card00, Enum.handIndexes.card10, Enum.handIndexes.card20, Enum.handIndexes.card30, Enum.handIndexes.card40 };
			Assert.Equal(new[] { 1, 5, 6, 7, 4 }, System.Array.ConvertAll(slots, i => (int)Human.getHand().getCard(i).getParentCategory()));
			// Play gives the player the legendary weapon with id 22.
			Assert.Equal(22, GameFlow.getLegendaryWeaponId((int)Enum.player.player1));
			// Opened again, the deck builder starts with an empty hand row.
			Application.LoadLevel((int)Enum.scene.deckBuilder);
			Run("wait 0.1", "tap HealerCard");
			Assert.Equal(new[] { Enum.card.healer }, DeckBuildingCard.deckBuildingCardEnumList);
			// After the reload the row starts empty, so the healer takes the first slot, at x = 0.
			Assert.Equal(new Rect(0, 0, 128, 160), Find<GUITexture>("HealerCard(Clone)").pixelInset);
		}

		[Fact]
		public void AHeldTouchAddsOneCopyOfACardAndOnACopyRemovesThatOneOnly()
		{
			Start((int)Enum.scene.deckBuilder, touch: true);
			Run("wait 0.1", "tap JesterCard");
			// A held touch adds one copy, just as a tap does.
			Hold("SoldierCard");
			Assert.Equal(new[] { Enum.card.jester, Enum.card.soldier }, DeckBuildingCard.deckBuildingCardEnumList);
			// A held touch on the jester's copy removes that copy and leaves the soldier's.
			Hold("JesterCard(Clone)");
			Assert.Equal(new[] { Enum.card.soldier }, DeckBuildingCard.deckBuildingCardEnumList);
			Assert.NotNull(GameObject.Find("SoldierCard(Clone)"));
		}

		void Hold(string card)
		{
			// Holds a touch at the element's centre for 0.3 s before lifting it, which makes it a
			// held touch rather than a tap.
			Vector2 p = Host.Program.FindElement(card).GetScreenRect().center;
			Run("touch " + p.x + " " + p.y + " began", "wait 0.3", "touch " + p.x + " " + p.y + " ended", "wait 0.1");
		}

		[Fact]
		public void ATouchCarriesTheLegendaryWeaponToATileAndAMouseClickStartsNoError()
		{
			StartMatch(touch: true);
			// The 30 points pay for the weapon; the later check shows all of them spent.
			Human.AddEvoPoints(30);
			Vector2 weapon = Host.Program.FindElement("LegendaryWeapon").GetScreenRect().center;
			Vector3 tile = Camera.main.WorldToScreenPoint(HexGrid.GetTileGO(19).transform.position);
			// The touch begins on the weapon, moves to tile 19's screen point and ends there. A
			// mouse click follows to check that it logs no exception.
			Run("wait 0.1", "touch " + weapon.x + " " + weapon.y + " began", "touch " + tile.x + " " + tile.y + " moved", "touch " + tile.x + " " + tile.y + " ended", "click PauseGameButton", "wait 0.1");
			Assert.Equal("Legendary", HexGrid.GetTile(19).unitInTile.name);
			Assert.Equal(0, Human.GetEvoPoints());
			Assert.DoesNotContain("Exception", Log.ToString());
		}

		[Fact]
		public void OneFingerDragOnTheBoardPansTheCameraOnlyWhileTheFingerMoves()
		{
			Start((int)Enum.scene.gamePlay, touch: true);
			Run("wait 1");
			Vector3 before = Camera.main.transform.position;
			Run("touch 500 400 began", "touch 550 425 moved", "touch 600 450 moved");
			Vector3 after = Camera.main.transform.position;
			// Dragging the finger right and up moves the camera in x and z and leaves its height
			// unchanged.
			Assert.True(after.x > before.x && after.z > before.z);
			Assert.Equal(before.y, after.y);
			Run("wait 0.5");
			// While the finger rests and after it lifts, the camera stays where the drag left it.
			Assert.Equal(after, Camera.main.transform.position);
			Run("touch 600 450 ended", "wait 0.5");
			Assert.Equal(after, Camera.main.transform.position);
		}
	}
}
