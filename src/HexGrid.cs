/*
 * Builds a hex-tile map in the scene, either from named map data or as a blank grid for editing.
 * Awake stores the instance in a static field, resolves the map name, loads the XML map data and
 * the prefabs, and picks the matching map. It then calls GenerateGrid and generateBigProps, or
 * GenerateEmptyGrids when there is no map name. Tiles are created row by row into the static
 * HexTiles list, which the static accessors read by tile index. Several static lookups read
 * hexGrid.currentMap, so they need Awake to have found a map first; the static mapBoundary grows
 * to enclose every placed tile and prop.
 */
using UnityEngine;
using System.Collections;


public class HexGrid : MonoBehaviour {
	
	//--Publics----
	protected static HexGrid hexGrid;
	public string mapName;
	public string mapDataFileName;
	MapData mapData ;
	Maps currentMap;
	/// <summary>
	/// Rebuilt on the first cell of GenerateGrid and filled with a PresetMapUnit for each tile
	/// whose unitId is neither -1 nor 0.
	/// </summary>
	public static ArrayList presetUnitOnMapList;
	/// <summary>
	/// The x span holds world x and the y span holds world z. Awake resets it to a zero rect and
	/// updateMapBoundary only widens it, so the bounds always contain the origin.
	/// </summary>
	static Rect mapBoundary;
	
	//--Private----
	public GameObject HexTilePrefab;
	/// <summary>
	/// Width and Height are overwritten in Awake by the map's col and row, or in GenerateEmptyGrids
	/// by the editor settings; 2 applies only if neither runs.
	/// </summary>
	private int Width=2;
	private int Height=2;
	float hexAspect = 0.8660254f;
	/// <summary>
	/// Drives all tile spacing: with 0.0105, inradius ≈ 0.009093, horizontal spacing ≈ 0.018187 and
	/// vertical spacing 0.01575.
	/// </summary>
	public float HexSideLength = 0.0105f;

	private GameObject hexTile1Prefab;
	private GameObject hexTile2Prefab;
	private GameObject tile001Prefab;
	private GameObject tile002Prefab;
	private GameObject tile003Prefab;
	private GameObject tile004Prefab;
	private GameObject tile005Prefab;
	private GameObject tile006Prefab;
	private GameObject tile007Prefab;
	private GameObject tile008Prefab;
	private GameObject tile009Prefab;
	private GameObject tile010Prefab;
	private GameObject tile011Prefab;
	private GameObject tile012Prefab;
	private GameObject tile013Prefab;
	private GameObject tile014Prefab;
	
	private GameObject relic0Prefab;
	
	private GameObject bigPropPrefab1;
	private GameObject bigPropLava01;
	private GameObject bigPropLava02;
	private GameObject bigPropLava03;
	private GameObject bigProp3seperate_rocks_01;
	private GameObject bigProp3tip_rock_01;
	private GameObject bigProp3tip_rock_02;
	private GameObject bigProp3tip_rock_03;
	private GameObject bigPropHook_rock_01;
	private GameObject bigPropHook_rock_02;
	private GameObject bigPropHook_rock_03;
	private GameObject bigPropgreenMountain_01;
	private GameObject new_prop_1;
	private GameObject new_prop_2;
	private GameObject new_prop_3;
	private GameObject new_prop_4;
	private GameObject new_prop_5;
	private GameObject new_prop_6;
	private GameObject new_prop_7;
	private GameObject new_prop_8;
	private GameObject new_prop_9;
	private GameObject new_prop_10;
	/// <summary>
	/// Never reset, so it indexes currentMap.tiles and names tiles from wherever the last
	/// generation stopped; tile indices line up with HexTiles positions only for the first
	/// generation on an instance.
	/// </summary>
	private int tileCounter=0;
	
	//--Publics----
	public static ArrayList HexTiles;
	/// <summary>
	/// Cleared at the start of Awake and set once either generator finishes.
	/// </summary>
	public static bool tileGenerated = false;
	/// <summary>
	/// Written only when GenerateGrid runs in the gameplay scene; stays 0 otherwise.
	/// </summary>
	public static float facingDirection = 0;
	
