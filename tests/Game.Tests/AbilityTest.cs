using System;
using Xunit;

namespace Game.Tests
{
	/// <summary>A match without the AI player where a test places units of either side, as the players place them.</summary>
	public abstract class AbilityTest : MatchWithoutAiTest
	{
		/// <summary>The player's unit of this card id on a tile, once it has appeared.</summary>
		protected CardObjects Place(Player player, int tile, int cardId)
		{
			CardObjects unit = Summon(player, tile, cardId);
			Until(unit.HasInit);
			return unit;
		}

		/// <summary>The player's unit of this card id on a tile, still summoning.</summary>
		protected static CardObjects Summon(Player player, int tile, int cardId)
		{
			player.placeCardObjectOnMap(tile, UnitDataReader.getGameObjectResource(cardId), UnitDataReader.GetUnit(cardId).objectType, cardId);
			return Unit(tile);
		}

		/// <summary>Takes all its HP in one hit that nothing dodges or reduces; the unit dies in the next frame.</summary>
		protected static void Kill(CardObjects unit) { unit.Damage(unit.GetHP(), false); }

		/// <summary>Runs frames one by one until the condition holds (at most 30 s of game time).</summary>
		protected void Until(Func<bool> condition)
		{
			for (int i = 0; i < 900 && !condition(); i++) Run("wait 0.034");
			Assert.True(condition());
		}
	}
}
