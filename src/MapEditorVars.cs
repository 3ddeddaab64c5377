/*
 * Inspector settings for the map editor; in Awake, a true createEmptyMap clears mapName on the
 * HexGrid of the GridGenerator object.
 */
using UnityEngine;

public class MapEditorVars : MonoBehaviour {
    public bool createEmptyMap = false;
    public int mapRow = 0;
    public int mapCol = 0;
    public GameObject defaultTile;
	
	public int aiGeneratorTileIndex = 0;
	public int playerGeneratorTileIndex = 0;
	public string mapName = string.Empty;
	
	void Awake(){
		if(createEmptyMap){
			GameObject.Find("GridGenerator").GetComponent<HexGrid>().mapName = string.Empty;
		}
	}
}