	/// <summary>
	/// Casts the stored GameObject's Tile component; an index outside HexTiles makes the ArrayList
	/// throw.
	/// </summary>
	public static Tile GetTile(int idx)
	{
		return (Tile)((GameObject)HexTiles[idx]).GetComponent(typeof(Tile));
	}

	public static GameObject GetTileGO(int idx){
		return (GameObject)HexTiles[idx];
	}

	//--Public Static functions----
	public static bool isTileObstacle(int idx){
		// Reads the loaded map data, not the live Tile component, so obstacle changes made on a
		// Tile at runtime are not seen here.
		return hexGrid.currentMap.tiles[idx].isObstacle;
	}

	public static bool isTileRelic(int idx){
		// Only the "LavaRock" relic counts, the same name GenerateGrid uses to place the relic
		// prefab.
		return (hexGrid.currentMap.tiles[idx].relicName == "LavaRock");
	}

	public static int getTileDefaultPrv(int idx) {
		return hexGrid.currentMap.tiles[idx].prvPoint;
	}
	
	public static bool getTilePlacable(int idx){
		// Unlike the map-data lookups above, this reads the live Tile component, so occupancy
		// changes are reflected.
		var t = GetTile(idx);
		return (t.tileOccupied == false && t.isObstacle == false);
	}
	
	public static int getCurrentMapAIGeneratorLocation() {
		return hexGrid.currentMap.ai_generator_location;
	}

	public static int getCurrentMapPlayerGeneratorLocation() {
		return hexGrid.currentMap.player_generator_location;
	}
	
	/// <summary>
	/// Returns -1 for any faction other than player1 or AI1.
	/// </summary>
	public static int getCurrentMapGeneratorLocationAccordingToPlayer(int _faction ) {
		switch(_faction) {
		case (int)Enum.player.player1:
			return hexGrid.currentMap.player_generator_location;
		case (int)Enum.player.AI1:
			return hexGrid.currentMap.ai_generator_location;
		default:
			break;
		}
		return -1;
	}
	
