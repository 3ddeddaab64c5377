/*
 * Holds one side's state in a match: territory, range areas, a Hand component, evolution points,
 * an HQ generator, an AI flag and named counters. Awake creates Territory, Areas and the Hand, so
 * setPlayerType and setPlayer, which forward values to them, must be called after Awake. Influence
 * changes update territory and areas together. placeCardObjectOnMap spawns card objects on hex
 * tiles, and one tagged HQ becomes the generator whose surrounding tiles form the generator area.
 * Added evolution points are capped at the last evoTier value, after which the hand re-checks its
 * tier 2 and tier 3 cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	private int playerType;
	private Hand hand;
	private int playerAssigned;
	private Areas areas;
    private int evolutionPts;
    private int evolutionPtsMax;
	private Territory territory;
	private bool m_isAI;
	private bool m_isActive;
	private float hqcountdown = 0.1f;
	private GameAI m_gameAI;
	private ObjectHQ m_generator;
	/// <summary>
	/// Created on first use by AddCounterValue or GetCounterValue.
	/// </summary>
	private Dictionary<string, int> counters;

	// Player Statistic...
	private int m_killEnemyCount;
	private int m_techUpgradeCount;

    void Start()
    {
        m_killEnemyCount = 0;
        m_techUpgradeCount = 0;

        evolutionPts = 0;
        // The cap is the last evoTier entry, so evoTier needs at least one value; until Start runs
        // the cap is 0, which clamps AddEvoPoints to 0 and makes GetEvoRatio divide by zero.
        evolutionPtsMax = GlobalDefinition.evoTier[GlobalDefinition.evoTier.Length - 1];
    }

	void Awake(){
		territory = new Territory();		
		gameObject.AddComponent<Hand>();
		hand = gameObject.GetComponent<Hand>();
		areas = new Areas();
		m_isAI = false;
		m_isActive = false;
		m_generator = null;
	}
	
	public void setPlayerType(int playerT){
		playerType = playerT;
		hand.setPlayerType(playerType);
	}

	public void setPlayer(int playerNum){
		playerAssigned = playerNum;
		// Passes this Player itself to the hand, not just the number.
		hand.setPlayer(this);
		areas.SetPlayerId(playerAssigned);	
	}
	
	public void setAI(bool AI){
		m_isAI = AI;
		if (m_isAI) {
			// Only true registers with GameAIManager; false just clears the flag.
			GameAIManager.addGameAI(this);
		}
	}
	
	public bool isAI(){
		return m_isAI;
	}

	public void setActive(bool active){
		m_isActive = active;
	}

	public bool isActive(){
		return m_isActive;
	}

	public int[] GetAreaRange(int range) {
		return areas.GetAreaRanged(range);
	}

	public int getPlayer(){
		return playerAssigned;
	}

	public int getPlayerType(){
		return playerType;
	}
	
	public ArrayList getPlayerTerritoryIndexes(){
		return territory.GetTerritory();
	}

	public int PlayerTerritoryCount {
		get{
			return territory.TotalPureOwnedTerritoryCount;
		}
	}
    /// <summary>
    /// Returns the index of the first threshold the points are still below, or evoTier.Length once
    /// all are reached. Example: thresholds {10, 30, 60} give tier 1 for 25 points and tier 3 for
    /// 60.
    /// </summary>
    public int GetTier()
    {
        for (int i = 0; i < GlobalDefinition.evoTier.Length; i++)
        {
            if (evolutionPts < GlobalDefinition.evoTier[i])
            {
                return i;
            }
        }
        return GlobalDefinition.evoTier.Length;
    }
	public void AddInfluence(int idx){
		territory.AddInfluence(idx);
		areas.AddAreaRange0(idx);
	}
    public void AddEvoPoints(int val)
    {
        // Only the upper bound is enforced; a negative val can push the points below zero.
        evolutionPts += val;
        if (evolutionPts > evolutionPtsMax)
        {
            evolutionPts = evolutionPtsMax;
        }

        hand.checkTier2CardStateUpdate();
        hand.checkTier3CardStateUpdate();
    }
    public int GetEvoPoints()
    {
        return evolutionPts;
    }
    public int GetEvoMaxPoints()
    {
        return evolutionPtsMax;
    }
    public float GetEvoRatio()
    {
        return ((float)evolutionPts / (float)evolutionPtsMax);
    }

    public void RemoveInfluence(int idx)
    {
        territory.RemoveInfluence(idx);
        areas.RemoveCellRange0(idx);
    }

    /// <summary>
    /// Territory returns the newly influenced indexes, which are added to range 0 areas; no area
    /// entries are removed here.
    /// </summary>
    public void UpdateTerritoryInfluence(ArrayList newInfluenceIndexes)
    {
        int[] retDiffIndexes = territory.UpdateTerritoryInfluence(newInfluenceIndexes);
        areas.AddAreaRange0List(retDiffIndexes);
	}


	public Hand getHand(){
		return hand;
	}

	public void addCardToHand(GameObject card, int slotIndex, int tier, int cardId){
		// A temporary copy of the card prefab is initialised with cardId for hand.addCard and then
		// destroyed; Unity delays the Destroy until the end of the frame.
		GameObject temp = (GameObject)Instantiate(card);
		temp.GetComponent<Card>().init(cardId);
		hand.addCard(temp, slotIndex, tier);
		Destroy(temp);
	}
	
	public void set_generator(ObjectHQ hq, int tileIndex){
		m_generator = hq;
		areas.SetGeneratorArea(Areas.GetSurroundingTileIdx(tileIndex, true));
	}
	
	public ObjectHQ get_generator(){
		return m_generator;
	}

	public void SetGeneratorArea(int[] val) {
		areas.SetGeneratorArea(val);
	}
	
	public bool IsIndexInRange(int idx, int range) {
		return areas.IsIndexInRange(idx, range);
	}

	public void placeCardObjectOnMap(int tileIndex, GameObject placeCardObject, int cardObjectType, int cardId)
	{
		// A null prefab is ignored and the tile is not marked occupied.
		if(placeCardObject == null){
			return;
		}

		Tile mapTile = HexGrid.GetTile(tileIndex);
		GameObject placedObject = Instantiate(placeCardObject, mapTile.transform.position, Quaternion.identity) as GameObject;
		placedObject.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		placedObject.transform.parent = mapTile.transform;
		CardObjects cardObject = placedObject.GetComponent<CardObjects>();
		cardObject.init(cardId);
		// Territory indexes come from the tile and the object's range; setManipulationCalc runs
		// last, after faction, type and territory are set.
		ArrayList territoryIndexes = HexHighlighter.getHighlightIndexes(mapTile.gameObject, cardObject.getTerritoryRange());
		cardObject.setTileIndexForUnit(tileIndex);
		cardObject.SetFaction(getPlayer());
        cardObject.setObjectType(cardObjectType);
        cardObject.setTerritoryIndexes(territoryIndexes);
        cardObject.setManipulationCalc();
		
		if (placedObject.tag == "HQ") {
			// Override name for faster identification...
			if (getPlayerType() == (int)Enum.playerType.player) {
				placedObject.name = "PlayerHQ";
			}
			else {
				placedObject.name = "AIHQ";
			}
			// The as cast yields null if the HQ-tagged object's component is not an ObjectHQ.
			set_generator(cardObject as ObjectHQ, tileIndex);
		}

		mapTile.GetComponent<Tile>().tileOccupied = true;

	}

	public void AddCounterValue(string key, int val) {

		int value = 0;

		if (counters == null) counters = new Dictionary<string, int>();

		// A missing key starts at val; an existing one has val added.
		if (counters.TryGetValue(key, out value)) {
			counters[key] = value + val;
		} else {
			counters[key] = val;
		}
	}

	public int GetCounterValue(string key) {
		int value = 0;
		if (counters == null) counters = new Dictionary<string, int>();
		// Reading a missing key stores 0 for it and returns 0.
		if (!counters.TryGetValue(key, out value)) {
			counters[key] = value;
		}
		return value;
	}
	public void pausePlayer(){
		hand.pauseAction();
	}


	public void resumePlayer(){
		hand.resumeAction();
	}

	public void increaseEnemyKillCount(){
		m_killEnemyCount ++;
	}

	public int EnemyKillCount{
		get{
			return m_killEnemyCount;
		}
	}

	public void increaseTechUpgradeCount(){
		m_techUpgradeCount ++;
	}

	public int TechUpgradeCount{
		get{
			return m_techUpgradeCount;
		}
	}

	
	/// <summary>
	/// Same value as PlayerTerritoryCount.
	/// </summary>
	public int territoryAmount{
		get{
			return territory.TotalPureOwnedTerritoryCount;
		}
	}
}
