/*
 * Marks a tile as neutral and unowned, and adds it to the global tile count.
 */
using UnityEngine;

public class EmptyTile : Tile {
	public void Awake(){
		GameplayController.totalTileAmount++;
		tileOwner=-1;
		tileState = (int)Enum.tileState.neutral;
	}
}
