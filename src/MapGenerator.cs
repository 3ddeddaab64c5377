using UnityEngine;
using System.Collections;

//take an map datafile and build a level
public class MapGenerator : MonoBehaviour {
	
	private Tile[] defaultTileList;
	

	// Use this for initialization
	void Start () {
	}
    
    // Update is called once per frame
	void Update () {

	}

    public void generateMap(int row, int col, ArrayList relicData, ArrayList playerStartingLocs)
	{
	}

    public void generateMap(int row, int col, ArrayList relicData, ArrayList playerStartingLocs, ArrayList loreHubData)
    {
    }

    public void generateMap(int row, int col, ArrayList relicData, ArrayList playerStartingLocs, ArrayList loreHubData, Tile[] specialTiles)
    {
    }
}
