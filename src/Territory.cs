using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Territory{


	private ArrayList territoryList;
	
	public Territory()
	{
		territoryList = new ArrayList();
	}
	
	public void AddInfluence(int idx)
	{
		if(territoryList == null){
			territoryList = new ArrayList();
		}
		if(!territoryList.Contains(idx)){
			territoryList.Add(idx);
		}
	}
	
	public void RemoveInfluence(int idx)
	{
		if(territoryList == null){
			return;
		}
		territoryList.Remove(idx);
	}
	
	//canonically the same as if simply adding new territory with add,remove funcs
	//but requires more logic for communication with Player and TileColor attributes
	//handles its own add without checking for unique
	//and returns list of the territory added
	public int[] UpdateTerritoryInfluence(ArrayList newInfluenceIndexes)
	{
		List<int> newAdded = new List<int>();
		
		if(territoryList == null){
			territoryList = new ArrayList();
		}
		
		
		//if previousTerr is 0, then just add and move on
		if(territoryList.Count == 0)
		{
			//then just add, adding all the new territory
			territoryList.AddRange(newInfluenceIndexes);
			// Throws if the input holds anything other than boxed ints.
			newAdded.AddRange((int[])newInfluenceIndexes.ToArray(typeof(int)));

			return newAdded.ToArray();//early exit
		}
		
		//for anything that's still new, just add, adding all the new territory
		//round about way to keep logging of added separately
		//suspicious of ArrayList.Contains and Sort()
		for(int iii = 0; iii < newInfluenceIndexes.Count; ++iii)
		{
			//if the last matching index between all indexes, doesn't exist in previous then it's new
			if(territoryList.LastIndexOf(newInfluenceIndexes[iii]) == -1){
				territoryList.Add(newInfluenceIndexes[iii]);
				newAdded.Add((int)newInfluenceIndexes[iii]);
			}
		}
		return newAdded.ToArray();
	}
	
	
	public ArrayList GetTerritory()
	{
		return territoryList;
	}
	
	public int TotalPureOwnedTerritoryCount
	{
		get
		{
			return territoryList.Count;
		}
	}
	
	//step in recursive functions
	public static int[] GetTerritoriesInRange(int[] seedIdx, int range)
	{
		List<int> ret = new List<int>(seedIdx);
		if(range == 0) return ret.ToArray();
		if(range == -1) 
		{
			ret.Clear();
			return ret.ToArray();
		}
		foreach(int idx in seedIdx)
		{
			ret.AddRange(Areas.GetSurroundingTileIdx(idx));
		}
		//remove duplicates
		ret.Sort();
		int i = 0;
		while(i < (ret.Count-1))
		{
			int tempVal = ret[i];
			int nxtVal = ret[i+1];
			if(tempVal == nxtVal)
			{
				ret.RemoveAt(i);
			}else{
				++i;
			}
		}
		return GetTerritoriesInRange(ret.ToArray(),range-1);
		
	}
	
	private static ArrayList GetPlayerTerritory(int player)
	{
		return PlayerManager.getPlayer(player).getPlayerTerritoryIndexes();
	}
}
