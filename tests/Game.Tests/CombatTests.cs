/*
 * Starts Map01 as a mission with the AI off and no mission objects. Tests place the human's units
 * through the UI (a click on a slot cover, then the card, then a tile) and AI units straight
 * through the AI player. They then run game time and read attack targets, HP and the hp bar, kill
 * counters, tile owners, states and colours, and territory counts. The tests show that a tile goes
 * to the stronger side influencing it and that a tie leaves it contested with owner -1. Damage
 * applies dodge first, then flat reduction, then fractional reduction.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>A match on Map01 started as a mission whose AI player is off, so only the units a test places fight.</summary>
	public abstract class MatchWithoutAiTest : HostTest
	{
		protected void StartWithoutAi()
		{
			GameFlow.setMissionSelection(new MissionType { missionAIOn = false, missionMapName = "Map01", missionBGMName = "bgm_DrumOfWar",
				missionTierUnlock = 3, missionLegendUnlock = true, missionObjects = new MissionObject[0],
				dialogPath = "Xml/Dialogs/Mission1", dialogStart = "", dialogWin = "", dialogLose = "" });
			Start((int)Enum.scene.gamePlay);
			Run("wait 1");
		}

		protected static Player Ai { get { return PlayerManager.getPlayer((int)Enum.player.AI1); } }

		/// <summary>The AI player's unit of this card id on a tile, placed as the AI player places its cards.</summary>
		protected static CardObjects PlaceAi(int tile, int cardId)
		{
			// The tile is read straight after the call, so the returned unit may still be
			// summoning.
			Ai.placeCardObjectOnMap(tile, UnitDataReader.getGameObjectResource(cardId), UnitDataReader.GetUnit(cardId).objectType, cardId);
			return HexGrid.GetTile(tile).unitInTile;
		}

		protected static CardObjects Unit(int tile) { return HexGrid.GetTile(tile).unitInTile; }
	}

	// The match: combat and territory.
	public class CombatTests : MatchWithoutAiTest
	{
		[Fact]
		public void PlacedUnitAttacksTheEnemyNextToItThroughItsEffectAndKillsIt()
		{
			StartWithoutAi();
			CardObjects jester = PlaceAi(35, 2);
			Run("click CardSlot3/CardSlotCover", "click CardSlot3/Soldier", "tile 27");
			CardObjects soldier = Unit(27);
			while (GameObject.Find("AttackTeleport_27_35") == null) Run("wait 0.1");
			// The kill clock starts on the frame where the attack object from tile 27 to 35 first
			// appears.
			float firstAttack = Time.time;
			Assert.Same(jester, soldier.GetAttackTarget());
			Assert.Equal(70, jester.GetHP());
			Run("wait 0.5");
			// One soldier hit takes 8, from 70 to 62, and the hp bar scales to 62/70.
			Assert.Equal(62, jester.GetHP());
			Assert.Equal(62f / 70f, jester.transform.Find("HP/hpBar").localScale.x, 3);
			while (jester.gameObject.active) Run("wait 0.1");
			// 70 HP at 8 a hit needs 9 hits: the first at firstAttack and eight more 1.2 s apart,
			// which is 9.6 s, plus 0.2 to 0.4 s until the jester is inactive.
			Assert.InRange(Time.time - firstAttack, 8 * 1.2f + 0.2f, 8 * 1.2f + 0.4f);
			Assert.NotNull(GameObject.Find("OneTimeEffect35_35"));
			Assert.DoesNotContain(jester, CardManager.GetAllCards());
			Assert.Null(Unit(35));
			Assert.False(HexGrid.GetTile(35).tileOccupied);
			// The dead jester's tile is free and now belongs to the human.
			Assert.Equal((int)Enum.player.player1, HexGrid.GetTile(35).tileOwner);
			Assert.Equal(1, soldier.GetCounterValue("killCt"));
			Assert.Equal(1, soldier.getKillCount());
			Assert.Equal(1, Human.GetCounterValue("killCt"));
			Assert.Equal(1, Human.EnemyKillCount);
			Assert.Null(soldier.GetAttackTarget());
			Assert.True(soldier.GetHP() < 100);
			Run("wait 1");
			Assert.True(jester == null);
		}

		[Fact]
		public void UnitTargetsTheNearestEnemyFirstAndOfEquallyNearOnesTheWeakest()
		{
			StartWithoutAi();
			Run("click CardSlot3/CardSlotCover", "click CardSlot3/Soldier", "tile 28", "wait 0.5");
			CardObjects jester = PlaceAi(27, 2);
			Run("wait 2.5");
			// The jester on 27 picks the soldier on 28, and the HQ on 11 attacks the jester.
			Assert.Same(Unit(28), jester.GetAttackTarget());
			Assert.Same(jester, Unit(11).GetAttackTarget());

			Run("click CardSlot4/CardSlotCover", "click CardSlot4/Soldier", "tile 21");
			CardObjects weaker = PlaceAi(20, 2);
			PlaceAi(22, 2);
			Run("wait 0.1");
			// The soldier on 21 has jesters on 20 and 22 equally near; the one hurt by 20 is
			// chosen.
			weaker.Damage(20);
			Run("wait 3");
			Assert.Same(weaker, Unit(21).GetAttackTarget());
		}

		[Fact]
		public void EqualSuperioritiesContestTheirTilesAndTheTilesReturnWhenTheRivalDies()
		{
			StartWithoutAi();
			Run("click CardSlot0/CardSlotCover", "click CardSlot0/Leader", "tile 27", "wait 3");
			int owned = Human.PlayerTerritoryCount;
			Assert.Equal(CommonLib.PlayerTileColor, HexGrid.GetTile(36).GetTileColor());
			CardObjects rival = PlaceAi(44, 4);
			Run("wait 3");
			Tile contested = HexGrid.GetTile(35), lost = HexGrid.GetTile(51);
			// The AI leader on 44, equal to the human leader on 27, leaves 35 contested (owner -1,
			// contested colour). Tile 51 goes to the AI and shows the non-player colour, and the
			// human's count falls.
			Assert.Equal(-1, contested.tileOwner);
			Assert.Equal((int)Enum.tileState.contested, contested.tileState);
			Assert.Equal(CommonLib.ContestedTileColor, contested.GetTileColor());
			Assert.Equal((int)Enum.player.AI1, lost.tileOwner);
			Assert.Equal(CommonLib.NonPlayerTileColor, lost.GetTileColor());
			Assert.Equal((int)Enum.player.player1, HexGrid.GetTile(27).tileOwner);
			Assert.True(Human.PlayerTerritoryCount < owned);
			Assert.Equal(OwnedBy((int)Enum.player.player1), Human.PlayerTerritoryCount);
			rival.Damage(rival.GetHP());
			Run("wait 0.5");
			// Killing the rival returns 35 to the human, but 51 stays the AI's. The human's count
			// is back where it was.
			Assert.Equal((int)Enum.player.player1, contested.tileOwner);
			Assert.Equal((int)Enum.player.AI1, lost.tileOwner);
			Assert.Equal(owned, Human.PlayerTerritoryCount);
		}

		/// <summary>
		/// Counts tiles by tileOwner, so PlayerTerritoryCount can be checked against the board.
		/// </summary>
		static int OwnedBy(int player) { return Enumerable.Range(0, HexGrid.HexTiles.Count).Count(i => HexGrid.GetTile(i).tileOwner == player); }

		[Fact]
		public void StrongestSuperiorityOwnsATileWhateverTheOrderAndATieIsContested()
		{
			StartWithoutAi();
			Run("click CardSlot0/CardSlotCover", "click CardSlot0/Leader", "tile 27");
			CardObjects hq = Unit(11), leader = Unit(27), rival = PlaceAi(44, 4);
			Run("wait 3");
			Tile tile = HexGrid.GetTile(70);
			int count = Human.PlayerTerritoryCount;
			// Tile 70 is fed units one at a time. The AI soldier alone gives it to the AI, and the
			// human leader outweighs it. The AI leader ties the human leader and contests it. The
			// HQ tips it to the human, removing the HQ contests it again, and removing the rival
			// returns it to the human, with the count following each change.
			tile.AddInfluencingUnit(Unit(52));
			Owns(tile, (int)Enum.player.AI1, count);
			tile.AddInfluencingUnit(leader);
			Owns(tile, (int)Enum.player.player1, count + 1);
			tile.AddInfluencingUnit(rival);
			Owns(tile, -1, count);
			tile.AddInfluencingUnit(hq);
			Owns(tile, (int)Enum.player.player1, count + 1);
			tile.RemoveInfluencingUnit(hq);
			Owns(tile, -1, count);
			tile.RemoveInfluencingUnit(rival);
			Owns(tile, (int)Enum.player.player1, count + 1);
		}

		[Fact]
		public void ASidesStrongerUnitCountsWhenItsWeakerUnitReachedTheTileFirst()
		{
			StartWithoutAi();
			Run("click CardSlot3/CardSlotCover", "click CardSlot3/Soldier", "tile 28", "wait 3");
			Run("click CardSlot0/CardSlotCover", "click CardSlot0/Leader", "tile 27", "wait 3");
			PlaceAi(37, 4);
			Run("wait 3");
			// The human soldier on 28 reached 29 before the leader on 27, yet 29 is contested
			// against the AI leader on 37, so the side is weighed by its leader.
			Assert.Equal(-1, HexGrid.GetTile(29).tileOwner);
			Assert.Equal((int)Enum.tileState.contested, HexGrid.GetTile(29).tileState);
		}

		void Owns(Tile tile, int owner, int humanCount)
		{
			// The 0.1 s wait lets the tile update before owner, state and count are read.
			Run("wait 0.1");
			Assert.Equal(owner, tile.tileOwner);
			Assert.Equal(owner == -1 ? Enum.tileState.contested : Enum.tileState.owned, (Enum.tileState)tile.tileState);
			Assert.Equal(humanCount, Human.PlayerTerritoryCount);
		}

		[Fact]
		public void DamageIsDodgedThenReducedFlatThenByFractionAndAttackSpeedHasAFloor()
		{
			StartWithoutAi();
			CardObjects soldier = Unit(52);
			soldier.dodgeCount = 1;
			// With a dodge ready, Damage returns false and the soldier keeps 100 HP.
			Assert.False(soldier.Damage(10));
			Assert.Equal(100, soldier.GetHP());
			soldier.dodgeCount = 1;
			// Passing false makes the hit ignore the ready dodge: 100 becomes 90.
			soldier.Damage(10, false);
			Assert.Equal(90, soldier.GetHP());
			soldier.dodgeCount = 0;
			soldier.IncreaseDmgRed(5);
			soldier.IncreaseDmgRedFrac(0.2f);
			soldier.Damage(20);
			// 20 less 5 flat is 15, and 15 less 20% is 12, so 90 becomes 78.
			Assert.Equal(78, soldier.GetHP());
			soldier.Damage(3);
			// 3 less the flat 5 falls below zero, so no HP is lost.
			Assert.Equal(78, soldier.GetHP());
			// The killing hit returns true and leaves 0; a hit on the dead unit returns false.
			Assert.True(soldier.Damage(200));
			Assert.Equal(0, soldier.GetHP());
			Assert.False(soldier.Damage(10));
			soldier.TweakAtkSpdMod(100);
			// Mod 100 halves the soldier's 1.2 s interval to 0.6 s; driving the mod lower still
			// stops at a floor of 0.1 s.
			Assert.Equal(0.6f, soldier.GetModdedAttackSpeed(), 4);
			soldier.IncreaseAtkSpdMod(-2f);
			Assert.Equal(0.1f, soldier.GetModdedAttackSpeed(), 4);
		}
	}
}
