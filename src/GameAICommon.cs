/*
 * Static helpers for the AI's planning: comparers that order hand cards and PRV entries, checks of
 * whether a territory range covers a distance, searches for the nearest usable tile in a list of
 * tile indexes, and removal of every card sharing a slot. They hold no state. Card comparers
 * return a negative value to put _a first. Tile searches skip indexes outside HexGrid.HexTiles and
 * measure distance on the x/z plane through CardManager.GetRangeBetweenPoints.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameAICommon {
	
	///////////////
	// Sorting   //
	///////////////

	//chosen by highest value, if value is the same, chose by lowest range.
	public static int CompareCardListValueThenTerritoryThenCoolDown(handCardStruct _a, handCardStruct _b){		
		// b - a puts the higher cardValue first. Ties go to the smaller territory range, then to
		// the shorter remaining cooldown.
		int _valueCompare = (_b.cardValue - _a.cardValue);
		if (_valueCompare != 0)
			return _valueCompare;
        int _rangeCompare = _a.handTerritoryRange - _b.handTerritoryRange;
        if (_rangeCompare != 0)
            return _rangeCompare;
        // The float cooldown difference is truncated to int, so gaps under 1 count as ties: 0.4 vs
        // 0.9 gives (int)-0.5 = 0.
        int _coolDownCompare = (int)(_a.remainCoolDown - _b.remainCoolDown);
		return _coolDownCompare;		
	}


	public static int CompareCardListValueThenCoolDownThenTerritory(handCardStruct _a, handCardStruct _b){		
		int _valueCompare = (_b.cardValue - _a.cardValue);
		if (_valueCompare != 0)
			return _valueCompare;
		int _coolDownCompare = (int)(_a.remainCoolDown - _b.remainCoolDown);
		if (_coolDownCompare != 0)
			return _coolDownCompare;
        // Unlike the first comparer, the larger territory range wins the final tie.
        int _rangeCompare = _b.handTerritoryRange - _a.handTerritoryRange;
		return _rangeCompare;
	}


	public static int CompareCardListCoolDownThenValueThenTerritory(handCardStruct _a, handCardStruct _b){		
		// The shortest remaining cooldown comes first; only then do value and range decide.
		int _coolDownCompare = (int)(_a.remainCoolDown - _b.remainCoolDown);
		if (_coolDownCompare != 0)
			return _coolDownCompare;
		int _valueCompare = (_b.cardValue - _a.cardValue);
		if (_valueCompare != 0)
			return _valueCompare;
		int _rangeCompare = _b.handTerritoryRange - _a.handTerritoryRange;
		return _rangeCompare;
	}

	public static int PrvSortCompare(AiPrvStruct a, AiPrvStruct b){
		// The highest PRV comes first; equal PRVs go to the entry closer to own territory.
		int val = b.m_prvValue - a.m_prvValue;
		if (val != 0) 
			return val;
		return a.m_distToOwTerritory - b.m_distToOwTerritory;
	}

	////////////////
	// Distance   //
	////////////////

    /// <summary>
    /// Tell if target tile distance is reachable
    /// </summary>
    /// <param name="_tileDist">The target tile distance</param>
    /// <param name="_territoryRange">show tile range</param>
    public static bool isDistReachableByTerritoryRange(int _tileDist, int _territoryRange){
		// A range r covers distances up to 2r-1. Range 2 reaches distance 3, so distance 4 needs
		// range 3.
		return (_territoryRange * 2) - 1 >= _tileDist;
	}

    /// <summary>
    /// Check if there is a hand card that contain the target distance from a card stack
    /// </summary>
    public static bool checkNeedLastCard(int _tileDist, List<handCardStruct> _handCardList) {
        // Returns true as soon as any single remaining card can cover the leftover distance; an
        // empty list gives false.
        for (int i = 0; i < _handCardList.Count; i++)
        {
            if (isDistReachableByTerritoryRange(_tileDist, _handCardList[i].handTerritoryRange))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Gets the nearest distance to given tile positions, skipping occupied and obstacle tiles
    /// </summary>
    public static int GetNearestDistance(Vector3 pos, int[] tiles){
		// Stays -1 when no tile qualifies; occupied and obstacle tiles are skipped.
		int closestDist = -1;
		int currDist = -1;

		foreach(int tile in tiles){
			if(tile < HexGrid.HexTiles.Count && tile >= 0){
				if (!HexGrid.GetTile(tile).tileOccupied 
					&& !HexGrid.isTileObstacle(tile)){
                    Vector2 target = new Vector2((HexGrid.HexTiles[tile] as GameObject).transform.position.x, (HexGrid.HexTiles[tile] as GameObject).transform.position.z);
                    currDist = CardManager.GetRangeBetweenPoints(new Vector2(pos.x, pos.z), target);
					
					if(closestDist == -1 || currDist <= closestDist)
						closestDist = currDist;
				}
			}
		}

		return closestDist;
	}

	public static int[] GetEmptyTilesClosestToPoint(Vector3 pos, int[] tiles, int minRange = 0){
		List<int> emptyTiles = new List<int>();

		// Keeps every tile tied at the smallest distance that is still at least minRange. Relic
		// tiles are also excluded. The result is empty if nothing qualifies.
		int closestDist = -1;
		int currDist = -1;

		foreach(int tile in tiles){
			if(tile < HexGrid.HexTiles.Count && tile >= 0){
				if (!HexGrid.GetTile(tile).tileOccupied 
					&& !HexGrid.isTileObstacle(tile)
					&& !HexGrid.isTileRelic(tile)){
                    Vector2 target = new Vector2((HexGrid.HexTiles[tile] as GameObject).transform.position.x, (HexGrid.HexTiles[tile] as GameObject).transform.position.z);
                    currDist = CardManager.GetRangeBetweenPoints(new Vector2(pos.x, pos.z), target);
					
					// Example with minRange 1 and distances 0, 3, 2, 2: the 0 is ignored, then
					// {3}, cleared to {2}, then {2, 2}.
					if(closestDist != -1 && currDist >= minRange){
						if(currDist < closestDist)
							emptyTiles.Clear();

						if(currDist <= closestDist){
							emptyTiles.Add(tile);
							closestDist = currDist;
						}
					} else if (closestDist == -1 && currDist >= minRange) {
						emptyTiles.Add(tile);
						closestDist = currDist;
					}
				}
			}
		}

		return emptyTiles.ToArray();
	}

	/// <summary>
	/// Removes the card from hand card list by slot value of the card
	/// </summary>
	public static void removeCardInSameSlot(ref List<handCardStruct> _handCardList, int _slotIndex){		
		for(int i=0; i < _handCardList.Count; i++)
		{
			if (_handCardList [i].slotIndex == _slotIndex) {
				_handCardList.RemoveAt (i);
				// The step back rechecks the element that shifted into index i, so every card with
				// that slot is removed.
				i--;
			}
		}
	}
}
