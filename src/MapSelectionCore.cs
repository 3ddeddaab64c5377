/*
 * Drives the quick-play map picker. Awake loads the map list from XML and registers the single
 * static instance. Start builds the UI and shows the map matching the last quick-play id. The
 * static nextMap, prevMap and GotoDeckBuilder entry points all route into that instance. Cycling
 * wraps around the list and sends each choice to MapSelectionUi.loadMap. Confirming stores the map
 * in GameFlow, converts its mission entries to typed missions and prepares the deck builder scene.
 */
using UnityEngine;

public class MapSelectionCore : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; every static member dereferences it, so they only work after this component
	/// has awoken.
	/// </summary>
	protected static MapSelectionCore m_mapSelection = null;
	
	private QuickPlayMapData m_mapDataList;
	private QuickPlayType m_selectedMap;
	private int m_selectedMapIndex;
	
	void Awake(){
		m_mapSelection = this;
		m_mapDataList = (QuickPlayMapData)XmlManager.LoadInstanceAsXml("Xml/Setting/QuickPlayMapData", typeof(QuickPlayMapData));
		m_selectedMapIndex = 0;
	}
	
	void Start(){
		MapSelectionUi.initUi();
		
		m_selectedMapIndex = getPrevQuickPlayMapIndex(GameFlow.CurrentQuickPlayId);
		MapSelectionUi.loadMap(m_mapDataList.m_types[m_selectedMapIndex]);
	}
	
	/// <summary>
	/// Linear search by mapId; an id that matches no entry yields index 0, the first map.
	/// </summary>
	private int getPrevQuickPlayMapIndex(int prevQPlayId){
		for(int i=0; i<m_mapDataList.m_types.Length; i++){
			if(m_mapDataList.m_types[i].mapId == prevQPlayId){
				return i;
			}
		}
		return 0;
	}
		
	private void proceedNextMap(){
		if(m_mapDataList.m_types.Length == 0){ 
			return;
		}
		
		m_selectedMapIndex++;
		// Wraps forward: with 3 maps, index 2 becomes 3 and resets to 0.
		if(m_selectedMapIndex>=m_mapDataList.m_types.Length){
			m_selectedMapIndex = 0;
		}
		
		MapSelectionUi.loadMap(m_mapDataList.m_types[m_selectedMapIndex]);
	}
	
	private void backPreviousMap(){
		if(m_mapDataList.m_types.Length == 0){
			return;
		}
		
		m_selectedMapIndex--;
		// Wraps backward: with 3 maps, index 0 becomes -1 and lands on 2.
		if(m_selectedMapIndex<0){
			m_selectedMapIndex = m_mapDataList.m_types.Length - 1;
		}
		
		MapSelectionUi.loadMap(m_mapDataList.m_types[m_selectedMapIndex]);
	}
	
	private bool proceedToDeckBuilder(){
		if(m_mapDataList.m_types.Length == 0){
			Debug.LogError("No maps are setted in the QuickPlayMapData!");
			return false;
		}
		
		GameFlow.setQuickPlayMapSelection(m_mapDataList.m_types[m_selectedMapIndex]);
		// Runs after the map is handed to GameFlow and before the scene switch, replacing the
		// map's mission entries in place.
		InitMissions(m_mapDataList.m_types[m_selectedMapIndex].missionObjects);
		
		CommonLib.prepareLoadScene((int)Enum.scene.deckBuilder);
		
		return true;
	}
	
	public static void nextMap(){
		m_mapSelection.proceedNextMap();
	}
	
	public static void prevMap(){
		m_mapSelection.backPreviousMap();
	}
	
	public static bool GotoDeckBuilder(){
		return m_mapSelection.proceedToDeckBuilder();
	}
	
	/// <summary>
	/// Turns each entry read from XML into the subclass its type string names, fills that
	/// subclass's fields from initVars and copies the shared fields across. Entries of any other
	/// type stay as they are. int.Parse and float.Parse throw on non-numeric text.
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
			mos[i] = mo;
		}
	}
	
	public static int TotalMapCount{
		get{
			if(m_mapSelection.m_mapDataList != null){
				return m_mapSelection.m_mapDataList.m_types.Length;
			}else{
				return 0;
			}
		}
	}
	
}
