/*
 * Checks unit abilities in a Map01 match with the AI player off. Each test places units by card id
 * for the human or the AI side, then runs frames until one unit's counter ("atkCt", "atkedCt",
 * "healCt" or "killCt") reaches a value. It then reads HP, modded damage or modded attack
 * interval, so the numbers before and after that step show what the ability did. A later wait
 * shows the effect wearing off. Short waits of 0.1 to 0.5 s let the next frames apply a change
 * before it is read.
 */
using Xunit;

namespace Game.Tests
{
	// Abilities that come with attacking: each placed unit's numbers before and after its ability acts.
	public class AttackAbilityTests : AbilityTest
	{
		[Fact]
		public void FirstStrikeOnEnemyGroundLandsHalfAgainAsHardThenEnds()
		{
			StartWithoutAi();
			CardObjects soldier = Place(Human, 25, 1), vanguard = Place(Ai, 26, 6);
			Until(() => vanguard.GetCounterValue("atkCt") == 1);
			// On enemy ground the first hit deals 16 against a modded damage of 11: 11 × 1.5 is
			// 16.5, which comes out as 16.
			Assert.Equal(16, vanguard.GetCounterValue("atkDmg"));
			Assert.Equal(11, vanguard.GetModdedAttackDmg());
			Run("wait 0.5");
			// 84 is the soldier's 100 HP less that one 16-point hit.
			Assert.Equal(84, soldier.GetHP());
		}

		[Fact]
		public void FrenzyAddsDamageOnTheSameTargetLosesHalfOnItsLossAndTheRestLater()
		{
			StartWithoutAi();
			CardObjects berserker = Place(Human, 24, 10), tanker = Place(Ai, 25, 5);
			Assert.Equal(15, berserker.GetModdedAttackDmg());
			Until(() => berserker.GetCounterValue("atkCt") == 2);
			// Base damage 15 has become 17 after two attacks on the same tanker.
			Assert.Equal(17, berserker.GetModdedAttackDmg());
			Kill(tanker);
			Run("wait 0.2");
			// Losing the target halves the bonus of 2 to 1, giving 16; the rest is gone 3 s later,
			// back to 15.
			Assert.Equal(16, berserker.GetModdedAttackDmg());
			Run("wait 3");
			Assert.Equal(15, berserker.GetModdedAttackDmg());
		}

		[Fact]
		public void GloatAddsDamageForAKill()
		{
			StartWithoutAi();
			CardObjects berserker = Place(Human, 24, 11), soldier = Place(Ai, 25, 1);
			// Leaves the soldier on 1 of its 100 HP, so the berserker's next hit kills it and the
			// kill raises 18 to 21.
			soldier.Damage(99);
			Assert.Equal(18, berserker.GetModdedAttackDmg());
			Until(() => berserker.GetCounterValue("killCt") == 1);
			Run("wait 0.1");
			Assert.Equal(21, berserker.GetModdedAttackDmg());
		}

		[Fact]
		public void RagingRoarWoundsTheEnemiesInTerritoryAfterFiveHits()
		{
			StartWithoutAi();
			CardObjects berserker = Place(Human, 24, 11), far = Place(Ai, 40, 1);
			Place(Ai, 25, 5);
			Until(() => berserker.GetCounterValue("atkedCt") == 4);
			// The AI soldier on 40 keeps its 100 HP through the berserker's fourth "atkedCt" and
			// loses 10 just after the fifth.
			Assert.Equal(100, far.GetHP());
			Until(() => berserker.GetCounterValue("atkedCt") == 5);
			Run("wait 0.1");
			Assert.Equal(90, far.GetHP());
		}

		[Fact]
		public void CrippleStacksOnTheTargetsDamageDownToItsCapAndWearsOff()
		{
			StartWithoutAi();
			CardObjects sniper = Place(Human, 24, 17), soldier = Place(Ai, 40, 1);
			// A cap of -2 is set on the placed sniper before its first attack. The soldier's
			// damage of 8 drops by 1 per hit, to 7 and then 6, and is still 6 after the fourth
			// hit.
			sniper.GetComponent<AbilityCripple>().dmgCap = -2;
			Until(() => sniper.GetCounterValue("atkCt") == 1);
			Assert.Equal(7, soldier.GetModdedAttackDmg());
			Until(() => sniper.GetCounterValue("atkCt") == 2);
			Assert.Equal(6, soldier.GetModdedAttackDmg());
			Until(() => sniper.GetCounterValue("atkCt") == 4);
			Run("wait 0.1");
			Assert.Equal(6, soldier.GetModdedAttackDmg());
			Kill(sniper);
			Run("wait 2.1");
			// 2.1 s after the sniper dies, the soldier is back at its base 8.
			Assert.Equal(8, soldier.GetModdedAttackDmg());
		}

