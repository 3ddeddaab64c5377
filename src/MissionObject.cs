/*
 * Base mission record, filled from XML or by code. Subclasses override Update to poll their
 * condition and call OnMissionSuccess or OnMissionFail. Both of these set the status and hand the
 * mission to MissionController.OnMissionResolved. There, winLose picks the dialog to show, and
 * isCritical decides whether the result picks a winner.
 */
using UnityEngine;

public class MissionObject {
	//instance variables, accessable to all functions in class
	
	public enum WinLose{ WIN, LOSE };
	public enum MissionStatus{ UNRESOLVED, SUCCESS, FAIL, DISABLED };
	
	public string type;
	
	public WinLose winLose;
	public bool isCritical;
	public string dialogWin = string.Empty;
	public string dialogLose = string.Empty;
	public string description;

    public int phase;

    public string[] initVars;

	protected bool targetFound;	// to avoid init twice

	public bool show = true;
	/// <summary>
	/// -1 means resolving this mission starts no new phase.
	/// </summary>
	public int onEndPhase = -1;

	protected MissionStatus missionStatus = MissionStatus.DISABLED;
	
	//class constructor, things that need to be done when instance is created
	public MissionObject(){
		Debug.Log(description);
	}
	
	public string GetDescription(){
		return description; 
	}
	
	public bool GetIsCritical(){
		return isCritical; 
	}
	
	public MissionStatus GetMissionStatus(){
		return missionStatus;
	}
	
	public WinLose GetWinLose(){
		return winLose; 
	}

    public void SetActive()
    {
        // Only a disabled mission becomes unresolved; a resolved one keeps its status.
        if (missionStatus == MissionStatus.DISABLED)
        {
            missionStatus = MissionStatus.UNRESOLVED;
        }
    }
	
	public virtual void Update(){
		
	}
	
	protected virtual void OnMissionFail(){
		missionStatus = MissionStatus.FAIL;
		MissionController.OnMissionResolved(this);
	}
	
	protected virtual void OnMissionSuccess(){
		missionStatus = MissionStatus.SUCCESS;
		MissionController.OnMissionResolved(this);
	}
}
