/*
 * Mission that succeeds when the unit found on the objectInitPos tile is gone or at zero HP. The
 * target is fixed once found, and until then each Update retries FindTarget.
 */
using UnityEngine;

public class MissionKillTarget : MissionObject {
	
	protected CardObjects target;
	public string objectInitPos;

	public override void Update(){
		if(!targetFound){ FindTarget(); }
		else if(target == null || target.getHP() <= 0)
		{
			// On mission successfully resolved!
			OnMissionSuccess();
		}
	}
	
	protected void FindTarget(){
		Debug.Log("Initing Mission");
		
		int _tileIdx = 0;
		// A number names the tile directly, EnemyHQ and PlayerHQ map to the generator tiles, and
		// any other text leaves 0.
		if(int.TryParse(objectInitPos, out _tileIdx)){}
		if(objectInitPos == "EnemyHQ"){ 
			_tileIdx = HexGrid.getCurrentMapAIGeneratorLocation(); 
		} else if (objectInitPos == "PlayerHQ"){ 
			_tileIdx = HexGrid.getCurrentMapPlayerGeneratorLocation(); 
		}
		
		Tile tempTile = HexGrid.GetTile(_tileIdx);
		target = tempTile.unitInTile;
		
		if(target != null){
			targetFound = true;
			Debug.Log("Initing Mission SUCCESS " + target.name);
		}
	}
}
