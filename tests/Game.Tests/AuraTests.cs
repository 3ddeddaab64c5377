/*
 * Places human units around a soldier or tanker in a Map01 match with the AI off, and reads what
 * auras give: modded damage and attack interval while the aura's unit lives and after it dies, and
 * a share of a hit moved onto the tanker. When several auras of one name reach a unit, the test
 * checks which one is in power.
 */
using Xunit;

namespace Game.Tests
{
	// Auras: what they give the friends in their range, and which of two auras of a name is in power.
	public class AuraTests : AbilityTest
	{
		[Fact]
		public void LeadershipRaisesDamageAndAttackSpeedOfAlliesInRangeUntilTheLeaderDies()
		{
			StartWithoutAi();
			CardObjects soldier = Place(Human, 16, 1), leader = Place(Human, 24, 12);
			Run("wait 0.1");
			// The soldier's damage of 8 becomes 9, and its 1.2 s interval is divided by 1.15.
			Assert.Equal(9, soldier.GetModdedAttackDmg());
			Assert.Equal(1.2f * 100 / 115, soldier.GetModdedAttackSpeed(), 4);
			Kill(leader);
			Run("wait 0.7");
			Assert.Equal(8, soldier.GetModdedAttackDmg());
			Assert.Equal(1.2f, soldier.GetModdedAttackSpeed(), 4);
		}

		[Fact]
		public void ChannelPainTakesAShareOfTheHitsOnAlliesInRange()
		{
			StartWithoutAi();
			CardObjects tanker = Place(Human, 24, 15), soldier = Place(Human, 32, 1);
			Place(Ai, 40, 2);
			Until(() => soldier.GetCounterValue("atkedCt") == 1);
			Assert.Equal(95, soldier.GetHP());
			Run("wait 0.1");
			Assert.Equal(299, tanker.GetHP());
		}

		[Fact]
		public void StrongestAuraOfANameIsInPowerTheLoserIsToldAndWinsAgainWhenTheWinnerGoes()
		{
			StartWithoutAi();
			CardObjects soldier = Place(Human, 16, 1);
			Place(Human, 24, 12);
			Place(Human, 8, 12);
			Run("wait 0.1");
			// Two equal leaders in range give a single +1 between them, not +2.
			Assert.Equal(9, soldier.GetModdedAttackDmg());
			CardObjects strong = Summon(Human, 17, 12);
			// Set while the unit is still summoning, before the wait for HasInit.
			strong.GetComponent<AuraLeadershipAura>().bonusDmgFrac = 0.5f;
			Until(strong.HasInit);
			Run("wait 0.1");
			// The stronger aura gives 8 × 1.5 = 12, and of the three same-named effects on the
			// soldier only the strong one's is in power.
			Assert.Equal(12, soldier.GetModdedAttackDmg());
			BaseEffectClass[] all = soldier.GetAbilityEffectsByName("AuraDmgPlusFrac");
			Assert.Equal(3, all.Length);
			foreach (BaseAuraEffectClass eft in all)
				Assert.Equal(eft.source.cardObject == strong, eft.inPower);
			// Of the two weak auras left, one wins the bid.
			Kill(strong);
			Run("wait 0.7");
			// With the strong leader gone, one weak aura is back in power: 9 damage and the 1.15
			// speed-up.
			Assert.Equal(9, soldier.GetModdedAttackDmg());
			Assert.Equal(1.2f * 100 / 115, soldier.GetModdedAttackSpeed(), 4);
		}
	}
}
