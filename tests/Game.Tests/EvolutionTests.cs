/*
 * Checks how evolution points are earned and spent in a match started through StartWithoutAi. A
 * relic pays its owner while it is uncontested, and the points make upgrade cards and the
 * legendary weapon ready to unlock. Tier follows fixed point thresholds. Cards move between locked
 * and readyToUnlock as the total changes, while unlocked and cantBeUnlocked cards keep their
 * state.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The match: evolution points from relics, upgrades and the legendary weapon.
	public class EvolutionTests : MatchWithoutAiTest
	{
		[Fact]
		public void RelicInOwnedTerritoryPaysItsOwnerEveryIntervalAndTheEvoBarFills()
		{
			StartWithoutAi();
			// The relic on tile 36 has no owner yet, so ten seconds bring no points.
			RelicObject relic = (RelicObject)Unit(36);
			Run("wait 10");
			Assert.Equal(0, Human.GetEvoPoints());
			// After the leader is placed on tile 27 and three seconds pass, the relic belongs to
			// player1.
			Run("click CardSlot0/CardSlotCover", "click CardSlot0/Leader", "tile 27", "wait 3");
			Assert.Equal((int)Enum.player.player1, relic.GetCurrOwner());
			// The first point arrives between 9.5 and 10.1 seconds after ownership, so the pay
			// interval is about ten seconds.
			Run("wait 9.5");
			Assert.Equal(0, Human.GetEvoPoints());
			Run("wait 0.6");
			Assert.Equal(1, Human.GetEvoPoints());
			// One point of the 100 maximum fills 0.01 of the 280-pixel bar, which is 2.8.
			Assert.Equal(0.01f * 280, Find<GUITexture>("EvoBarFill").pixelInset.height, 3);
			// An AI unit on tile 44 makes the relic contested, and no further point is paid while
			// it stays contested.
			PlaceAi(44, 4);
			Run("wait 3");
			Assert.True(relic.GetContested());
			Run("wait 10");
			Assert.Equal(1, Human.GetEvoPoints());
		}

		[Fact]
		public void ReadyCardBlinksItsStarAndAClickUnlocksItForSummoningThenTierThreeFollows()
		{
			StartWithoutAi();
			Hand hand = Human.getHand();
			Card leader2 = hand.getCard(Enum.handIndexes.card01), leader3 = hand.getCard(Enum.handIndexes.card02);
			GUITexture star = GameObject.Find("CardSlot0").transform.Find("CardSlotStar1").guiTexture;
			Assert.False(star.enabled);
			Assert.False(hand.getCanSummon(Enum.handIndexes.card01));
			// 12 points make tier 2 readyToUnlock at once. Unlocking it spends all 12 and leaves
			// 0.
			Human.AddEvoPoints(12);
			Assert.Equal(Enum.cardState.readyToUnlock, leader2.getCardState());
			Run("wait 0.3");
			Assert.True(star.enabled);
			// The star blinks while the card is ready: 0.3 s in, its alpha is below 0.5, and after
			// unlocking it stays at 1.
			Assert.True(star.color.a < 0.5f);
			Run("click CardSlot0/CardSlotCover", "click CardSlot0/Leader2", "wait 0.5");
			Assert.Contains("[sound] UpgradeCard", Log.ToString());
			Assert.Equal(Enum.cardState.unlocked, leader2.getCardState());
			Assert.Equal(0, Human.GetEvoPoints());
			Assert.Equal(1, Human.TechUpgradeCount);
			Assert.Equal(1f, star.color.a, 3);
			Assert.Equal(Enum.cardState.locked, leader3.getCardState());
			// Tier 3 stays locked at 0 points after tier 2 is unlocked. Adding 24 makes it ready.
			Human.AddEvoPoints(24);
			Assert.Equal(Enum.cardState.readyToUnlock, leader3.getCardState());
			Run("click CardSlot0/Leader2", "tile 19");
			Assert.Equal("Leader2", Unit(19).name);
		}

		[Fact]
		public void UnlockingTierTwoLeavesTierThreeReadyWhenThePointsLeftCoverIt()
		{
			StartWithoutAi();
			Card leader3 = Human.getHand().getCard(Enum.handIndexes.card02);
			// 36 points minus tier 2's 12 leaves 24, which is already enough for tier 3 to be
			// ready.
			Human.AddEvoPoints(36);
			Run("click CardSlot0/CardSlotCover", "click CardSlot0/Leader2", "wait 0.5");
			Assert.Equal(24, Human.GetEvoPoints());
			Assert.Equal(Enum.cardState.readyToUnlock, leader3.getCardState());
		}

		[Fact]
		public void LegendaryWeaponIsUsableOnceThePointsCoverItsCostAndUsingItRaisesTheCost()
		{
			StartWithoutAi();
			Card weapon = Human.getHand().LegendaryWeapon;
			// The weapon costs 30: at 29 it stays locked, and at 30 its slot shows the ready
			// bullet texture.
			Human.AddEvoPoints(29);
			Run("wait 0.1");
			Assert.Equal(Enum.cardState.locked, weapon.getCardState());
			Human.AddEvoPoints(1);
			Run("wait 0.1");
			Assert.Equal("cardBulletTexture", Find<GUITexture>("LegendaryWeapon").texture.name);
			Run("click LegendaryWeapon", "tile 19", "wait 0.1");
			Assert.Equal("Legendary", Unit(19).name);
			Assert.Equal(0, Human.GetEvoPoints());
			// Using the weapon spends the 30 points and raises the cost to 40, so the next 30
			// points leave it locked.
			Assert.Equal(40, weapon.getUnlockCost());
			Human.AddEvoPoints(30);
			Run("wait 0.1");
			Assert.Equal(Enum.cardState.locked, weapon.getCardState());
			Assert.Equal("cardBulletLockedTexture", Find<GUITexture>("LegendaryWeapon").texture.name);
		}

		[Fact]
		public void TierFollowsTheThresholdsAndPointsStopAtTheLast()
		{
			StartWithoutAi();
			// The running totals are 29, 30, 79, 80, 99, 100 and 150. Tier becomes 1 at 30, 2 at
			// 80 and 3 at 100, and the total is held at 100.
			int[] add = { 29, 1, 49, 1, 19, 1, 50 };
			int[] tier = { 0, 1, 1, 2, 2, 3, 3 };
			for (int i = 0; i < add.Length; i++)
			{
				Human.AddEvoPoints(add[i]);
				Assert.Equal(tier[i], Human.GetTier());
			}
			Assert.Equal(100, Human.GetEvoPoints());
		}

		[Fact]
		public void UpgradesTurnReadyWithEnoughPointsAndBackToLockedWithoutButOtherStatesStay()
		{
			StartWithoutAi();
			Hand hand = Human.getHand();
			// 10 points make card31 ready, while card01, which needs 12, stays locked. The
			// cantBeUnlocked and unlocked cards do not change.
			Human.AddEvoPoints(10);
			Assert.Equal(Enum.cardState.readyToUnlock, hand.getCard(Enum.handIndexes.card31).getCardState());
			Assert.Equal(Enum.cardState.locked, hand.getCard(Enum.handIndexes.card01).getCardState());
			Assert.Equal(Enum.cardState.cantBeUnlocked, hand.getCard(Enum.handIndexes.card32).getCardState());
			Assert.Equal(Enum.cardState.unlocked, hand.getCard(Enum.handIndexes.card30).getCardState());
			// Taking one point away drops card31 back to locked, so readiness follows the current
			// total.
			Human.AddEvoPoints(-1);
			Assert.Equal(Enum.cardState.locked, hand.getCard(Enum.handIndexes.card31).getCardState());
		}
	}
}