		[Fact]
		public void FearAttackSlowsTheEnemiesAroundTheTargetForAWhile()
		{
			StartWithoutAi();
			CardObjects target = Place(Ai, 40, 1), near = Place(Ai, 48, 1), leader = Place(Human, 24, 13);
			Until(() => leader.GetCounterValue("atkCt") == 1);
			// The value is the time between attacks: the target and its neighbour on 48 go from
			// 1.2 s to 1.4 s, so they attack less often. The neighbour is back at 1.2 s 3.1 s
			// after the leader dies.
			Assert.Equal(1.4f, target.GetModdedAttackSpeed(), 4);
			Assert.Equal(1.4f, near.GetModdedAttackSpeed(), 4);
			Kill(leader);
			Run("wait 3.1");
			Assert.Equal(1.2f, near.GetModdedAttackSpeed(), 4);
		}

		[Fact]
		public void EvasionDodgesTheHitAfterFour()
		{
			StartWithoutAi();
			CardObjects jester = Place(Human, 24, 8), soldier = Place(Ai, 25, 1);
			Until(() => jester.GetCounterValue("atkedCt") == 4);
			Run("wait 0.1");
			// After four hits taken, the jester has one dodge ready at 53 HP. The soldier's fifth
			// attack uses it up, so HP stays 53 and dodgeCount is back at 0.
			Assert.Equal(1, jester.dodgeCount);
			Assert.Equal(53, jester.GetHP());
			Until(() => soldier.GetCounterValue("atkCt") == 5);
			Run("wait 0.5");
			Assert.Equal(0, jester.dodgeCount);
			Assert.Equal(53, jester.GetHP());
		}

		[Fact]
		public void LinkPainEchoesAHitOntoTheEnemiesInTerritory()
		{
			StartWithoutAi();
			CardObjects far = Place(Ai, 40, 1);
			Place(Ai, 25, 1);
			CardObjects jester = Place(Human, 24, 9);
			Until(() => jester.GetCounterValue("atkedCt") == 1);
			// After its first hit taken, the jester reads 92 while the far soldier still has 100.
			// About 0.8 s later the far soldier has lost 4.
			Assert.Equal(92, jester.GetHP());
			Assert.Equal(100, far.GetHP());
			Run("wait 0.8");
			Assert.Equal(96, far.GetHP());
		}

		[Fact]
		public void HealingHandsHealsTheNearestAllyOnTheFifthAttack()
		{
			StartWithoutAi();
			CardObjects ally = Place(Human, 16, 1);
			ally.Damage(20);
			CardObjects healer = Place(Human, 24, 20);
			Place(Ai, 40, 1);
			Until(() => healer.GetCounterValue("atkCt") == 4);
			Run("wait 0.1");
			// The ally hurt to 80 is not healed through the fourth attack; the fifth heals it by
			// 5, to 85.
			Assert.Equal(80, ally.GetHP());
			Until(() => healer.GetCounterValue("atkCt") == 5);
			Run("wait 0.1");
			Assert.Equal(85, ally.GetHP());
		}
	}

	// Abilities that come with healing, arriving or the ground around the unit.
	public class SupportAbilityTests : AbilityTest
	{
		[Fact]
		public void HealMendsAHurtAllyInRangeEveryTwoSeconds()
		{
			StartWithoutAi();
			CardObjects ally = Place(Human, 16, 1);
			ally.Damage(20);
			Place(Human, 24, 19);
			Run("wait 0.1");
			// The ally hurt to 80 is healed by 5 within 0.1 s of the healer's arrival and by 5
			// more 2 s later.
			Assert.Equal(85, ally.GetHP());
			Run("wait 2");
			Assert.Equal(90, ally.GetHP());
		}