	/// <summary>
	/// Needs currentMap from Awake with at least Width*Height tile entries, read in order by
	/// tileCounter. Does nothing per tile if HexTilePrefab is unset, but still sets the map size
	/// and tileGenerated.
	/// </summary>
	public void GenerateGrid()
	{ 
		HexTiles = new ArrayList();
		
		// Inradius of a hex with side s is s·√3/2; neighbours in a row sit two inradii apart and
		// rows sit 1.5 sides apart.
		GameplayController.inradius = (float)(0.5 * Mathf.Sqrt(3) * HexSideLength); // triangle in radius is side of hex
		GameplayController.spaceBetweenTilesHorizontal = 2 * GameplayController.inradius;
		GameplayController.spaceBetweenTilesVertical = 1.5f * HexSideLength;

		if (HexTilePrefab != null)      // VERIFY WE HAVE A PREFAB TO WORK WITH	 
		{
			GameObject tile;
			string texttileName = string.Empty;
			// Row-major order gives index = y*Width + x; with Width 10, cell x=3, y=2 becomes tile
			// 23.
			for (int y = 0; y < Height; y++){	
				for (int x = 0; x < Width; x++){		

					// Clearing on the first cell lets the next check create a fresh list, so each
					// generation starts with an empty preset list.
					if (x == 0 && y == 0) {
						presetUnitOnMapList = null;
					}
					
					if (presetUnitOnMapList == null) {
						presetUnitOnMapList = new ArrayList();
					}

					// Any tile name not listed falls back to Tile001, and texttileName records the
					// prefab actually used.
					switch (currentMap.tiles[tileCounter].tileName) {
						case "HexTile":
							tile = (GameObject) Instantiate(hexTile1Prefab);
							texttileName = "HexTile";
							break;
						case "HexTile2":
							tile = (GameObject) Instantiate(hexTile2Prefab);
							texttileName = "HexTile2";
							break;
						case "Tile001":
							tile = (GameObject) Instantiate(tile001Prefab);
							texttileName = "Tile001";
							break;
						case "Tile002":		
							tile = (GameObject) Instantiate(tile002Prefab);		
							texttileName = "Tile002";
							break;
						case "Tile003":		
							tile = (GameObject) Instantiate(tile003Prefab);		
							texttileName = "Tile003";
							break;
						case "Tile004":		
							tile = (GameObject) Instantiate(tile004Prefab);		
							texttileName = "Tile004";
							break;
						case "Tile005":		
							tile = (GameObject) Instantiate(tile005Prefab);		
							texttileName = "Tile005";
							break;
						case "Tile006":		
							tile = (GameObject) Instantiate(tile006Prefab);		
							texttileName = "Tile006";		
							break;
						case "Tile007":		
							tile = (GameObject) Instantiate(tile007Prefab);		
							texttileName = "Tile007";		
							break;
						case "Tile008":		
							tile = (GameObject) Instantiate(tile008Prefab);		
							texttileName = "Tile008";
							break;
						case "Tile009":		
							tile = (GameObject) Instantiate(tile009Prefab);		
							texttileName = "Tile009";
							break;
						case "Tile010":		
							tile = (GameObject) Instantiate(tile010Prefab);		
							texttileName = "Tile010";
							break;
						case "Tile011":		
							tile = (GameObject) Instantiate(tile011Prefab);		
							texttileName = "Tile011";
							break;
						case "Tile012":		
							tile = (GameObject) Instantiate(tile012Prefab);		
							texttileName = "Tile012";
							break;
						case "Tile013":		
							tile = (GameObject) Instantiate(tile013Prefab);		
							texttileName = "Tile013";
							break;
						case "Tile014":		
							tile = (GameObject) Instantiate(tile014Prefab);		
							texttileName = "Tile014";	
							break;
						default:
							tile = (GameObject) Instantiate(tile001Prefab);	
							texttileName = "Tile001";		
							break;			
					}
					Tile t = (Tile)tile.GetComponent(typeof(Tile));
					tile.name = "Tile" + tileCounter;
					tile.tag = "Tile";								
					tile.transform.parent = gameObject.transform;
					// (y&1) is 1 on odd rows, shifting them by one inradius to interlock the
					// hexes; with the default side, x=0, y=1 lands at x ≈ 0.009093, z = 0.01575.
					tile.transform.localPosition = new Vector3(x*GameplayController.spaceBetweenTilesHorizontal + (y&1)*GameplayController.inradius, 
					                                           0, 
					                                           y*GameplayController.spaceBetweenTilesVertical);
					t.tileIndex = tileCounter;
					// Takes the world position after parenting and placement, but before the
					// grid's final Translate below.
					updateMapBoundary(tile.transform);
					HexTiles.Add(tile);  // ADD IT TO THE LIST OF TILES FOR LATER ACCESS


					// Copied from map data onto the component that getTilePlacable reads.
					t.isObstacle = currentMap.tiles[tileCounter].isObstacle;
					if (!currentMap.tiles[tileCounter].visible) {
						t.vanishTile();
					}

					// Kept outside the relic block so the map-editor branch can record whether
					// this tile got a relic.
					GameObject relicObj = null; 
					// Put relic on the map.
					if (currentMap.tiles[tileCounter].relicName == "LavaRock") {
						// The relic is parented to the tile at its local origin and told the tile
						// index.
						relicObj = (GameObject) Instantiate(relic0Prefab);	
						relicObj.transform.parent = tile.transform;
						relicObj.name = "LavaRock";
						relicObj.transform.localPosition = new Vector3(0, 0, 0);
						CardObjects c = relicObj.GetComponent<CardObjects>();
						c.setTileIndexForUnit(tileCounter);
					}
					
					// unitId -1 means no unit on this tile.
					if (currentMap.tiles[tileCounter].unitId!=-1) {
						PresetMapUnit tmpPreSetUnit = new PresetMapUnit();
						tmpPreSetUnit.unitId = currentMap.tiles[tileCounter].unitId;
						tmpPreSetUnit.ownerId= currentMap.tiles[tileCounter].unitOwner;
						// The unit type is looked up for every unitId other than -1, including 0.
						tmpPreSetUnit.objectType = UnitDataReader.GetUnit(tmpPreSetUnit.unitId).objectType;
						tmpPreSetUnit.tileId = tileCounter;
						// Unit 0 is left out of the preset list, though in the map editor it is
						// still instantiated below.
						if (tmpPreSetUnit.unitId != 0) {
							presetUnitOnMapList.Add(tmpPreSetUnit);
						}
						
						// The editor shows preset units as real objects so they can be edited;
						// gameplay only gets the preset list.
						if (Application.loadedLevel == (int)Enum.scene.mapEditor) { /* Map Editor */
							GameObject tmpUnit = (GameObject)Instantiate(UnitDataReader.getGameObjectResource(tmpPreSetUnit.unitId));	
							tmpUnit.transform.parent = tile.transform;
							tmpUnit.name = "UnitId" + tmpPreSetUnit.unitId;

							tmpUnit.AddComponent<MapEditorUnits>();						
							MapEditorUnits uo = tmpUnit.GetComponent<MapEditorUnits>();
							if (uo != null) {
								// Owners other than AI1 and player1 leave both ownership flags at
								// their defaults.
								if (tmpPreSetUnit.ownerId == (int)Enum.player.AI1) {
									uo.owner_ai1 = true;
									uo.owner_player1 = false;								
								} else if (tmpPreSetUnit.ownerId == (int)Enum.player.player1){
									uo.owner_player1 = true;
									uo.owner_ai1 = false;
								}
							}

							tmpUnit.transform.localPosition = new Vector3(0, 0, 0);
						}						
					}

					// Rotate tile.
					t.rotate(currentMap.tiles[tileCounter].rotation);
					
					// The editor needs per-tile settings on each tile so the map can be changed
					// and saved.
					if (Application.loadedLevel == (int)Enum.scene.mapEditor) { /* Map Editor */
						tile.AddComponent<MapEditorTileVars>();						
						var mapTile = currentMap.tiles[tileCounter];
						// One hidden reference object per tile type, found by name; the first tile
						// of a type is cloned to create it and later tiles of that type reuse it.
						GameObject refTile = GameObject.Find(texttileName);
						if (refTile == null) {
							refTile = (GameObject)Instantiate(tile);
							refTile.name = texttileName;
							refTile.renderer.enabled = false;				
						}
						
						MapEditorTileVars tileVars = tile.GetComponent<MapEditorTileVars>();
						tileVars.isObstacle = mapTile.isObstacle;
						tileVars.propName = null;
						tileVars.prvPoint = mapTile.prvPoint;
						if (relicObj != null) {
							tileVars.relic = relicObj;
						} else {
							tileVars.relic = null;
						}
						tileVars.rotation = mapTile.rotation;
						tileVars.tile = refTile;
						tileVars.visible = mapTile.visible;
						// Uses the index stored in the map data, whereas GenerateEmptyGrids uses
						// tileCounter.
						tileVars.setTileIndex(mapTile.index);
					}					
					tileCounter++;
				}
			}
 		}
		
		// Translate to make maps location the same
		gameObject.transform.Translate(new Vector3((-GameplayController.spaceBetweenTilesHorizontal*Width/2 + GameplayController.inradius)/100, 0, -GameplayController.spaceBetweenTilesVertical*Height/2 - HexSideLength) / 100);

		// Publishes the grid size for code that works with tile indices.
		Areas.mapWidth = Width;
		Areas.mapHeight = Height;
		tileGenerated = true;

		// In gameplay, facingDirection is the angle of the line from the player generator tile to
		// the AI generator tile.
		if (Application.loadedLevel == (int)Enum.scene.gamePlay) { /* Single Game Level Controller */
			Vector3 dirVector = GetTile(getCurrentMapAIGeneratorLocation()).transform.position - GetTile(getCurrentMapPlayerGeneratorLocation()).transform.position;
			// Atan2(x, z) measures degrees from +z toward +x: an AI tile straight along +x from
			// the player gives 90.
			facingDirection = Mathf.Atan2(dirVector.x , dirVector.z) * Mathf.Rad2Deg;
		}
	}
	
