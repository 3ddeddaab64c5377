/*
 * Mission that succeeds once the player chosen by strWho has a "killCt" counter of at least
 * number. Update retries InitVals until PlayerManager returns that player.
 */
using UnityEngine;

public class MissionKillNumber : MissionObject {
	
	public string strWho;
	public int number;
	
	protected int who;
	protected Player playerObj;
	protected bool hasInit;
	
	public override void Update(){
		
		if(!hasInit){ InitVals(); }
		else if(playerObj.GetCounterValue("killCt") >= number)
		{
			// On mission successfully resolved!
			OnMissionSuccess();
		}
	}
	
	protected void InitVals(){
		Debug.Log("Initing mission MissionKillNumber : " + description);
		// Text that is neither numeric nor a keyword leaves who at 0.
		if(int.TryParse(strWho, out who)){}
		else if(strWho == "player"){ who = (int)Enum.player.player1; } 
		else if(strWho == "ai"){ who = (int)Enum.player.AI1; }
		
		playerObj = PlayerManager.getPlayer(who);
		if(playerObj != null){ 
			hasInit = true;
		}
	}
}
