using UnityEngine;

public class GUIButtonMapEditorScript : MonoBehaviour {
    
    Texture saveMapBtnTexture;
    Texture loadMapBtnTexture;
    
    string mapName;
    
    //create an instance of the MapData class to store all generated data.
    MapData mapData;
    
    //used for finding the 'MapInitialize' gameobject holding the mapStats script
    MapEditorVars mapStats;
    
	// Use this for initialization
	void Awake () {
        //load the textures for the save and load map button
        saveMapBtnTexture = (Texture)Resources.Load("Images/ButtonImages/SaveMap");
        loadMapBtnTexture = (Texture)Resources.Load("Images/ButtonImages/LoadMap");
        
        //initialize null values
        mapName = "Input the save map's file name";
        
        //find the script that contains the generator information
        mapStats = GameObject.Find("MapInitialize").GetComponent<MapEditorVars>();
	}
	
    void OnGUI()
    {
        //this button saves a map
        if(GUI.Button(new Rect(10,10,100,50), saveMapBtnTexture))
        {
            saveMap();
        }
        mapName = GUI.TextField(new Rect(150,10,200,20), mapName, 40);
    }
    
    //method executed on button MapEditor-Save Map press
    void saveMap()
    {
        int tileTotal;     //store total tiles
        GameObject[] bigProps;          //store the list of all props on the map
        GameObject[] units;             //store all unit objects
        GameObject grid;                //store the grid, b/c tile vars are stored on hex tile children
        
        Maps[] mapArr = new Maps[1];    //create an array of maps, which includes tiles and all
        Maps map = new Maps();          //assign a temporary map property
        // The tile array is sized from the editor's column and row counts; the loop below assumes
        // the grid holds at least that many tile components.
        Tile_xml[] tiles = new Tile_xml[mapStats.mapCol * mapStats.mapRow];     //assign an array for column*rows tiles to a temporary variable
        bigProps = GameObject.FindGameObjectsWithTag("BigProp");     //load list of props
        units = GameObject.FindGameObjectsWithTag("Unit");
        int bigPropCount = bigProps.Length;
        grid = GameObject.Find("GridGenerator");              //find the grid of tiles
        mapData = new MapData();        //save the gathered data into the instance of the mapData class
        mapData.maps = mapArr;          //assing mapData.maps using the temporary array mapArr
        mapData.maps[0] = map;          //assign the temporary map as the first map
        mapData.maps[0].tiles = tiles;  //assign tiles to the map data
        // With no props, bigProps stays unassigned on the map record.
        if(bigPropCount > 0)  //if this map has props
        {
			Props_xml[] props = new Props_xml[bigPropCount];    //create an array of props
			mapData.maps[0].bigProps = props;                   //assign this temporary variable to the mapData property maps[0].bigProps
        }
        
        //finish filling all other map data as its own item in the maps[] property 
        mapData.maps[0].ai_generator_location = mapStats.aiGeneratorTileIndex;        //ai generator location
        mapData.maps[0].player_generator_location = mapStats.playerGeneratorTileIndex;//player generator location
        mapData.maps[0].col = mapStats.mapCol;                                        //column amount
        mapData.maps[0].row = mapStats.mapRow;                                        //row amount
        mapData.maps[0].name = mapName;                                               //the map's name pulled from the textField
        
        //finalize how many tiles this map is going to have
        tileTotal = mapData.maps[0].tiles.Length;
        MapEditorTileVars[] tileVars = new MapEditorTileVars[tileTotal];  //local variable holding all tile data we need
        // This replaces the sized array; entries are matched to tiles by child order, not by tile
        // index.
        tileVars = grid.GetComponentsInChildren<MapEditorTileVars>();    //load all tile data
        
        //save all Big Prop data here
        //Big props only, not tile props
        for(int idx = 0; idx < bigPropCount; ++idx)
        {
            Transform bigPropObj = bigProps[idx].transform;
            Props_xml prop = new Props_xml();
            Vector3 tempRot = Vector3.zero;
            mapData.maps[0].bigProps[idx] = prop;                               //save this bigprop as a new index in this map's bigprop array
            mapData.maps[0].bigProps[idx].propName = bigProps[idx].name;    //propname, the name of the gameobject
            mapData.maps[0].bigProps[idx].index = idx;                                    //set index
            mapData.maps[0].bigProps[idx].scaleX = bigPropObj.localScale.x;      //scaleX
            mapData.maps[0].bigProps[idx].scaleY = bigPropObj.localScale.y;      //scaleY
            mapData.maps[0].bigProps[idx].scaleZ = bigPropObj.localScale.z;      //scaleZ
            mapData.maps[0].bigProps[idx].xPos = bigPropObj.position.x;          //position x (for placement, not index location)
            mapData.maps[0].bigProps[idx].yPos = bigPropObj.position.y;          //position y (for placement, not index location)
            mapData.maps[0].bigProps[idx].zPos = bigPropObj.position.z;          //position z (for placement, not index location)
            tempRot = bigPropObj.rotation.eulerAngles; 
            mapData.maps[0].bigProps[idx].rotX = tempRot.x;           //rotX, grabs rotation x axis euler angle (Euler = 3D Rotation in terms of 3 axis angles)
            mapData.maps[0].bigProps[idx].rotY = tempRot.y;           //rotY, grabs rotation y axis euler angle (Euler = 3D Rotation in terms of 3 axis angles)
            mapData.maps[0].bigProps[idx].rotZ = tempRot.z;           //rotZ, grabs rotation z axis euler angle (Euler = 3D Rotation in terms of 3 axis angles)
        }
        
        //save the tile data to the map tile
        for(int idx = 0; idx < tileTotal; ++idx)
        {
			
            Tile_xml tile = new Tile_xml();     //create an instance of tile
            mapData.maps[0].tiles[idx] = tile;  //save each tile with a new index
            mapData.maps[0].tiles[idx].index = tileVars[idx].getTileIndex();            //tile index
            mapData.maps[0].tiles[idx].isObstacle = tileVars[idx].isObstacle;           //isObstacle
            if(tileVars[idx].propName != null)                                          //coded for error prevention on 'unassigned tiles'
            {
                mapData.maps[0].tiles[idx].propName = tileVars[idx].propName.name;               //propName
            }else{
                mapData.maps[0].tiles[idx].propName = string.Empty;                              //or, leave propName blank as default
            }
            mapData.maps[0].tiles[idx].prvPoint = tileVars[idx].prvPoint;                        //prvPoint
            if(tileVars[idx].relic != null)                                                      //coded for error prevention on 'unassigned tiles'
            {
                mapData.maps[0].tiles[idx].relicName = tileVars[idx].relic.name;                 //relicName
            }else{
                mapData.maps[0].tiles[idx].relicName = string.Empty;                             //or, leave relicName blank as default
            }
            mapData.maps[0].tiles[idx].rotation = tileVars[idx].rotation;                        //Rotation count
            if(tileVars[idx].tile != null)                                                       //coded for error prevention on 'unassigned tiles'
            {
                mapData.maps[0].tiles[idx].tileName = tileVars[idx].tile.name;                   //TileName
            }else{
                mapData.maps[0].tiles[idx].tileName = mapStats.defaultTile.name;                //or, leave TileName as DEFAULT
            }
            mapData.maps[0].tiles[idx].visible = tileVars[idx].visible;                          //isVisible
            // Every tile starts with no unit, shown as -1; the unit loop below fills in occupied
            // tiles.
            mapData.maps[0].tiles[idx].unitOwner = -1;          //unitOwner
            mapData.maps[0].tiles[idx].unitId = -1;             //unitId
        }
        
        //save all unit data by finding every unit on the map
        for(int idx = 0; idx < units.Length; ++idx)
        {
            MapEditorUnits unit = units[idx].GetComponent<MapEditorUnits>();            //sets the unit from the units[]
            CardObjects card = units[idx].GetComponent<CardObjects>();                  //sets the cardObject from the unit
            int tileIndex = unit.getLandedTileIndex();                                  //find the index from finding the tile this unit landed on
            int owner = unit.getUnitOwner();                                            //find the owner
            // A unit not standing on a tile gives index -1 and is left out of the map.
            if(tileIndex == -1) continue;
            mapData.maps[0].tiles[tileIndex].unitOwner = owner;                         //assign the unitOwner as an index of the tile in tiles[]
            mapData.maps[0].tiles[tileIndex].unitId = card.unitIdForMapEditor;          //assign the unitId using the cardObject on the unit
        }
        XmlManager.SaveInstanceAsXml("Xml/" + mapName, mapData);
    }
}
