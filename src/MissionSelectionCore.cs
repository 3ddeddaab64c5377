/*
 * Drives the campaign mission picker in the same way as the quick-play map picker. Awake loads the
 * mission list from XML and registers the static instance. Start builds the UI and shows the
 * mission for GameFlow.CurrentMissionId. The static methods cycle with wrap-around and start a
 * game. Starting is gated by isMissionUnlock against GameFlow.LevelLock. When allowed, the mission
 * is stored in GameFlow, its entries are converted to typed missions in place, and the gameplay
 * scene is prepared.
 */
using UnityEngine;

public class MissionSelectionCore : MonoBehaviour {
	protected static MissionSelectionCore m_missionSelection = null;
	
	private MissionSelectionData m_missionDataList;
	private MissionType m_selectedMission;
	private int m_selectedMisIndex;
	
	void Awake(){
		m_missionSelection = this;
		m_missionDataList = (MissionSelectionData)XmlManager.LoadInstanceAsXml("Xml/Setting/MissionSelectionData", typeof(MissionSelectionData));
		m_selectedMisIndex = 0;
	}
	
	void Start()
	{
		MissionSelectionUi.initUi();
		
		// An unknown id falls back to the newest open mission.
		m_selectedMisIndex = getMisIndexByMisId(GameFlow.CurrentMissionId);
		MissionSelectionUi.loadMission(m_missionDataList.m_types[m_selectedMisIndex]);
	}
	
	protected int getMisIndexByMisId(int _id){
		for(int i=0; i<m_missionDataList.m_types.Length; i++)
		{
			Debug.Log(i + ": " + m_missionDataList.m_types[i].missionID);
			if(m_missionDataList.m_types[i].missionID == _id){
				return i;
			}
		}
		// Index LevelLock holds mission LevelLock + 1; once every mission is won, the last one.
		return Mathf.Min(GameFlow.LevelLock, m_missionDataList.m_types.Length - 1);
	}
	
	public static void nextMission(){
		if(m_missionSelection.m_missionDataList.m_types.Length == 0){ 
			return; 
		}
		
		// Wraps to 0 past the last mission; browsing is not gated by the lock, so locked missions
		// are shown too.
		m_missionSelection.m_selectedMisIndex++;
		if(m_missionSelection.m_selectedMisIndex >= m_missionSelection.m_missionDataList.m_types.Length){
			m_missionSelection.m_selectedMisIndex = 0;
		}
		
		MissionSelectionUi.loadMission(m_missionSelection.m_missionDataList.m_types[m_missionSelection.m_selectedMisIndex]);
	}
	
	public static void prevMission(){
		if(m_missionSelection.m_missionDataList.m_types.Length == 0){
			return;
		}
		
		m_missionSelection.m_selectedMisIndex--;
		if(m_missionSelection.m_selectedMisIndex < 0){
			m_missionSelection.m_selectedMisIndex = m_missionSelection.m_missionDataList.m_types.Length - 1;
		}
		
		MissionSelectionUi.loadMission(m_missionSelection.m_missionDataList.m_types[m_missionSelection.m_selectedMisIndex]);
	}
	
	public static bool startGame(){
		// A locked selection returns false with no other effect.
		if(isMissionUnlock(SelectedMissionId)){
			if(m_missionSelection.m_missionDataList.m_types.Length == 0){
				Debug.LogError("No Missions are setted in the MissionSelectionData!");
				return false;
			}
			
			GameFlow.setMissionSelection(m_missionSelection.m_missionDataList.m_types[m_missionSelection.m_selectedMisIndex]);
			InitMissions(m_missionSelection.m_missionDataList.m_types[m_missionSelection.m_selectedMisIndex].missionObjects);
			
			CommonLib.prepareLoadScene((int)Enum.scene.gamePlay);
			
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// Each entry becomes the subclass its type string names, reading initVars by position (kill:
	/// objectInitPos; capture: strWho, tileIdx; killAmount: strWho, number; holdTime: holdTime,
	/// objectInitPos), and then the shared fields are copied. Other types stay unchanged. int.Parse
	/// and float.Parse throw on non-numeric text.
	/// </summary>
	private static void InitMissions(MissionObject[] mos){
		MissionObject mo = null;
		
		for(int i=0; i<mos.Length; i++ ){
			mo = null;
			switch( mos[i].type ){
				case "kill":
					mo = new MissionKillTarget();
					((MissionKillTarget)mo).objectInitPos = mos[i].initVars[0];
					break;
				case "capture":
					mo = new MissionCaptureTile();
					((MissionCaptureTile)mo).strWho = mos[i].initVars[0];
					((MissionCaptureTile)mo).tileIdx = mos[i].initVars[1];

					break;
				case "killAmount":
					mo = new MissionKillNumber();
					((MissionKillNumber)mo).strWho = mos[i].initVars[0];
					((MissionKillNumber)mo).number = int.Parse(mos[i].initVars[1]);
					break;
				case "holdTime":
					mo = new MissionHoldTime();
					((MissionHoldTime)mo).holdTime = float.Parse(mos[i].initVars[0]);
					((MissionHoldTime)mo).objectInitPos = mos[i].initVars[1];
					break;
				
			}
			
			if(mo == null){
				continue;
			}
			
			mo.type = mos[i].type;
			mo.winLose = mos[i].winLose;
			mo.isCritical = mos[i].isCritical;
			mo.dialogWin = mos[i].dialogWin;
			mo.dialogLose = mos[i].dialogLose;
			mo.description = mos[i].description;
			mo.phase = mos[i].phase;
			mo.onEndPhase = mos[i].onEndPhase;
			mo.show = mos[i].show;
			// Replacing in place means any holder of this same array sees the typed objects
			// afterwards.
			mos[i] = mo;
		}
	}
	
	/// <summary>
	/// Returns the mission's id, not its position in the list.
	/// </summary>
	public static int SelectedMissionId{
		get{
			return m_missionSelection.m_missionDataList.m_types[m_missionSelection.m_selectedMisIndex].missionID;
		}
	}
	
	public static int TotalMissionCount{
		get{
			if(m_missionSelection.m_missionDataList != null){
				return m_missionSelection.m_missionDataList.m_types.Length;
			}else{
				return 0;
			}
		}
	}
	
	/// <summary>
	/// Ids up to LevelLock + 1 are open: with LevelLock 2, any id up to 3 passes and 4 does not.
	/// </summary>
	public static bool isMissionUnlock(int missionId){
		Debug.Log("missionId: " + missionId + ", Level Lock: " + GameFlow.LevelLock + ", isMissionUnlock: " + (missionId <= GameFlow.LevelLock + 1));
		return missionId <= GameFlow.LevelLock + 1;
	}
}
