/*
 * Mission that succeeds when the game timer reaches holdTime and fails if the unit found on the
 * objectInitPos tile is destroyed first. Until that unit is found, each Update retries FindTarget.
 */
using UnityEngine;

public class MissionHoldTime : MissionObject {
	public string objectInitPos;
	public float holdTime;
	
	protected CardObjects target;
	
	public override void Update(){
		// Success is tested before failure, so reaching holdTime wins even when the unit dies in
		// that same frame.
		if(!targetFound){ FindTarget(); }
		else if(GameFlow.getGameTimer() >= holdTime){
			// Success
			OnMissionSuccess();
		}else if(target == null || target.getHP() <= 0)
		{
			// On mission fail!
			OnMissionFail();
		}
	}
	
	protected void FindTarget(){
		
		int tileIndex = 0;
		if(int.TryParse(objectInitPos, out tileIndex)){}
		if(objectInitPos == "EnemyHQ"){ 
			tileIndex = HexGrid.getCurrentMapAIGeneratorLocation(); 
		} else if (objectInitPos == "PlayerHQ"){ 
			tileIndex = HexGrid.getCurrentMapPlayerGeneratorLocation(); 
		}
		
		Tile tempTile = HexGrid.GetTile(tileIndex);
		target = tempTile.unitInTile;
		
		Debug.Log("Initing Mission");
		
		if(target != null){
			targetFound = true;
			Debug.Log("Initing Mission SUCCESS " +target.name);
		}
		
	}
}
