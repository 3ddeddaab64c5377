/*
 * Creates the match's Player objects and gives static access to them through the one instance
 * stored in Awake. initPlayer builds the list, places the starting HQs, places preset map units
 * for their owners, then notifies GameFlow. The other static helpers walk players by index, so
 * they need initPlayer to have run first, since playerList is null until then.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : MonoBehaviour {
	public Player m_currentPlayer;
	public ArrayList playerList;
	private const int STARTING_CARD_IN_HAND = 5;
	
	protected static PlayerManager m_playerManager;
	
	
	
	void Awake(){
		m_playerManager  = this;
		playerList = null;
	}
	
	/// <summary>
	/// One Player is built per Enum.player value, and the list index equals the player number, as
	/// getPlayer relies on. Only player1 (human) and AI1 (when AIOn) get an HQ, a deck and the
	/// active flag. The others exist without them.
	/// </summary>
	public static void initPlayer(GameObject HQObject){
		m_playerManager.playerList = null;
		m_playerManager.playerList = new ArrayList(System.Enum.GetValues(typeof(Enum.player)).Length);
		for(int i=0, length = System.Enum.GetValues(typeof(Enum.player)).Length;i<length;i++){
			GameObject playerGameObject = new GameObject("Player" + i);
			playerGameObject.AddComponent<Player>();
			Player player = playerGameObject.GetComponent<Player>();
			if(i == (int) Enum.player.player1){
				player.setPlayerType((int) Enum.playerType.player);
			}else{
				player.setPlayerType((int) Enum.playerType.nonPlayer);
			}
			player.setPlayer(i);
			m_playerManager.playerList.Add(player);
			player.transform.parent = m_playerManager.transform;

			// Looked up for every index, though only player1 and AI1 use it.
			int generatorType = GameFlow.getSelectedGeneratorType(i);
			
			if(i == (int) Enum.player.player1){ // Human Player.
				GameObject HQ = UnitDataReader.getGameObjectResource(generatorType);

				// The HQ is placed before the deck is filled and before this player becomes
				// currentPlayer.
				player.placeCardObjectOnMap(HexGrid.getCurrentMapGeneratorLocationAccordingToPlayer(i), HQ, (int)Enum.objectType.OBJECT_HQ, generatorType);
				player.setActive(true);
				Deck.populateDeck(player);
				EvoBarUi.setEvoPlayer(player);
				m_playerManager.m_currentPlayer = player;
			}else if(i == (int) Enum.player.AI1 && GameFlow.AIOn == true){ // AI Player.

				// An AI HQ and deck are created only when GameFlow.AIOn is true; otherwise AI1
				// stays inactive with no generator.
				GameObject HQ = UnitDataReader.getGameObjectResource(generatorType);
				player.placeCardObjectOnMap(HexGrid.getCurrentMapGeneratorLocationAccordingToPlayer(i), HQ, (int)Enum.objectType.OBJECT_HQ, generatorType);
				player.setActive(true);
				Deck.populateDeck(player);
				player.setAI(true);
			}
		}
		// Runs after the loop so every preset's ownerId refers to a Player that already exists.
		createPresetUnitOnMap();
		
		GameFlow.onPlayerManagerInit();
	}

	public static Player getPlayer(int playerNum){
		// Index equals player number; an index outside the list throws
		// ArgumentOutOfRangeException.
		return (Player) m_playerManager.playerList[playerNum];
	}
	
	public static void pausePlayersAction(){
		for (int i = 0; i < playerAmount; i++) {
			getPlayer(i).pausePlayer();
		}
	}
	
	public static void resumePlayersAction(){
		for (int i = 0; i < playerAmount; i++) {
			getPlayer(i).resumePlayer();
		}
	}
	
	public static int[][] getAllPlayerTerritoryIndexes(){
		System.Collections.Generic.List<int[]> indexes = new System.Collections.Generic.List<int[]>();
		for (int i = 0; i < playerAmount; i++) {
			// ToArray(typeof(int)) requires every territory entry to be a boxed int; the outer
			// array is ordered by player number.
			int[] retrieveIndexes = (int[])getPlayer(i).getPlayerTerritoryIndexes().ToArray(typeof(int));
			indexes.Add(retrieveIndexes);
		}
		
		return indexes.ToArray();
	}
	
	public static Player currentPlayer{
		get{
			return m_playerManager.m_currentPlayer;
		}
	}

	public static int playerAmount{
		get{
			return m_playerManager.playerList.Count;
		}
	}
	
	private static void createPresetUnitOnMap(){
		if(HexGrid.presetUnitOnMapList != null){
		    for(int i = 0; i < HexGrid.presetUnitOnMapList.Count; i++)
		    {
				PresetMapUnit presetUnitObject = new PresetMapUnit();
				presetUnitObject = (PresetMapUnit) HexGrid.presetUnitOnMapList[i];
				// ownerId must be a valid player number, since getPlayer indexes the list
				// directly.
				Player player = getPlayer(presetUnitObject.ownerId);
				player.placeCardObjectOnMap(presetUnitObject.tileId,
				                            UnitDataReader.getGameObjectResource(presetUnitObject.unitId),
				                            presetUnitObject.objectType, presetUnitObject.unitId);
		    }
		}
	}
}
