/*
 * Runs the missions of one game. On its first Update it builds the mission list, either from
 * GameFlow's mission type or as a default pair of HQ-kill missions, and enters phase 0. Missions
 * of the active phase are subscribed to updateDelegate, which Update invokes every frame. A
 * mission that resolves calls OnMissionResolved, which unsubscribes it, shows dialogs, may advance
 * the phase and may end the game. The static mc set in Awake backs every static method.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionController : MonoBehaviour {
	protected static MissionController mc;
	
	protected List<MissionObject> missionList;

	public enum MissionStatus{UNRESOLVED, WIN, LOSE};
	protected MissionStatus missionStatus;
	
	public static int updateCount;
	
	protected string dialogStart = "001";
	protected string dialogWin = string.Empty;
	protected string dialogLose = string.Empty;

    protected int phase = -1;

	protected UpdateDelegate updateDelegate;
	protected UpdateDelegate updateMainDelegate;
	protected bool hasInit;
	
	protected delegate void UpdateDelegate();
	
	void Awake(){
		mc = this;
		missionStatus = MissionStatus.UNRESOLVED;
		missionList = new List<MissionObject>();
		updateCount = -1;
	}
	
	protected void Start(){
	}
	
	public static MissionObject[] GetMissions(){
		return mc.missionList.ToArray();
	}
	
	public static void OnMissionResolved(MissionObject mo){
		// Runs inside a mission's own Update during the updateDelegate call. Removing the mission
		// builds a new delegate, so the rest of this frame's call list still runs, and the mission
		// is not polled again.
		mc.updateDelegate -= mo.Update;
		
		if(mo.GetWinLose() == MissionObject.WinLose.WIN){
			DialogController.StatStartShowDialog(mo.dialogWin);
		}else{ // mo.GetWinLose() == MissionObject.WinLose.LOSE
			DialogController.StatStartShowDialog(mo.dialogLose);
		}
		
		// -1 means no winner yet; only a critical mission sets one: a critical WIN gives player1
		// and a critical LOSE gives AI1.
		int winner = -1;
		if(mo.GetIsCritical())
		{	
			if(mo.GetWinLose() == MissionObject.WinLose.WIN){
				winner = (int)Enum.player.player1;
			}else{ // mo.GetWinLose() == MissionObject.WinLose.LOSE
				winner = (int)Enum.player.AI1;
			}
		} 
		
		if(mo.onEndPhase != -1){
			mc.TriggerMissionPhase(mo.onEndPhase);
		}
		
		// The game ends on a critical result or when no subscribed mission remains, and in the
		// latter case player1 wins by default. onEndPhase is triggered first, so missions of a new
		// phase keep the delegate non-null and the game going.
		if(mc.updateDelegate == null || winner != -1){
			if(winner == -1){
				winner = (int)Enum.player.player1;
			}
			if(winner == (int)Enum.player.player1){
				DialogController.StatStartShowDialog(mc.dialogWin);
			}else{
				DialogController.StatStartShowDialog(mc.dialogLose);
			}
			
			GameFlow.endGame(winner);			
		}
		updateCount++;
	}
	
	public static void ShowStartDialog(){
		DialogController.StatStartShowDialog(mc.dialogStart);
	}
	
	public void AddMission(MissionObject mo){
		missionList.Add(mo);
	}
	
	public void TriggerMissionPhase(int nextPhase){
		Debug.Log("Phase " + nextPhase);
		
		// Ignoring -1 and the current phase means missions of a phase are never subscribed twice.
		if(nextPhase == -1 || nextPhase == this.phase){ return; }
		
		this.phase = nextPhase;
		
		foreach(MissionObject mo in missionList){
			if(mo.phase == this.phase){
				mo.SetActive();
				updateDelegate += mo.Update;
			}
			
		}
	}
	
	public void InitMissions(){
		MissionType mType = null;
		
		mType = GameFlow.getMissionType();
		
		// With no configured mission type, losing the player HQ loses the game and destroying the
		// enemy HQ wins it; both missions are critical.
		if(mType == null){
			missionList.Clear();
			hasInit = true;
			
			MissionKillTarget mRed = new MissionKillTarget();
			mRed.objectInitPos = "PlayerHQ";
			mRed.isCritical = true;
			mRed.winLose = MissionObject.WinLose.LOSE;
			mRed.description = "Your hq destroyed";
			AddMission(mRed);
			
			mRed = new MissionKillTarget();
			mRed.objectInitPos = "EnemyHQ";
			mRed.isCritical = true;
			mRed.winLose = MissionObject.WinLose.WIN;
			mRed.description = "Destoy enemy hq";
			AddMission(mRed);
			
			dialogStart = string.Empty;
			dialogLose = string.Empty;
			dialogWin = string.Empty;
			DialogController.StatInit("Xml/Dialogs/Mission1");
			TriggerMissionPhase(0);
			
			Debug.Log("Initing Default Missions");
		}else{
			foreach(MissionObject mo in mType.missionObjects){
				AddMission(mo);
			}
			TriggerMissionPhase(0);
			
			DialogController.StatInit(mType.dialogPath);
			dialogStart = mType.dialogStart;
			dialogLose = mType.dialogLose;
			dialogWin = mType.dialogWin;
			
			Debug.Log("Initing Config Missions");
		}
		
		hasInit = true;
		// Awake sets -1, so the first call gives 0, and a call while it is already 0 gives 1.
		if(updateCount != 0){
			updateCount = 0;
		}else{
			updateCount ++;
		}
	}
	
	public void SetDialogWin(string id){
		dialogWin = id;
	}
	
	public void SetDialogLose(string id){
		dialogLose = id;
	}
	
	void Update(){
		if(!hasInit){ InitMissions(); }
		if(updateDelegate != null){ updateDelegate(); }
	}
}
