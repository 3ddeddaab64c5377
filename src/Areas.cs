using UnityEngine;
using System.Collections.Generic;

public class Areas
{
	private static int propagateRange = 2;
	
	public static int mapWidth;
	public static int mapHeight;
	
	private List<List<int>> areaLists;

	private int[] generatorArea;
	private int verifiedRange;

	private int playerId = -1;

	public Areas()
	{

	}

	public void AddAreaRange0(int idx)
	{
		verifiedRange = -1;
	}

	public void AddAreaRange0List(int[] idxs)
	{
		verifiedRange = -1;
	}

	public bool IsIndexInRange(int idx, int range)
	{
		int[] tempFastList = GetAreaRanged(range);
		// With no area built yet, every index counts as in range.
		if(tempFastList == null) return true;
		foreach(int t_idx in tempFastList)
		{
			if(t_idx == idx)
				return true;
		}
		return false;
	}

	//range is 0-based, returns list of indexes from center out to range including center.
	//center = 0
	//1 = 0..6
	//2 = 0..6&1..18
	//3 = 0..6&1..18&2..36
	//likewise for player generator
	//some player tiles outside of range should end up neutral, since they're no longer in range
	//some neutral tiles should be re-colorized to player color, since they're in range
	//so it goes like this:
	//identify tiles in range from newest area and previous area
	//if center tile changed, we'll have to check/determine newly added tiles
	//subtract tiles from oldrange
	//loop through these tiles to see if they were previously neutral & compensate
	public int[] GetAreaRanged(int range)
	{
		if(areaLists == null)
			return null;
		
		// Range 0 and any range above the last verified one are rebuilt before reading, so edits
		// to range 0 invalidate every wider range.
		if((areaLists.Count - 1) < range || verifiedRange < range)
		{
			GenerateAreaRanged(range);
		}
				
		if(areaLists.Count > range)
		{
			// A copy is returned, so callers cannot alter the cached list.
			return areaLists[range].ToArray();//they're sorted list, don't need the hashset
		}
		Debug.Log("something wrong in Area.GetAreaRanged() with parameter "+range);
		return null;
	}

	public void RemoveCellRange0(int cellIdx)
	{
		if(areaLists == null) return;
		if(areaLists.Count == 0) return;
		// Only a successful removal invalidates the wider ranges; removing an absent index keeps
		// the cache.
		if(areaLists[0].Remove(cellIdx))
		{
			verifiedRange = -1;
		}
	}

	public void RemoveCellRange0List(int[] cellIdx)
	{
		if(areaLists == null) return;
		if(areaLists.Count == 0) return;
		List<int> l = new List<int>(cellIdx);
		List<int> range0List = areaLists[0];
		if(range0List == null) return;
		foreach(int c in cellIdx)
		{
			if(range0List.Remove(c))
			{
				verifiedRange = -1;
			}
		}
	}

	/// <summary>
	/// Throws if no generator area has been set yet, because the lists are created there.
	/// </summary>
	public void RemoveCellRangeAll(int idx)
	{
		foreach(List<int> list in areaLists)
		{
			list.Remove(idx);
		}
	}

	public void SetPlayerId(int val)
	{
		this.playerId = val;
	}

	/// <summary>
	/// The array is held as given; range 0 is flood-filled from it only the first time, when no
	/// lists exist.
	/// </summary>
	public void SetGeneratorArea(int[] ls)
	{
		generatorArea = ls;
		if(areaLists == null)
		{
			areaLists = new List<List<int>>();
		}
		if(areaLists.Count == 0)
			GenerateRangeZero();
	}
	