	/// <summary>
	/// Builds a blank Width×Height grid for the map editor. It needs a "MapInitialize" object with
	/// MapEditorVars, which supplies the size; no map data is read, and neither mapBoundary nor the
	/// preset list is touched.
	/// </summary>
	public void GenerateEmptyGrids()
	{ 
		HexTiles = new ArrayList();
		
		GameplayController.inradius = (float)(0.5 * Mathf.Sqrt(3) * HexSideLength); // triangle in radius is side of hex
		GameplayController.spaceBetweenTilesHorizontal = 2 * GameplayController.inradius;
		GameplayController.spaceBetweenTilesVertical = 1.5f * HexSideLength;
		
		GameObject tile;
		GameObject refTile = GameObject.Find("MapInitialize");
		MapEditorVars tmpMapEditorVars = refTile.GetComponent<MapEditorVars>();
		Height = tmpMapEditorVars.mapRow;
		Width = tmpMapEditorVars.mapCol;
		
		if (HexTilePrefab != null)      // VERIFY WE HAVE A PREFAB TO WORK WITH	 
		{	
			for (int y = 0; y < Height; y++){	
				for (int x = 0; x < Width; x++){	
					
					// The editor's chosen default tile is used when set, otherwise the plain
					// HexTile prefab.
					if (tmpMapEditorVars.defaultTile != null) {
						tile = (GameObject) Instantiate(tmpMapEditorVars.defaultTile);
					} else {
						tile = (GameObject) Instantiate(hexTile1Prefab);
					}
					
					Tile t = (Tile)tile.GetComponent(typeof(Tile));
					tile.AddComponent<MapEditorTileVars>();
					// Unlike GenerateGrid, this adds the editor settings on every tile and indexes
					// them by tileCounter.
					tile.GetComponent<MapEditorTileVars>().setTileIndex(tileCounter);
					tile.name = "Tile" + tileCounter;
					tile.tag = "Tile";
					tile.transform.parent = gameObject.transform;
					tile.transform.localPosition = new Vector3(x*GameplayController.spaceBetweenTilesHorizontal + (y&1)*GameplayController.inradius, 
					                                           0, 
					                                           y*GameplayController.spaceBetweenTilesVertical);
					t.tileIndex = tileCounter;
					HexTiles.Add(tile);  // ADD IT TO THE LIST OF TILES FOR LATER ACCESS
					
					// Blank grids start with no obstacles.
					t.isObstacle = false;
					tileCounter++;
				}
			}
		}
		
		// Translate to make maps location the same
		gameObject.transform.Translate(new Vector3((-GameplayController.spaceBetweenTilesHorizontal*Width/2 + GameplayController.inradius)/100, 0, -GameplayController.spaceBetweenTilesVertical*Height/2 - HexSideLength) / 100);
		
		Areas.mapWidth = Width;
		Areas.mapHeight = Height;
		tileGenerated = true;
	}	
	
