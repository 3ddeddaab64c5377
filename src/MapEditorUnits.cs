/*
 * Works out where a map editor unit stands and who owns it. Each frame it casts a ray straight
 * down from the unit and keeps the hit. getLandedTileIndex reads that stored hit, so it reflects
 * the raycast from the last Update.
 */
using UnityEngine;

public class MapEditorUnits : MonoBehaviour {
    public bool startTileIndicator;
    public bool owner_player1;
    public bool owner_ai1;
    public Enum.objectType objectType;
    Ray tileSelectionRay;
    RaycastHit hitResult;
	// Use this for initialization
	void Awake () {
        startTileIndicator = false;
        tileSelectionRay = new Ray(gameObject.transform.position, Vector3.down);
	}
	
	// Update is called once per frame
	void Update () {
        tileSelectionRay.origin = gameObject.transform.position;
        if (Physics.Raycast(tileSelectionRay, out hitResult) == true)
        {
            // The flashing message goes to whatever object the ray hit, not only to tiles.
            if(startTileIndicator == true)
            {
                hitResult.transform.gameObject.SendMessage("flashing");
            }
        }
	}
    
    public int getLandedTileIndex()
    {
        string fullHexObjectName;
        string hexIndex = string.Empty;
        
        
        if(hitResult.transform != null && hitResult.transform.gameObject.tag == "Tile")
        {
            fullHexObjectName = hitResult.transform.gameObject.name;
        }else{
            fullHexObjectName = string.Empty;
        }
        if(fullHexObjectName != string.Empty)
            hexIndex = fullHexObjectName.Remove(0, 4);
        if(hexIndex != string.Empty)
        {
            return System.Convert.ToInt32(hexIndex);
        }else{
            return -1;
        }
    }
    
    public int getUnitOwner()
    {
        // player1 is checked first, so if both flags are set player1 wins; if neither is set the
        // result also falls back to player1.
        if(owner_player1 == true)
        {
            return (int)Enum.player.player1;//player
        }else if(owner_ai1 == true){
            return (int)Enum.player.AI1;//ai
        }
        return (int)Enum.player.player1;//player
    }
}