	//range is 0-based list index of area = slow
	//pass in range, if less than the first range
	//propagate first by calling this function again
	private int[] GenerateAreaRanged(int range)
	{
		
		if(range == 0)
			return GenerateRangeZero();
		
		int[] prev;
		// Rebuilds the previous range first whenever it is missing or not verified, so asking for
		// range 3 on a fresh cache walks 0, 1, 2 and 3 in order.
		if((areaLists.Count - 1) < (range - 1) || verifiedRange < range)
		{
			prev = GenerateAreaRanged(range-1);
		}else {
			prev = areaLists[(range - 1)].ToArray();
		}

		// Range 0 can come back empty of entries when the centre was removed; stop before indexing
		// a missing list.
		if((areaLists.Count - 1) < (range - 1))
		{
			//center removed
			return null;
		}
		verifiedRange = range;

		//add tiles
		List<int> all = new List<int>(areaLists[(range-1)]);
		List<int> newProp = new List<int>(prev);
		foreach ( int p_idx in prev)
		{
			newProp.AddRange(GetSurroundingTileIdx(p_idx));
		}
		all.AddRange(newProp);
		// The stored list is newProp deduplicated and sorted, not the concatenation held in all.
		all = RemoveDuplicates(newProp);

		if(areaLists.Count > range)
			areaLists[range] = all;
		else
			areaLists.Add(all);
		Debug.Log("GenerateAreaRanged "+range+ " For "+playerId+" length "+newProp.Count);
		// The returned array is the same sorted, deduplicated list that was just stored.
		return newProp.ToArray();

	}
	
	
	/// <summary>
	/// Flood fill: starting from the generator tiles, keeps adding neighbours owned by this player
	/// until a pass adds nothing new.
	/// </summary>
	private int[] GenerateRangeZero()
	{
		List<int> ret = new List<int>(generatorArea);//assumes order has been preserved
		int prevCount = 0;
		List<int> newPush = new List<int>(generatorArea);
		int[] prev = newPush.ToArray();
		// The loop stops once a pass leaves the count unchanged, so each pass must only ever add
		// indices.
		while(prevCount != ret.Count)
		{
			newPush.Clear();
			prevCount = ret.Count;
			foreach(int idx in prev)
			{
				int[] surr = GetSurroundingTileIdx(idx);
				foreach(int surrIdx in surr)
				{
					if(HexGrid.GetTile(surrIdx).GetOwner() == playerId)
					{
						//need to cull duplicate or already added values
						newPush.Add(surrIdx);
					}
				}

			}
			// Sorts and dedups in place; the return value can be ignored because the same list is
			// changed.
			RemoveDuplicates(newPush);
			ret.AddRange(newPush);
			RemoveDuplicates(ret);
			prev = newPush.ToArray();
		}
		if(areaLists == null)
			areaLists = new List<List<int>>();
		if(areaLists.Count > 0)
			areaLists[0] = ret;
		else
			areaLists.Add(ret);
		verifiedRange = 0;
		return ret.ToArray();
	}

	public static Tile[] GetSurroundTileObjects(int idx, bool includeself = true)
	{
		int[] surrIds = GetSurroundingTileIdx(idx,includeself);
		List<Tile> surrTiles = new List<Tile>();
		
		foreach(int t_idx in surrIds)
		{
			surrTiles.Add(HexGrid.GetTile(t_idx));
		}
		return surrTiles.ToArray();
	}
	
