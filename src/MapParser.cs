using UnityEngine;
using System.Collections;

//parse map files and store the results
public class MapParser : MonoBehaviour {

    //used to hold all map data for any map size
    private int mapData;
    
    //used to hold every tile for any map size
    Tile[] tiles;
    
    
    //hold starting rows and columns for any map
    private int row;
    private int col;
    
    // holds the relic data for this map
    private ArrayList relicData;
    
    //holds the player 1 and player 2 starting tile locations
    ArrayList playerStartingLocs;
    
    //holds the lore hub data for this map
    ArrayList loreHubData;
    

    // Use this for initialization
	void Start () {
	}
	      
    // Update is called once per frame
	void Update () {

	}
    
    //get the arraylist holding the data for the two player start locations
    public ArrayList getPlayerStartingLocs()
    {
        return playerStartingLocs;
    }
    
    public int getMapData()
    {
        return mapData;
    }
    
    public Tile[] getTiles()
    {
        return tiles;
    }
    
    public int getRowAmount()
    {
        return row;
    }
    
    public int getColAmount()
    {
        return col;
    }
    
    public ArrayList getLoreHubData()
    {
        return loreHubData;
    }
    
    public ArrayList getRelicData()
    {
        return relicData;
    }
}