	/// <summary>
	/// Places free-standing props from the map data at absolute world transforms, not parented to
	/// the grid. Returns early when the map has no prop list.
	/// </summary>
	private void generateBigProps() {
		if (currentMap.bigProps == null) {
			return;
		}
		GameObject obj;
		
		Vector3 position;
		Vector3 scale;
		Quaternion quaternionAngle;


		for (int i=0, propsLenth = currentMap.bigProps.Length; i<propsLenth; i++) {
			GameObject propOnMap;
			// Unknown prop names fall back to the generic Prop prefab.
			switch(currentMap.bigProps[i].propName) {
			case "lava01":
				obj = bigPropLava01;
				break;
			case "lava02":
				obj = bigPropLava02;
				break;
			case "lava03":
				obj = bigPropLava03;
				break;
			case "3seperate_rocks_01":
				obj = bigProp3seperate_rocks_01;
				break;
			case "3tip_rock_01":
				obj = bigProp3tip_rock_01;
				break;
			case "3tip_rock_02":
				obj = bigProp3tip_rock_02;
				break;
			case "3tip_rock_03":
				obj = bigProp3tip_rock_03;
				break;
			case "hook_rock_01":
				obj = bigPropHook_rock_01;
				break;
			case "hook_rock_02":
				obj = bigPropHook_rock_02;
				break;
			case "hook_rock_03":
				obj = bigPropHook_rock_03;
				break;
			case "new_prop1":
				obj = new_prop_1;
				break;
			case "new_prop2":
				obj = new_prop_2;
				break;
			case "new_prop3":
				obj = new_prop_3;
				break;
			case "new_prop4":
				obj = new_prop_4;
				break;
			case "new_prop5":
				obj = new_prop_5;
				break;
			case "new_prop6":
				obj = new_prop_6;
				break;
			case "new_prop7":
				obj = new_prop_7;
				break;
			case "new_prop8":
				obj = new_prop_8;
				break;
			case "new_prop9":
				obj = new_prop_9;
				break;
			case "new_prop10":
				obj = new_prop_10;
				break;
			case "greenMountain1":
				obj = bigPropgreenMountain_01;
				break;
			default:
				obj = bigPropPrefab1;
				break;
			}

			propOnMap = (GameObject) Instantiate(obj);
			// The instance is named after the data's prop name, even when the fallback prefab was
			// used.
			propOnMap.name = currentMap.bigProps[i].propName;
			position = new Vector3(currentMap.bigProps[i].xPos, currentMap.bigProps[i].yPos, currentMap.bigProps[i].zPos);
			scale = new Vector3(currentMap.bigProps[i].scaleX, currentMap.bigProps[i].scaleY, currentMap.bigProps[i].scaleZ);
			quaternionAngle = new Quaternion();
			// Rotation comes from Euler angles in degrees, as the map data stores them.
			quaternionAngle.eulerAngles = new Vector3(currentMap.bigProps[i].rotX, currentMap.bigProps[i].rotY, currentMap.bigProps[i].rotZ);
			propOnMap.transform.position = position;
			propOnMap.transform.localScale = scale;
			propOnMap.transform.rotation = quaternionAngle;
			// Props widen the map boundary the same way tiles do.
			updateMapBoundary(propOnMap.transform);
			propOnMap.tag = "BigProp";
		}
	}

