/*
 * Tests the map editor scene. A blank 10 by 8 board, or a loaded map, is changed with "set" and
 * "place" commands. The map is then saved under the typed name MyMap, read back through
 * XmlManager, and in one test played as a match. GameFlow's map name decides whether the editor
 * opens blank or loads a map. Each test deletes the saved file and clears that name in finally.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The map editor (host scene 7): a blank or loaded board, tiles changed through the inspector, the map
	// saved under the typed name (removed again from the Resources folder the game reads).
	public class MapEditorTests : HostTest
	{
		/// <summary>
		/// This is where the editor writes MyMap, inside Resources.Folder, and each test deletes it
		/// there.
		/// </summary>
		static readonly string Saved = Path.Combine(Resources.Folder, "Xml", "MyMap.xml");

		/// <summary>
		/// The changes run before the GUI clicks and the typed name that save the map as MyMap.
		/// </summary>
		void Save(params string[] changes)
		{
			Run(changes);
			Run("gui 200 20", "type MyMap", "gui 50 35");
		}

		/// <summary>
		/// Reads the first map in an XML file under Resources/Xml.
		/// </summary>
		static Maps Load(string name) { return ((MapData)XmlManager.LoadInstanceAsXml("Xml/" + name, typeof(MapData))).maps[0]; }

		/// <summary>
		/// Flattens a tile into one line: index, tile name, visible, obstacle, rotation, prvPoint,
		/// relic name (empty when null), unit id and owner. The owner shows as -1 when there is no
		/// unit.
		/// </summary>
		static string Describe(Tile_xml t)
		{
			return t.index + " " + t.tileName + " " + t.visible + " " + t.isObstacle + " " + t.rotation + " " + t.prvPoint + " "
				+ (t.relicName ?? "") + " " + t.unitId + " " + (t.unitId == -1 ? -1 : t.unitOwner);
		}

		[Fact]
		public void BlankMapWithChangedTilesIsSavedAndAMatchIsBuiltFromIt()
		{
			// An empty map name opens a blank board of 80 tiles.
			GameFlow.setMapName(string.Empty);
			Start((int)Enum.scene.mapEditor);
			Assert.Equal(80, HexGrid.HexTiles.Count);
			try
			{
				// The second relic set names a prefab that does not exist, and tile 36 is still
				// saved with LavaRock.
				Save("set Tile33 MapEditorTileVars.isObstacle true", "set Tile0 MapEditorTileVars.visible false", "set Tile36 MapEditorTileVars.relic Prefab/Relics/LavaRock",
					"set Tile36 MapEditorTileVars.relic NoSuchPrefab", "place Prefab/CardObjects/Soldier 52", "set Soldier MapEditorUnits.owner_ai1 true",
					"set Tile35 MapEditorTileVars.prvPoint 4", "set Tile34 MapEditorTileVars.rotation 2",
					"set MapInitialize MapEditorVars.aiGeneratorTileIndex 68", "set MapInitialize MapEditorVars.playerGeneratorTileIndex 11");
				Maps map = Load("MyMap");
				// 10 rows by 8 columns give the 80 tiles, and the generator indexes are saved as
				// the HQ tiles 68 and 11.
				Assert.Equal(new object[] { "MyMap", 10, 8, 68, 11 }, new object[] { map.name, map.row, map.col, map.ai_generator_location, map.player_generator_location });
				Assert.Equal(Enumerable.Range(0, 80), map.tiles.Select(t => t.index));
				// The two spaces in a row show an empty relic name.
				Assert.Equal("33 Tile001 True True 0 0  -1 -1", Describe(map.tiles[33]));
				Assert.Equal("34 Tile001 True False 2 0  -1 -1", Describe(map.tiles[34]));
				Assert.Equal("35 Tile001 True False 0 4  -1 -1", Describe(map.tiles[35]));
				Assert.Equal("36 Tile001 True False 0 0 LavaRock -1 -1", Describe(map.tiles[36]));
				// The placed Soldier is saved on tile 52 as unit 1 with owner value 0, and in the
				// match its faction is AI1.
				Assert.Equal("52 Tile001 True False 0 0  1 0", Describe(map.tiles[52]));
				Assert.False(map.tiles[0].visible);

				// Loading MyMap for quick play checks that each saved change reaches the board:
				// the obstacle, the hidden tile, prv 4, both HQs, the relic and the AI unit.
				StartMatch("MyMap");
				Assert.Equal(80, HexGrid.HexTiles.Count);
				Assert.True(HexGrid.GetTile(33).isObstacle);
				Assert.False(HexGrid.GetTileGO(0).renderer.enabled);
				Assert.Equal(4, HexGrid.getTileDefaultPrv(35));
				Assert.Equal("PlayerHQ", HexGrid.GetTile(11).unitInTile.name);
				Assert.Equal("AIHQ", HexGrid.GetTile(68).unitInTile.name);
				Assert.Equal("LavaRock", HexGrid.GetTile(36).unitInTile.name);
				Assert.Equal((int)Enum.player.AI1, HexGrid.GetTile(52).unitInTile.GetFaction());
			}
			finally
			{
				File.Delete(Saved);
				GameFlow.setMapName(string.Empty);
			}
		}

		[Fact]
		public void LoadedMapIsSavedWithItsTilesRelicPropAndPresetUnit()
		{
			GameFlow.setMapName("Map01");
			Start((int)Enum.scene.mapEditor);
			Run("wait 0.1");
			// With Map01 loaded, the preset unit UnitId1 is a child of tile 52.
			Assert.Equal(HexGrid.GetTileGO(52).transform, GameObject.Find("UnitId1").transform.parent);
			try
			{
				Save("set MapInitialize MapEditorVars.aiGeneratorTileIndex 68", "set MapInitialize MapEditorVars.playerGeneratorTileIndex 11");
				Maps map = Load("MyMap"), original = Load("Map01");
				// A save without tile changes gives back Map01's tiles unchanged. The single big
				// prop keeps its name, its x to 4 decimals and its rotation to 3.
				Assert.Equal(original.tiles.Select(Describe), map.tiles.Select(Describe));
				Assert.Equal("52 Tile002 True False 0 0  1 0", Describe(map.tiles[52]));
				Assert.Equal("3tip_rock_01", map.bigProps.Single().propName);
				Assert.Equal(original.bigProps[0].xPos, map.bigProps[0].xPos, 4);
				Assert.Equal(original.bigProps[0].rotY, map.bigProps[0].rotY, 3);
			}
			finally
			{
				File.Delete(Saved);
				GameFlow.setMapName(string.Empty);
			}
		}

		[Fact]
		public void UnitTakesTheIndexOfTheTileBelowFromItsNameAndThePlayerFlagWinsTheOwner()
		{
			GameFlow.setMapName("Map01");
			Start((int)Enum.scene.mapEditor);
			// Moved just above tile 20, the unit reports that index after a short wait.
			MapEditorUnits unit = Find<MapEditorUnits>("UnitId1");
			unit.transform.position = HexGrid.GetTileGO(20).transform.position + new Vector3(0, 0.01f, 0);
			Run("wait 0.1");
			GameFlow.setMapName(string.Empty);
			Assert.Equal(20, unit.getLandedTileIndex());
			// Owner is AI1 while only the AI flag is set. The player flag wins once it is set, and
			// with neither flag set the owner is player1.
			Assert.Equal((int)Enum.player.AI1, unit.getUnitOwner());
			unit.owner_player1 = true;
			Assert.Equal((int)Enum.player.player1, unit.getUnitOwner());
			unit.owner_player1 = unit.owner_ai1 = false;
			Assert.Equal((int)Enum.player.player1, unit.getUnitOwner());
			// Off the board no tile lies below it, and the map is saved without it.
			unit.transform.position = new Vector3(1000, 0, 0);
			Run("wait 0.1");
			// Far off the board no tile lies below the unit, so its index is -1 and the save
			// leaves every tile with unit id -1.
			Assert.Equal(-1, unit.getLandedTileIndex());
			try
			{
				Save();
				Assert.All(Load("MyMap").tiles, t => Assert.Equal(-1, t.unitId));
			}
			finally { File.Delete(Saved); }
		}
	}
}
