/*
 * Plays quick-play matches on Map01 through host commands. It checks the board and both HQs, the
 * human's starting hand, card placement with its refusals and cooldowns, camera dragging, tile
 * layout and neighbours, and territory range. Every test starts from StartMatch, which has already
 * waited one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The match: the board from Map01, the HQs, the hand and placing cards, run in the host's scene 2.
	public class MatchTests : HostTest
	{
		[Fact]
		public void BoardHqsAndHandAreSetUpFromTheMap()
		{
			StartMatch();
			// Map01 has an obstacle on 33, a hidden tile 0, a relic on 36, an AI unit on 52 and
			// the HQs on 11 and 68. The tiles next to each HQ start owned by that side.
			Assert.Equal(80, HexGrid.HexTiles.Count);
			Assert.True(HexGrid.GetTile(33).isObstacle);
			Assert.False(HexGrid.GetTileGO(0).renderer.enabled);
			Assert.IsType<RelicObject>(HexGrid.GetTile(36).unitInTile);
			Assert.Equal("BigProp", GameObject.Find("3tip_rock_01").tag);
			Assert.Equal((int)Enum.player.AI1, HexGrid.GetTile(52).unitInTile.GetFaction());
			Assert.Equal("PlayerHQ", HexGrid.GetTile(11).unitInTile.name);
			Assert.Equal("AIHQ", HexGrid.GetTile(68).unitInTile.name);
			Assert.Equal((int)Enum.player.player1, HexGrid.GetTile(12).tileOwner);
			Assert.Equal((int)Enum.player.AI1, HexGrid.GetTile(67).tileOwner);
			// The quick-play hand: slot 0 holds the leader tree, tier 1 castable, the upgrades locked.
			Hand hand = Human.getHand();
			// Codes 4, 12 and 13 are the three cards of slot 0. Only the first can be cast, the
			// second is locked until points arrive, and the third cannot be unlocked yet.
			Assert.Equal(new[] { 4, 12, 13 }, new[] { hand.getCard(Enum.handIndexes.card00).getCardCode(), hand.getCard(Enum.handIndexes.card01).getCardCode(), hand.getCard(Enum.handIndexes.card02).getCardCode() });
			Assert.True(hand.getCanSummon(Enum.handIndexes.card00));
			Assert.Equal(Enum.cardState.locked, hand.getCard(Enum.handIndexes.card01).getCardState());
			Assert.Equal(Enum.cardState.cantBeUnlocked, hand.getCard(Enum.handIndexes.card02).getCardState());
			Run("wait 2");
			// After StartMatch's 1 s and these 2 s, the timer reads between 2.8 and 3 while the
			// label shows 00 : 02.
			Assert.InRange(GameFlow.getGameTimer(), 2.8f, 3f);
			Assert.Equal("00 : 02", Find<GUIText>("GamePlayTimerUi").text);
		}

		[Fact]
		public void PlacedCardSummonsItsUnitThenAppearsAndItsTreeCoolsDown()
		{
			StartMatch();
			int territory = Human.PlayerTerritoryCount;
			// The leader appears on tile 19 at once but is not yet initialised; it is initialised
			// three seconds later.
			Run("click CardSlot0/CardSlotCover", "click CardSlot0/Leader", "tile 19");
			CardObjects leader = HexGrid.GetTile(19).unitInTile;
			Assert.Equal((int)Enum.player.player1, leader.GetFaction());
			Assert.False(leader.HasInit());
			Assert.Contains("[sound] PlaceCard", Log.ToString());
			Hand hand = Human.getHand();
			// Placing a card blocks its whole tree, card00 and card01, while card10 in the next
			// slot stays castable.
			Assert.False(hand.getCanSummon(Enum.handIndexes.card00));
			Assert.False(hand.getCanSummon(Enum.handIndexes.card01));
			Assert.True(hand.getCanSummon(Enum.handIndexes.card10));
			// Clicking the cooling tree again attaches nothing to the cursor.
			Run("click CardSlot0/CardSlotCover", "click CardSlot0/Leader");
			Assert.False(Cursor.isCursorAttached());
			Run("wait 3");
			Assert.True(leader.HasInit());
			Assert.Equal(1f, leader.transform.Find("HP/hpBar").localScale.x, 4);
			Assert.True(Human.PlayerTerritoryCount > territory);
			float cooldown = hand.getCard(Enum.handIndexes.card00).getCardCooldown();
			// After the 3 s wait, the time left is between the full cooldown minus 3.5 and minus
			// 3, so the cooldown began at placement.
			Assert.InRange(hand.getCardCoolDownRemain(Enum.handIndexes.card01), cooldown - 3.5f, cooldown - 3f);
		}

		[Fact]
		public void PlacementIsRefusedOutOfRangeOnOccupiedOrObstacleTilesAndCancelDropsTheCard()
		{
			StartMatch();
			Run("click CardSlot3/CardSlotCover", "click CardSlot3/Soldier");
			Assert.True(Cursor.isCursorAttached());
			// Tile 70 is out of range, 11 holds PlayerHQ and 33 is an obstacle. Each refusal adds
			// exactly one error sound, counted by splitting the log.
			foreach (int tile in new[] { 70, 11, 33 })
			{
				int errors = Log.ToString().Split("[sound] Error").Length;
				Run("tile " + tile);
				Assert.Equal(errors + 1, Log.ToString().Split("[sound] Error").Length);
			}
			Assert.Null(HexGrid.GetTile(70).unitInTile);
			Assert.Null(HexGrid.GetTile(33).unitInTile);
			Assert.Equal("PlayerHQ", HexGrid.GetTile(11).unitInTile.name);
			// Cancel detaches the card and leaves its slot castable.
			Run("click CardDeckCancel");
			Assert.False(Cursor.isCursorAttached());
			Assert.True(Human.getHand().getCanSummon(Enum.handIndexes.card30));
		}

		[Fact]
		public void DraggingOverTheBoardPansTheCameraUntilRelease()
		{
			StartMatch();
			Vector3 before = Camera.main.transform.position;
			// Dragging from (500, 400) to (600, 450) raises the camera's x and z, and the camera
			// stays put after release.
			Run("drag 500 400 600 450");
			Vector3 after = Camera.main.transform.position;
			Assert.True(after.x > before.x && after.z > before.z);
			Run("wait 0.5");
			Assert.Equal(after, Camera.main.transform.position);
		}

		[Fact]
		public void TilesAreIndexedRowByRowWithOddRowsShiftedHalfATile()
		{
			StartMatch();
			for (int i = 0; i < 80; i++) Assert.Equal(i, HexGrid.GetTile(i).tileIndex);
			// Tile 8 starts the next row: it is shifted from tile 0 by the inradius in x and one
			// vertical spacing in z. Tile 1 is one horizontal spacing to the right.
			Vector3 first = HexGrid.GetTileGO(0).transform.position, below = HexGrid.GetTileGO(8).transform.position;
			Assert.Equal(GameplayController.inradius, below.x - first.x, 5);
			Assert.Equal(GameplayController.spaceBetweenTilesVertical, below.z - first.z, 5);
			Assert.Equal(GameplayController.spaceBetweenTilesHorizontal, HexGrid.GetTileGO(1).transform.position.x - first.x, 5);
		}

		[Fact]
		public void ATileOnTheRightEdgeNeighboursTheTilesAboveAndBelowItOnce()
		{
			StartMatch();
			// 23 ends an even row, so 15 and 31 lie straight above and below it; 31 ends an odd row.
			Assert.Equal(new[] { 14, 15, 22, 30, 31 }, Areas.GetSurroundingTileIdx(23, false).OrderBy(t => t));
			// The odd row is shifted right, so only 23 above, 30 beside and 39 below touch the
			// last tile of that row.
			Assert.Equal(new[] { 23, 30, 39 }, Areas.GetSurroundingTileIdx(31, false).OrderBy(t => t));
		}

		[Fact]
		public void TerritoryRangeReachesFromOwnedTilesOnly()
		{
			StartMatch();
			// The second argument is how many steps out from owned tiles count. 12 is owned, 35
			// needs one step, and 70 is beyond two.
			Assert.True(Human.IsIndexInRange(12, 0));
			Assert.False(Human.IsIndexInRange(35, 0));
			Assert.True(Human.IsIndexInRange(35, 1));
			Assert.False(Human.IsIndexInRange(70, 2));
		}
	}
}
