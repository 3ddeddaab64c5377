/*
 * Loads the shipped unit data and checks card trees by type and unit lookups by id. Each test
 * loads the data itself before any lookup.
 */
using Xunit;

namespace Game.Tests
{
	// The shipped Resources/Xml/UnitData.xml read through XmlManager and UnitDataReader.
	public class UnitDataTests
	{
		[Fact]
		public void CardTypeTreeGivesItsThreeIdsInTierOrder()
		{
			UnitDataReader.loadUnitData();
			Assert.Equal(new[] { 1, 6, 7 }, UnitDataReader.getCardTreeWithType((int)Enum.card.soldier));
			int[] healer = UnitDataReader.getCardTreeWithType((int)Enum.card.healer);
			Assert.Equal(19, healer[0]);
			// The healer's three ids hold tiers 1, 2 and 3, in that order.
			for (int tier = 0; tier < 3; tier++) Assert.Equal(tier + 1, UnitDataReader.GetUnit(healer[tier]).tier);
		}

		[Fact]
		public void GetUnitFindsTierThreeUnitsAndTheLegendaryWeapon()
		{
			UnitDataReader.loadUnitData();
			Unit sniper3 = UnitDataReader.GetUnit(18);
			Assert.Equal(3, sniper3.tier);
			Assert.Equal((int)Enum.card.sniper, sniper3.type);
			Unit legendary = UnitDataReader.GetUnit(22);
			Assert.Equal((int)Enum.objectType.OBJECT_LEGEND, legendary.objectType);
			// An id with no matching unit returns null.
			Assert.Null(UnitDataReader.GetUnit(999));
		}
	}
}