		[Fact]
		public void OverchargeDoublesTheDamageOfAlliesInRangeAfterFiveHealsForTwoSeconds()
		{
			StartWithoutAi();
			CardObjects ally = Place(Human, 16, 1);
			ally.Damage(50);
			CardObjects healer = Place(Human, 24, 21);
			Until(() => healer.GetCounterValue("healCt") == 4);
			Run("wait 0.1");
			Assert.Equal(8, ally.GetModdedAttackDmg());
			Until(() => healer.GetCounterValue("healCt") == 5);
			Run("wait 0.1");
			// The ally's damage of 8 doubles to 16 on the fifth heal while the healer keeps its
			// own 10; 2.1 s later the ally is back at 8.
			Assert.Equal(16, ally.GetModdedAttackDmg());
			Assert.Equal(10, healer.GetModdedAttackDmg());
			Run("wait 2.1");
			Assert.Equal(8, ally.GetModdedAttackDmg());
		}

		[Fact]
		public void ClassSynergyShortensTheHandCooldownWhenCalledInRightAfterItsOwnCard()
		{
			StartWithoutAi();
			Hand hand = Human.getHand();
			Human.AddEvoPoints(12);
			hand.upgradeCard(Enum.handIndexes.card31);
			Run("wait 0.1");
			Human.AddEvoPoints(24);
			hand.upgradeCard(Enum.handIndexes.card32);
			Run("wait 0.1");
			Assert.True(GameFlow.placeCardOnMap(Human, 19, Enum.handIndexes.card32));
			Run("wait 7.1");
			// After the first card32 placement the hand cooldown reads 7; calling card32 in again
			// right after its own card makes it 5.
			Assert.Equal(7f, hand.getHandCooldown());
			Assert.True(GameFlow.placeCardOnMap(Human, 20, Enum.handIndexes.card32));
			Until(Unit(20).HasInit);
			Run("wait 0.1");
			Assert.Equal(5f, hand.getHandCooldown());
		}

		[Fact]
		public void SummoningTauntDrawsTheEnemiesInReachOntoTheArrival()
		{
			StartWithoutAi();
			CardObjects soldier = Place(Human, 24, 1), enemy = Place(Ai, 32, 1);
			Run("wait 0.2");
			Assert.Same(soldier, enemy.GetAttackTarget());
			CardObjects tanker = Place(Human, 40, 15);
			Run("wait 0.1");
			// The enemy on 32 first targets the soldier on 24; within 0.1 s of the tanker's
			// arrival on 40 it targets the tanker instead.
			Assert.Same(tanker, enemy.GetAttackTarget());
		}

		[Fact]
		public void ProximitySkinReducesDamageWhileEnemyGroundLiesInItsTerritory()
		{
			StartWithoutAi();
			CardObjects tanker = Place(Human, 24, 14);
			Run("wait 0.2");
			tanker.Damage(10);
			Assert.Equal(220, tanker.GetHP());
			CardObjects rival = Place(Ai, 40, 14);
			Run("wait 0.2");
			tanker.Damage(10);
			// Alone, a 10-point hit costs the tanker 10 (220). With the AI tanker on 40 it costs 8
			// (212), and once the rival is dead it costs 10 again (202).
			Assert.Equal(212, tanker.GetHP());
			Kill(rival);
			Run("wait 0.2");
			tanker.Damage(10);
			Assert.Equal(202, tanker.GetHP());
		}

		[Fact]
		public void ProximityShyFiresFasterAndTakesLessWhileEnemyGroundLiesInItsTerritory()
		{
			StartWithoutAi();
			CardObjects sniper = Place(Human, 24, 18);
			Run("wait 0.2");
			Assert.Equal(1.8f, sniper.GetModdedAttackSpeed(), 4);
			CardObjects rival = Place(Ai, 40, 14);
			Run("wait 0.2");
			// The interval is 1.8 s alone and 1.2 s with the rival on 40. A 10-point hit then
			// leaves 67 HP, and the interval is back at 1.8 s after the rival dies.
			Assert.Equal(1.2f, sniper.GetModdedAttackSpeed(), 4);
			sniper.Damage(10);
			Assert.Equal(67, sniper.GetHP());
			Kill(rival);
			Run("wait 0.2");
			Assert.Equal(1.8f, sniper.GetModdedAttackSpeed(), 4);
		}
	}
}