	/// <summary>
	/// Rect is a struct, so callers get a copy and cannot widen the stored bounds.
	/// </summary>
	public static Rect getMapBoundary() {
		return mapBoundary;
	}

	// Initial
	void  Awake (){
		// The static instance is set first because GenerateGrid calls static lookups that read it.
		hexGrid = this;
		
		tileGenerated = false;
		string tmpMapName = GameFlow.getSelectedMapName();
		// An empty selection keeps the map names set on the component.
		if (tmpMapName != string.Empty) {
			mapDataFileName = tmpMapName;
			mapName = tmpMapName;
		}

		// The data file is looked up under "Xml/" by mapDataFileName.
		mapData = (MapData)XmlManager.LoadInstanceAsXml("Xml/" + mapDataFileName, typeof(MapData));
		relic0Prefab = (GameObject) Resources.Load("Prefab/Relics/LavaRock");
		
		loadTilePrefabs();
		loadBigPropPrefabs();

		if (mapData != null) {
			// Only the first map whose name matches is used; its col and row set the grid size.
			foreach (Maps tmpMap in mapData.maps) {
				if (tmpMap.name == mapName) {
					currentMap = tmpMap;


					Width = currentMap.col;
					Height = currentMap.row;
						
					// The editor's size settings are filled from the loaded map so they match the
					// grid being built.
					if (Application.loadedLevel == (int)Enum.scene.mapEditor) { /* Map Editor */
						GameObject refTile = GameObject.Find("MapInitialize");
						MapEditorVars tmpMapEditorVars = refTile.GetComponent<MapEditorVars>();
						tmpMapEditorVars.mapRow = Height;
						tmpMapEditorVars.mapCol = Width;
					}
					break;
				}
			}
		}
		// An empty map name switches to the blank editor grid; unit data and the boundary reset
		// are done only for named maps.
		if (mapName != string.Empty) {
			UnitDataReader.loadUnitData();
			// Reset before any tile is placed so the boundary is measured for this map alone.
			mapBoundary = new Rect(0, 0, 0, 0);
			GenerateGrid();
			// Props run after tiles, so the boundary ends up covering both.
			generateBigProps();
		} else {
			GenerateEmptyGrids();
		}
	}
	
