using UnityEngine;

public class MapEditorTileVars : MonoBehaviour {
    //this script is attached to the hextile prefab to hold information for use via mouse events
    
    private int index;
    public GameObject tile;
    public GameObject relic;
    public GameObject propName;
    public bool isObstacle;
    public int rotation;
    public int prvPoint;
    /// <summary>
    /// Tiles default to visible.
    /// </summary>
    public bool visible = true;     //values coded true because the map uses black tiles to 'fill in the map'
    
	// Use this for initialization
    public void Awake()
    {
        // Runs once for each tile that wakes, not once per map.
        UnitDataReader.cardTreeInit();  //init
    }
    
    public void setTileIndex(int tileIndex)
    {
        index = tileIndex;
    }
    
    public int getTileIndex()
    {
        return index;
    }
}
