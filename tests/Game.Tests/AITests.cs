using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The AI opponent (player 0): its GameAI analyses the board, decides cards for the best tiles and places them.
	public class AITests : HostTest
	{
		static Player AI { get { return PlayerManager.getPlayer((int)Enum.player.AI1); } }

		static List<int> AIUnitTiles()
		{
			List<int> tiles = new List<int>();
			for (int t = 0; t < HexGrid.HexTiles.Count; t++)
			{
				CardObjects unit = HexGrid.GetTile(t).unitInTile;
				if (unit != null && unit.GetFaction() == 0 && unit.objectType() != (int)Enum.objectType.OBJECT_HQ) tiles.Add(t);
			}
			return tiles;
		}

		[Fact]
		public void AIPlacesUnitsOnFreeTilesInRangeOfItsTerritoryWaitingBetweenPlacements()
		{
			StartMatch(seed: 2);
			Assert.True(AI.isAI());
			Assert.NotNull(GameObject.Find("GameAI0").GetComponent<GameAI>());
			// GameFlow's fallback hand for a player without a card set: leader trees in slots 0-2, soldier trees in 3-4.
			Assert.Equal(4, AI.getHand().getCard(Enum.handIndexes.card00).getCardCode());
			Assert.Equal(1, AI.getHand().getCard(Enum.handIndexes.card40).getCardCode());
			HashSet<int> seen = new HashSet<int>(AIUnitTiles());
			List<float> times = new List<float>();
			for (int frame = 0; frame < 600; frame++)
			{
				bool[,] legal = new bool[3, HexGrid.HexTiles.Count];
				for (int t = 0; t < HexGrid.HexTiles.Count; t++)
					for (int r = 1; r <= 2; r++)
						legal[r, t] = HexGrid.getTilePlacable(t) && AI.IsIndexInRange(t, r);
				Run("wait 0.034");
				foreach (int t in AIUnitTiles())
					if (seen.Add(t))
					{
						Assert.True(legal[HexGrid.GetTile(t).unitInTile.getTerritoryRange(), t], "tile " + t);
						times.Add(Time.time);
					}
			}
			Assert.True(times.Count >= 3);
			for (int i = 1; i < times.Count; i++) Assert.True(times[i] - times[i - 1] >= 1f);
			Assert.True(Log.ToString().Split("Pending Waiting Time").Length > times.Count);
		}

		[Fact]
		public void PauseStopsTheAIPlacingAndResumeRestartsIt()
		{
			StartMatch(seed: 2);
			Run("wait 3");
			GameFlow.pauseGame();
			int placed = AIUnitTiles().Count;
			Run("wait 15");
			Assert.Equal(placed, AIUnitTiles().Count);
			GameFlow.resumeGame();
			Run("wait 10");
			Assert.True(AIUnitTiles().Count > placed);
		}

		[Fact]
		public void AMissionWithTheAIOffHasNoAIPlayer()
		{
			GameFlow.setMissionSelection(new MissionType { missionID = 1, missionAIOn = false, missionMapName = "Map01", missionBGMName = "bgm_DrumOfWar",
				missionTierUnlock = 3, missionBestTime = 120, missionBestTimeMultipler = 2 });
			try
			{
				Start((int)Enum.scene.gamePlay);
				Run("wait 10");
				Assert.False(AI.isAI());
				Assert.Null(GameObject.Find("GameAI0"));
				Assert.Null(HexGrid.GetTile(68).unitInTile);
				Assert.Equal(new[] { 52 }, AIUnitTiles());
			}
			finally { GameFlow.setQuickPlayMapSelection(new QuickPlayType { mapName = "Map01" }); }
		}

		[Fact]
		public void PathDistanceGoesAroundObstaclesAndStopsAtOwnTerritory()
		{
			StartMatch();
			GameAIManager.stopAllGameAI();
			Assert.Equal(new KeyValuePair<int, int>(68, 0), GameAIManager.getPathDistance(68, 68, 0));
			// 33 is an obstacle between 32 and 34: three steps round it instead of two.
			Assert.Equal(new KeyValuePair<int, int>(34, 3), GameAIManager.getPathDistance(32, 34, 0, false));
			Assert.Equal(new KeyValuePair<int, int>(68, 7), GameAIManager.getPathDistance(11, 68, 0, false));
			// Until territory: the search ends on the first tile the AI owns, or at once inside it.
			KeyValuePair<int, int> edge = GameAIManager.getPathDistance(11, 68, 0);
			Assert.Equal((int)Enum.player.AI1, HexGrid.GetTile(edge.Key).GetOwner());
			Assert.Equal(GameAIManager.getPathDistance(11, edge.Key, 0, false), edge);
			Assert.InRange(edge.Value, 1, 6);
			Assert.Equal(new KeyValuePair<int, int>(60, 0), GameAIManager.getPathDistance(60, 68, 0));
		}

		[Fact]
		public void TheAnalysisScoresUnitsAndRelicsByTheirDistanceToTheOtherSidesTerritory()
		{
			StartMatch();
			System.Func<int, string> prv = t => GameObject.Find("prvIndicator" + t).GetComponent<TextMesh>().text;
			// Relic 36, one step from both sides: default 10, neutral 40, 15 for the human's territory, 20 for the AI's.
			Assert.Equal("85", prv(36));
			// The AI's soldier on 52 and the human HQ on 11 lie 2 to 5 steps from the other side's territory: 3 and 5 of their totals.
			Assert.Equal("17", prv(52));
			Assert.Equal("38", prv(11));
		}

		[Fact]
		public void Top5TilesAreTheFiveHighestTotalsThenNearestOwnTerritory()
		{
			StartMatch();
			GameAIManager.stopAllGameAI();
			AIPrvList prv = new AIPrvList();
			prv.initPrvList(GameObject.Find("GameAI0").GetComponent<GameAI>());
			// Map defaults: 36 has 10 (taken back to 0, so skipped), 35 and 37 have 4; 12 and 4 lie past the fifth total.
			int[][] added = { new[] { 11, 50 }, new[] { 3, 30 }, new[] { 60, 30 }, new[] { 20, 20 }, new[] { 2, 15 }, new[] { 4, 12 }, new[] { 36, -10 } };
			foreach (int[] a in added) prv.addPrv(a[0], a[1]);
			AiPrvStruct[] top = prv.getTop5FromPRVList();
			Assert.Equal(new[] { 11, 60, 3, 20, 2 }, System.Array.ConvertAll(top, p => p.m_tileIndex));
			Assert.Equal(new[] { 50, 30, 30, 20, 15 }, System.Array.ConvertAll(top, p => p.m_prvValue));
			Assert.Equal(0, top[1].m_distToOwTerritory);
			Assert.True(top[2].m_distToOwTerritory > 0);
		}

		[Fact]
		public void CardsSortByCooldownOrValueOrTerritoryAsEachComparerSays()
		{
			handCardStruct a = new handCardStruct { slotIndex = 0, cardValue = 5, remainCoolDown = 0, handTerritoryRange = 1 };
			handCardStruct b = new handCardStruct { slotIndex = 1, cardValue = 5, remainCoolDown = 0, handTerritoryRange = 2 };
			handCardStruct c = new handCardStruct { slotIndex = 2, cardValue = 9, remainCoolDown = 3, handTerritoryRange = 1 };
			handCardStruct d = new handCardStruct { slotIndex = 3, cardValue = 5, remainCoolDown = 2, handTerritoryRange = 1 };
			System.Func<System.Comparison<handCardStruct>, int[]> order = cmp => {
				List<handCardStruct> l = new List<handCardStruct> { a, b, c, d };
				l.Sort(cmp);
				return l.ConvertAll(h => h.slotIndex).ToArray();
			};
			Assert.Equal(new[] { 1, 0, 3, 2 }, order(GameAICommon.CompareCardListCoolDownThenValueThenTerritory));
			Assert.Equal(new[] { 2, 1, 0, 3 }, order(GameAICommon.CompareCardListValueThenCoolDownThenTerritory));
			Assert.Equal(new[] { 2, 0, 3, 1 }, order(GameAICommon.CompareCardListValueThenTerritoryThenCoolDown));
		}

		[Fact]
		public void ClosestEmptyTilesSkipOccupiedObstacleAndRelicTiles()
		{
			StartMatch();
			// Round tile 44: relic 36, obstacle 45, the preset soldier on 52 and free 53 are all one step away, 60 two.
			Vector3 pos = HexGrid.GetTileGO(44).transform.position;
			Assert.Equal(new[] { 53 }, GameAICommon.GetEmptyTilesClosestToPoint(pos, new[] { 36, 45, 52, 53, 60 }));
			// With a minimum range of 2, the nearer 53 is no baseline: 60 is the closest that qualifies.
			Assert.Equal(new[] { 60 }, GameAICommon.GetEmptyTilesClosestToPoint(pos, new[] { 53, 60 }, 2));
		}
	}
}
