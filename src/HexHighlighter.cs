using UnityEngine;
using System.Collections;

public class HexHighlighter : MonoBehaviour {

    private static ArrayList highlightIndexes;
	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
        
    }
    
    /// <summary>
    /// Recolours the area around centerHex: player 8 gets placement colours, player 0 gets
    /// ownership colours; other ids change nothing.
    /// </summary>
    static public void highlightHexArea(GameObject centerHex, int range, int playerNum)
    {
		// Placement needs the centre inside the player's reach and free of any unit.
		bool placable = PlayerManager.getPlayer(playerNum).IsIndexInRange(((Tile)centerHex.GetComponent(typeof(Tile))).tileIndex, range);
		if(placable)
		{	
			//if this center tile isn't free then we can't reclaim it
			placable = ((Tile)centerHex.GetComponent(typeof(Tile))).unitInTile == null;
		}
		
		if(playerNum == (int)Enum.player.player1)
		{
			// Restores the previous highlight to its ownership colour before painting the new one.
			if(highlightIndexes != null)
			{
				for(int x = 0; x < highlightIndexes.Count; x++)
				{
					GameObject tileRef = HexGrid.HexTiles[(int)highlightIndexes[x]] as GameObject;
					Tile t = (Tile)tileRef.GetComponent("Tile");
					int who = t.tileOwner;
					if(!t.isObstacle)
					{
					if(who == -1)
					{//neutral
						if(t.tileState != (int)Enum.tileState.contested)
						{//neutral but not contested
							t.SetTileColor(Color.gray);//back to neutral color
						}else{
							//reset the color to the contested color
							t.SetTileColor(CommonLib.ContestedTileColor);
						}
					}else if(who == (int)Enum.player.player1){//player
						//reset the color to only player color
						t.SetTileColor(CommonLib.PlayerTileColor);
					}else if(who == (int)Enum.player.AI1){//ai
						t.SetTileColor(CommonLib.NonPlayerTileColor);
					}
					}
				}
			}
			//get the new highlighted tiles
			highlightIndexes = getHighlightIndexes(centerHex, range);
			for(int x = 0; x < highlightIndexes.Count; x++)
			{
				GameObject tileRef = HexGrid.HexTiles[(int)highlightIndexes[x]] as GameObject;
				Tile t = (Tile)tileRef.GetComponent("Tile");
				int who = t.tileOwner;
				if(!t.isObstacle)
				{
					if(who == -1)
					{//neutral
						// The same colour choice applies to neutral and owned tiles; only
						// placability changes it.
						if(placable)
						{
							t.SetTileColor(CommonLib.PlacableTileColor);//blue
						}else{
							t.SetTileColor(CommonLib.ErrorPlacableTileColor);//orange non-allowed placement
						}
					}else{
						if(placable)
						{
							t.SetTileColor(CommonLib.PlacableTileColor);//blue
						}else
						{
							t.SetTileColor(CommonLib.ErrorPlacableTileColor);//orange non-allowed placement
						}
					}
				}
			}
		}else if(playerNum == (int)Enum.player.AI1){
			highlightIndexes = getHighlightIndexes(centerHex, range);
			if(highlightIndexes != null)
			{
				for(int x = 0; x < highlightIndexes.Count; x++)
				{
					GameObject tileRef = HexGrid.HexTiles[(int)highlightIndexes[x]] as GameObject;
					Tile t = (Tile)tileRef.GetComponent("Tile");
					int who = t.tileOwner;
					if(!t.isObstacle)
					{
					if(who == -1)
					{//neutral
						if(t.tileState != (int)Enum.tileState.contested)
						{//neutral but not contested
							t.SetTileColor(Color.gray);//back to neutral color
						}else{
							//reset the color to the contested color
							t.SetTileColor(CommonLib.ContestedTileColor);
						}
					}else if(who == (int)Enum.player.AI1){//ai
						t.SetTileColor(CommonLib.NonPlayerTileColor);
					}else if(who == (int)Enum.player.player1){//player
						t.SetTileColor(CommonLib.PlayerTileColor);
					}
					}
				}
			}
			// Second pass over the same tiles: owned tiles become contested-coloured and neutral
			// non-contested tiles go grey.
			for(int x = 0; x < highlightIndexes.Count; x++)
			{
				GameObject tileRef = HexGrid.HexTiles[(int)highlightIndexes[x]] as GameObject;
				Tile t = (Tile)tileRef.GetComponent("Tile");
				int who = t.tileOwner;
				if(!t.isObstacle)
				{
					if(who == -1)
					{//neutral
						if(t.tileState != (int)Enum.tileState.contested)
						{//neutral but not contested
							t.SetTileColor(Color.gray);//back to neutral color
						}
					}else{
						t.SetTileColor(CommonLib.ContestedTileColor);
					}
				}
			}

		}
    }
    
    
    //used to retrieve the indexes highlighted by the highlightHexArea method
    static public ArrayList getIndexes()
    {
        return highlightIndexes;
    }
    
    //clear the scene so that there are no remaining highlighted tiles
    static public void clearTileHighlighter()
    {
		if(highlightIndexes != null)
		{
			for(int x = 0; x < highlightIndexes.Count; x++)
			{
				Tile t = (HexGrid.HexTiles[(int)highlightIndexes[x]] as GameObject).GetComponent("Tile") as Tile;
				t.CalculateOwnerColor();
			}
		}
		highlightIndexes = null;
    }
    
    static public ArrayList getHighlightIndexes(GameObject centerHex, int range)
    {
        Tile tile = (Tile)centerHex.GetComponent(typeof(Tile));
		int[] tIdx = new int[1];
		tIdx[0] = tile.tileIndex;
		// Tiles within range hex steps of the centre, including it, sorted with duplicates
		// removed.
		return new ArrayList(Territory.GetTerritoriesInRange(tIdx, range));
    }
    
    //pick a placement vector for a hex tile that is specified as a rotation from forward in the y axis    
    static Vector3 convertRotationToVector3(int angle, GameObject gObject)
    {
        Vector3 placeDirection;
        Vector3 worldPosition;
        Vector3 finalLocation;
                
        Quaternion temp = Quaternion.AngleAxis(angle, Vector3.up);//arguments, in degrees from positive z axis
        placeDirection = temp * Vector3.forward;//fwd default              
        //convert to world coordinates object basis
        worldPosition = gObject.transform.TransformDirection(placeDirection);
        
        //y value will always be 0 since placedirection set to fwd
        finalLocation = new Vector3(worldPosition.x,0f,worldPosition.z);//temp keeps the vector normalized to 1
        return finalLocation;//if range 1, this is added to existing object position
    }

	static public void TestAreas(int playerNum)
	{
		// Ranges are painted from widest to narrowest, so inner rings overwrite outer ones and
		// each ring keeps its own colour.
		for(int r = 3; r > 0; --r)
		{
			Color tempC = new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f));
			int[] temparr = PlayerManager.getPlayer(playerNum).GetAreaRange(r);
			Debug.Log("range "+r);
			foreach(int t_idx in temparr)
			{
				Debug.Log(t_idx);
				// Indices with no tile object are skipped.
				try{
					((HexGrid.HexTiles[t_idx] as GameObject)).renderer.material.color = tempC;
				}catch(System.Exception)
				{
					continue;
				}
			}
		}
	}
	
	static public void TestAreasAI(Player player)
	{
		for(int r = 3; r > 0; --r)
		{
			Color tempC = new Color(r*.3f,r*.1f,r*.33f);
			int[] temparr = player.GetAreaRange(r);
			foreach(int t_idx in temparr)
			{
				try{
					((HexGrid.HexTiles[t_idx] as GameObject)).renderer.material.color = tempC;
				}catch(System.Exception)
				{
					continue;
				}
			}
		}
	}
	
}
