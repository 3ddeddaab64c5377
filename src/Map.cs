using UnityEngine;

//store all tiles as an array
public class Map : MonoBehaviour {
	
	private Tile[] tileList;
	
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
	}
	
	//make the tile program easily accessable by tileIndex only
	public Tile getTile(int tileIndex)
	{
        return new Tile();
	}
	
	//make the tile program easily editable by tileIndex only
	public void setTile(Tile tile)
	{
	}
}