	/// <summary>
	/// Each prefab here matches one tile name that GenerateGrid switches on.
	/// </summary>
	private void loadTilePrefabs() {
		hexTile2Prefab = (GameObject) Resources.Load("Prefab/Tile/HexTile2");
		hexTile1Prefab = (GameObject) Resources.Load("Prefab/Tile/HexTile");
		tile001Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile001");
		tile002Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile002");
		tile003Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile003");
		tile004Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile004");
		tile005Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile005");
		tile006Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile006");
		tile007Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile007");
		tile008Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile008");
		tile009Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile009");
		tile010Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile010");
		tile011Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile011");
		tile012Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile012");
		tile013Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile013");
		tile014Prefab = (GameObject) Resources.Load("Prefab/Tile/Tile014");
	}

	/// <summary>
	/// Each prefab here matches one prop name in generateBigProps; "Prop" is the fallback.
	/// </summary>
	private void loadBigPropPrefabs() {
		bigPropPrefab1 = (GameObject) Resources.Load("Prefab/Props/Prop");
		bigPropLava01 = (GameObject) Resources.Load("Prefab/Props/lava01");
		bigPropLava02 = (GameObject) Resources.Load("Prefab/Props/lava02");
		bigPropLava03 = (GameObject) Resources.Load("Prefab/Props/lava03");
		bigProp3seperate_rocks_01 = (GameObject) Resources.Load("Prefab/Props/3seperate_rocks_01");
		bigProp3tip_rock_01 = (GameObject) Resources.Load("Prefab/Props/3tip_rock_01");
		bigProp3tip_rock_02 = (GameObject) Resources.Load("Prefab/Props/3tip_rock_02");
		bigProp3tip_rock_03 = (GameObject) Resources.Load("Prefab/Props/3tip_rock_03");
		bigPropHook_rock_01 = (GameObject) Resources.Load("Prefab/Props/hook_rock_01");
		bigPropHook_rock_02 = (GameObject) Resources.Load("Prefab/Props/hook_rock_02");
		bigPropHook_rock_03 = (GameObject) Resources.Load("Prefab/Props/hook_rock_03");
		new_prop_1 = (GameObject) Resources.Load("Prefab/Props/new_prop1");
		new_prop_2 = (GameObject) Resources.Load("Prefab/Props/new_prop2");
		new_prop_3 = (GameObject) Resources.Load("Prefab/Props/new_prop3");
		new_prop_4 = (GameObject) Resources.Load("Prefab/Props/new_prop4");
		new_prop_5 = (GameObject) Resources.Load("Prefab/Props/new_prop5");
		new_prop_6 = (GameObject) Resources.Load("Prefab/Props/new_prop6");
		new_prop_7 = (GameObject) Resources.Load("Prefab/Props/new_prop7");
		new_prop_8 = (GameObject) Resources.Load("Prefab/Props/new_prop8");
		new_prop_9 = (GameObject) Resources.Load("Prefab/Props/new_prop9");
		new_prop_10 = (GameObject) Resources.Load("Prefab/Props/new_prop10");
		bigPropgreenMountain_01 = (GameObject) Resources.Load("Prefab/Props/greenMountain1");
	}
	
	/// <summary>
	/// Widens the bounds on each axis independently, using world z for the rect's y.
	/// </summary>
	private void updateMapBoundary(Transform gameObjectTransform) {
		if (gameObjectTransform.position.x < mapBoundary.xMin) {
			mapBoundary.xMin = gameObjectTransform.position.x;
		}
		if (gameObjectTransform.position.x > mapBoundary.xMax) {
			mapBoundary.xMax = gameObjectTransform.position.x;
		}
		if (gameObjectTransform.position.z < mapBoundary.yMin) {
			mapBoundary.yMin = gameObjectTransform.position.z;
		}
		if (gameObjectTransform.position.z > mapBoundary.yMax) {
			mapBoundary.yMax = gameObjectTransform.position.z;
		}
	}
}