	//method needed to find surrounding tiles for any tile on the map
	public static int[] GetSurroundingTileIdx(int idx,bool includeself=true)
	{
		List<int> surr = new List<int>();
		if(includeself)
			surr.Add(idx);
		
		//left and right tiles
		if(idx % mapWidth != 0 && !((GameObject)HexGrid.HexTiles[idx - 1]).GetComponent<Tile>().isObstacle)
			surr.Add(idx - 1); //left
		
		if(idx % mapWidth != mapWidth - 1 && !((GameObject)HexGrid.HexTiles[idx + 1]).GetComponent<Tile>().isObstacle)
			surr.Add(idx + 1); //right
		
		// Row parity picks the diagonal offsets: even rows reach idx+width-1 and idx+width, odd
		// rows reach idx+width and idx+width+1.
		bool rowEven = (idx/mapWidth) % 2 == 0;
		bool isWidthEven = mapWidth%2 == 0;
		// Bottom row: idx/width equals height-1, so no tile lies below.
		if((idx/mapWidth) < mapHeight - 1)//bottom row doesn't have bottom tiles
		{
			//idx is in the left column = 0
			if(idx % mapWidth != 0)
			{
				if(rowEven)
				{
					if(!((GameObject)HexGrid.HexTiles[idx + mapWidth - 1]).GetComponent<Tile>().isObstacle)
						surr.Add(idx + mapWidth - 1);//bottom left
				}else {
					if(!((GameObject)HexGrid.HexTiles[idx + mapWidth]).GetComponent<Tile>().isObstacle)
						surr.Add(idx + mapWidth);//bottom left
				}
			}else{
				if(!rowEven && !((GameObject)HexGrid.HexTiles[idx + mapWidth]).GetComponent<Tile>().isObstacle)
					surr.Add(idx + mapWidth); //bottom left
			}
			//idx is in right column = mapWidth-1
			if(idx % mapWidth != mapWidth - 1)
			{
				if(rowEven)
				{
					if(!((GameObject)HexGrid.HexTiles[idx + mapWidth]).GetComponent<Tile>().isObstacle)
						surr.Add(idx + mapWidth);//bottom right
				}else{
					if(!((GameObject)HexGrid.HexTiles[idx + mapWidth + 1]).GetComponent<Tile>().isObstacle)
						surr.Add(idx + mapWidth + 1);//bottom right
				}
			}else{
				if(isWidthEven && rowEven)
				{
					if(!((GameObject)HexGrid.HexTiles[idx + mapWidth]).GetComponent<Tile>().isObstacle)
						surr.Add(idx + mapWidth);//bottom right
				}else if(!isWidthEven){
					if(rowEven)
					{
						if(!((GameObject)HexGrid.HexTiles[idx + mapWidth]).GetComponent<Tile>().isObstacle)
							surr.Add(idx + mapWidth);//bottom right
					}
				}
			}
		}
		
		// Any index below mapWidth is in the top row.
		if(idx >= mapWidth)//top row doesn't have top tiles
		{
			if(idx % mapWidth != 0)
			{
				if(rowEven)
				{
					if(!((GameObject)HexGrid.HexTiles[idx - mapWidth - 1]).GetComponent<Tile>().isObstacle)
						surr.Add(idx - mapWidth - 1);//top left
				}else {
					if(!((GameObject)HexGrid.HexTiles[idx - mapWidth]).GetComponent<Tile>().isObstacle)
						surr.Add(idx - mapWidth);//top left
				}
			}else{
				if(!rowEven && !((GameObject)HexGrid.HexTiles[idx - mapWidth]).GetComponent<Tile>().isObstacle)
					surr.Add(idx - mapWidth); //top left
			}
			if(idx % mapWidth != mapWidth - 1)
			{
				if(rowEven)
				{
					if(!((GameObject)HexGrid.HexTiles[idx - mapWidth]).GetComponent<Tile>().isObstacle)
						surr.Add(idx - mapWidth);//top right
				}else{
					if(!((GameObject)HexGrid.HexTiles[idx - mapWidth + 1]).GetComponent<Tile>().isObstacle)
						surr.Add(idx - mapWidth + 1);//top right
				}
			}else{
				if(isWidthEven && rowEven)
				{
					if(!((GameObject)HexGrid.HexTiles[idx - mapWidth]).GetComponent<Tile>().isObstacle)
						surr.Add(idx - mapWidth);//top right
				}else if(!isWidthEven){
					if(rowEven)
					{
						if(!((GameObject)HexGrid.HexTiles[idx - mapWidth]).GetComponent<Tile>().isObstacle)
							surr.Add(idx - mapWidth);//top right
					}
				}
			}
		}
		return surr.ToArray();
	}
	
	/// <summary>
	/// Sorts and removes adjacent equal values in place, so the caller's list loses its order.
	/// </summary>
	private static List<int> RemoveDuplicates(List<int> list)
	{
		list.Sort();
		int i = 0;
		while(i < (list.Count-1))
		{
			int tempVal = list[i];
			int nxtVal = list[i+1];
			if(tempVal == nxtVal)
			{
				list.RemoveAt(i);
			}else{
				++i;
			}
		}
		return list;
	}
	
	/// <summary>
	/// Returns the entries of toCull that are not in reference, or null when either array is null.
	/// </summary>
	private static int[] CullAddedIdx(int[] toCull, int[] reference)
	{
		if(toCull == null || reference == null )
			return null;
		List<int> prevList = new List<int>(toCull);
		List<int> refe = new List<int>(reference);
		prevList.RemoveAll(delegate(int item) {return refe.Contains(item);});
		return prevList.ToArray();
	}
}
