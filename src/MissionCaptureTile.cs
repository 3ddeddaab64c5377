/*
 * Mission that succeeds once the tile named by tileIdx is owned by the side named in strWho. Each
 * Update retries InitVals until a tile is found, then checks ownership every frame.
 */
using UnityEngine;

public class MissionCaptureTile : MissionObject {
	
	public string strWho;
	public string tileIdx;
	
	protected int who;
	protected Tile target;
	protected bool hasInit;
	
	public override void Update(){
		
		if(!hasInit){ InitVals(); }
		else if(target.GetOwner() == who)
		{
			// On mission successfully resolved!
			OnMissionSuccess();
		}
	}
	
	protected void InitVals(){
		// A failed TryParse leaves who at 0 before the keyword checks, so text matching neither
		// keyword keeps 0.
		if(int.TryParse(strWho, out who)){}
		else if(strWho == "player"){ who = (int)Enum.player.player1; } 
		else if(strWho == "ai"){ who = (int)Enum.player.AI1; }
		
		int _tileIdx = 0;
		if(int.TryParse(tileIdx, out _tileIdx)){}
		if(tileIdx == "EnemyHQ"){
			_tileIdx = HexGrid.getCurrentMapAIGeneratorLocation();
		}
		
		target = HexGrid.GetTile(_tileIdx);
		
		if(target != null){
			hasInit = true;
			Debug.Log("Initing MissionCaptureTile SUCCESS " + target.name);
		}
	}
}
