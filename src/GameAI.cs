using UnityEngine;
using System.Collections.Generic; //needed for lists

/// <summary>
/// MonoBehaviour that runs one computer player as a state machine: analyse the board, decide which
/// cards go to which tiles, place one card, wait, then decide again. Set_AI_Information must be
/// called before startGameAI, because every step reads m_AI and m_AIPersonality.
/// </summary>
public class GameAI: MonoBehaviour
{
	private Player 										m_AI; // Access to player information
	private AITypes 									m_AIPersonality; // Access to player data for personality effect
	private bool 										m_tacticsRouteSet;
	protected AIPrvList 								m_prvList; // PRV List to store all data for player's tiles
	private float 										m_pendingTime;
	private float 										m_startWaitingTime;
	private int 										m_tempAIUnlockTier;
	private bool										m_shootLegend;
	private int											m_LegendCounter;
	private int 										m_AiState;		// Decide the state of AI commands
	private List<GameAIStack> 							m_cardMovementStack; // Calculate the stack of tiles which the player can move/summon
	protected delegate void UpdateDelegate(); // Record current tick functions
	protected UpdateDelegate updateDelegate; // Record current tick functions
	protected UpdateDelegate updateMainDelegate; // Main uptick to check for tile updates

	void Awake()
	{
		m_prvList = new AIPrvList();
		m_tacticsRouteSet = false;
		m_cardMovementStack = new List<GameAIStack>();
		m_pendingTime = 0.0f;
		updateMainDelegate = null;
		m_AIPersonality = null;
		m_LegendCounter = 0;
		m_shootLegend = false;
	}

	void Start()
	{
		// initPrvList receives this component, so it runs in Start, after Awake has created the
		// list.
		m_prvList.initPrvList(this);
		m_AiState = (int)Enum.aiState.AI_ANALYZE_BOARD;
	}

	void Update()
	{
		// Nothing runs until startGameAI sets the main delegate. stopGameAI clears it, which
		// freezes the state and the cooldowns where they are.
		if (updateMainDelegate!=null) updateMainDelegate();
	}

	public void startGameAI()
	{
		updateMainDelegate = updateGameAI; // Set delegate Fuction!!!!
	}

	public void stopGameAI()
	{
		updateMainDelegate = null; // Stopping the AI
	}

	/*
	 * Handle states using update tacks. This uses a delegate to store the current function to use
	 */
	private void updateGameAI()
	{
		// Until a route is set (on the first tick, or after resetUnitTacticsPlacement) the state
		// is forced back to none, so a reset always restarts from board analysis.
		if(m_tacticsRouteSet == false)
		{
			m_AiState = (int)Enum.aiState.AI_ANALYZE_BOARD;
		}
		switch (m_AiState) // Switch functions based on ai state
		{
		case (int)Enum.aiState.AI_ANALYZE_BOARD:
			m_tacticsRouteSet = true;
			// Analysis starts only when at least one hand card can be summoned. Otherwise
			// updateDelegate keeps whatever was last set, and that is still called below.
			if(check_card_ready())
			{
				updateDelegate = analyze_board; // Set delegate function to analyse the board.
			}
			break;
		case (int)Enum.aiState.AI_DECIDE_UNIT: // Delegate the decision making
			// Fraction of BestTime elapsed. For example, a timer of 90 with a BestTime of 180
			// gives 0.5, which is compared against the tier unlock thresholds.
			float time    = GameFlow.getGameTimer() / GameFlow.BestTime;

            if (time >= CommonLib.Tier3Unlock){
            m_tempAIUnlockTier = 3;
            }
            else if (time >= CommonLib.Tier2Unlock){
                 m_tempAIUnlockTier = 2;
            }
            else{
                 m_tempAIUnlockTier = 1;
            }

			if (GameFlow.LegendaryOn){
				// One legendary shot is allowed per elapsed LegendaryInterval. With an interval of
				// 60 and a timer of 130, the quotient 2 exceeds a counter of 1, so one shot is
				// granted. The counter catches up one step per analysis.
				if (((int)(GameFlow.getGameTimer() / CommonLib.LegendaryInterval)) > m_LegendCounter)
				{
					m_shootLegend = true;
					m_LegendCounter++;
					// Points equal to the unlock cost are granted so the legendary weapon can be
					// afforded.
					m_AI.AddEvoPoints(m_AI.getHand().LegendaryWeapon.getUnlockCost());
				}
			}

			updateDelegate = decide_unit; // Set delegate function to decide units.
			break;
		case (int)Enum.aiState.AI_PLACE_UNIT: // Delegate the unit placing
			updateDelegate = place_unit; // Set delegate function to place units.
			break;
		case (int)Enum.aiState.AI_PENDING_TIME:  // Delegate the placeholding
			updateDelegate = pending_waiting_time; // Set delegate function for waiting point.
			break;
		default:
			Debug.Log ("I am not sure what state is this!!!! : " + m_AiState);
			break;
		}
		// The delegate chosen above runs in this same frame. Analyse, decide and place each clear
		// it on entry, so they run once per state change. pending_waiting_time stays set and is
		// polled every frame.
		if (updateDelegate != null) updateDelegate ();
		// Cooldowns tick on every frame the AI runs, whatever the state.
		updateSummonCoolDownTime ();		
	}

	private void updateSummonCoolDownTime(){
		for (int i = 0; i < m_cardMovementStack.Count; i++)
		{
			// GameAIStack is a value type, so the entry is copied out, changed and written back.
			// The counter is clamped at zero so that "<= 0" means ready.
			GameAIStack _temStackTile = m_cardMovementStack[i];
			_temStackTile.m_SummonCounter -= Time.deltaTime;
			if(_temStackTile.m_SummonCounter < 0)
			{
				_temStackTile.m_SummonCounter = 0;
			}
			m_cardMovementStack[i] = _temStackTile;
		}
	}

	/*
	 * Set personality for this AI
	 */
	public void Set_AI_Information(Player aiPlayer, AITypes aiPersonality)
	{
	    m_AI = aiPlayer;
	    m_AIPersonality = aiPersonality;
	}

	/*
	 * Analyzes all data from the board and units to store into the PRV List for decision making
	 * Includes all tiles under player's territory (Except relics whose owner is unknown)
	 */
	protected void analyze_board()
	{
		// Cleared first so this runs only once; the state switch then chooses the next step.
		updateDelegate = null;
		m_AiState = (int)Enum.aiState.AI_ANALYZING_BOARD;
		m_prvList.set_all_default (); // reset list.

		// aiGamePlay[0] holds this player's objects, [1] the other players' objects and [2] the
		// relics. The three loops below rely on that order.
		CardObjects[][] aiGamePlay = CardManager.GetAICalcInfo (m_AI.getPlayer ());
		int[][] playerTerritoryList = PlayerManager.getAllPlayerTerritoryIndexes ();
		// Each own object adds weight to its own tile, to the tiles of enemies threatening it, and
		// to generator and relic tiles, all through addPrv.
		for (int i = 0; i < aiGamePlay [0].Length; i++) { //check all my generators/units
			int _prvValue = 0;

			CardObjects[] _threatenUnits = aiGamePlay [0] [i].getEnemyList ();
			if (_threatenUnits.Length > 0) { //enemies are around
				for (int T = 0; T < _threatenUnits.Length; T++) {
					// Every threatening enemy tile gets the attacking weight, and the unit's own
					// total grows once per attacker, so two attackers add the weight twice.
					m_prvList.addPrv (_threatenUnits[T].getTileIndexForUnit(), m_AIPersonality.eyUnitAttacking);
					_prvValue += m_AIPersonality.owCheckOwUnitIsAttacked;
				}						
			}
			else { //no enemy around to force fighting, consider going close to their territory instead

				int _eyNearestDistance = -1;

				for (int _p = 0; _p < playerTerritoryList.Length; _p++) {
					int _currNearestVal = 0;
					if (_p != aiGamePlay [0] [i].GetFaction ()) {
						_currNearestVal = GameAICommon.GetNearestDistance (aiGamePlay [0] [i].gameObject.transform.position, playerTerritoryList[_p]);
						if (_currNearestVal != -1 && (_eyNearestDistance == -1 || _currNearestVal <= _eyNearestDistance)) {
							_eyNearestDistance = _currNearestVal;
						}
					}
				}
				// The territory distance term is used only when nothing threatens the unit.
				_prvValue += (int)CommonLib.return_according_difference (_eyNearestDistance, m_AIPersonality.eyNearestTerriDist);
					
			}

			if (CommonLib.between_interval(aiGamePlay [0] [i].GetHPPercent (), m_AIPersonality.owLowHp)) {  
				_prvValue += (int)m_AIPersonality.owLowHp.givenValue;
			}

			if (aiGamePlay [0] [i].objectType () == (int)Enum.objectType.OBJECT_HQ) {  //current tile is my gen
				_prvValue += m_AIPersonality.owIsGenerator;
			} else {
				if (aiGamePlay [0] [i].objectType () == (int)Enum.objectType.OBJECT_HaI || 
					aiGamePlay [0] [i].objectType () == (int)Enum.objectType.OBJECT_RuI || 
					aiGamePlay [0] [i].objectType () == (int)Enum.objectType.OBJECT_TeI || 
					aiGamePlay [0] [i].objectType () == (int)Enum.objectType.OBJECT_TuI) { // current unit is my improver
					_prvValue += m_AIPersonality.owIsImprover;
				}

				// Rows of the calculation as used here: [0] holds distances per generator indexed
				// by player, [2] distances per relic in aiGamePlay[2] order, and [3] tile indexes.
				int [][] _unitManipulationCalcs = aiGamePlay [0] [i].getManipulationCalc ();
				int [] _manipulationCalcs_generatorsDistList = _unitManipulationCalcs [0];
				for (int _gen = 0; _gen < _manipulationCalcs_generatorsDistList.Length; _gen++) { //check all generators on map
					// The player index _gen doubles as the faction compared below.
					CardObjects _tempGenerator = PlayerManager.getPlayer(_gen).get_generator ();
					if (_gen != aiGamePlay [0] [i].GetFaction()) { //is a generator that has different faction than this card
						_prvValue += (int)CommonLib.return_according_difference (_manipulationCalcs_generatorsDistList[_gen], m_AIPersonality.owCheckEyGeneratorDist);
					} else { //is a generator that has the same faction AS this card
						_prvValue += (int)CommonLib.return_according_difference (_manipulationCalcs_generatorsDistList[_gen], m_AIPersonality.owCheckOwGeneratorDist);
						if (_tempGenerator != null) {
							m_prvList.addPrv (_tempGenerator.getTileIndexForUnit(), (int)CommonLib.return_according_difference (_manipulationCalcs_generatorsDistList [_gen], m_AIPersonality.owCheckOwGeneratorDistGenPoint));
						}
					}
				}
					
				int [] _manipulationCalcs_relicList = _unitManipulationCalcs [2];
				for (int _r=0;_r<_manipulationCalcs_relicList.Length;_r++) {//relic data
					// Branch order matters: neutral first, then contested, then by owner. A
					// contested relic never reaches the ownership checks.
					if ((aiGamePlay[2][_r] as RelicObject).isNeutral()) {
						_prvValue += (int)CommonLib.return_according_difference(_manipulationCalcs_relicList[_r], m_AIPersonality.owCheckEyOrNeutralRelicDist);
					}
					else if ((aiGamePlay[2][_r] as RelicObject).GetContested()) {
						_prvValue += (int)CommonLib.return_according_difference(_manipulationCalcs_relicList[_r], m_AIPersonality.owCheckOwOrContestedRelicDist);
						m_prvList.addPrv (aiGamePlay [2] [_r].getTileIndexForUnit(), (int)CommonLib.return_according_difference (_manipulationCalcs_relicList [_r], m_AIPersonality.relicContestedOwUnitDist));
					}
					else if ((aiGamePlay[2][_r] as RelicObject).GetCurrOwner() == aiGamePlay [0] [i].GetFaction()) {
						_prvValue += (int)CommonLib.return_according_difference(_manipulationCalcs_relicList[_r], m_AIPersonality.owCheckOwOrContestedRelicDist);
						m_prvList.addPrv (aiGamePlay [2] [_r].getTileIndexForUnit(), (int)CommonLib.return_according_difference (_manipulationCalcs_relicList [_r], m_AIPersonality.owHasRelicOwUnitDist));
					}
					else if ((aiGamePlay[2][_r] as RelicObject).GetCurrOwner() != aiGamePlay [0] [i].GetFaction()) {
						_prvValue += (int)CommonLib.return_according_difference(_manipulationCalcs_relicList[_r], m_AIPersonality.owCheckEyOrNeutralRelicDist);
					}
				}					
			}
			m_prvList.addPrv (aiGamePlay [0] [i].getTileIndexForUnit(), _prvValue);
		}


		for (int i = 0; i < aiGamePlay [1].Length; i++) { //check all enemies/units
			int _prvValue = 0;

			if (CommonLib.between_interval(aiGamePlay [1] [i].GetHPPercent (), m_AIPersonality.eyLowHp)) {
				_prvValue += (int)m_AIPersonality.eyLowHp.givenValue;
			}
				
			CardObjects[] _threatenUnits = aiGamePlay [1] [i].getEnemyList ();
			if (_threatenUnits.Length > 0) { //enemies are around
				for (int T = 0; T < _threatenUnits.Length; T++) {
					m_prvList.addPrv (_threatenUnits[T].getTileIndexForUnit(), m_AIPersonality.owUnitAttacking);
					_prvValue += m_AIPersonality.eyCheckOwUnitIsAttacked;
				}						
			}
			else {
				int _owNearestDistance = -1;
				for (int _p = 0; _p < playerTerritoryList.Length; _p++) {
					int _currNearestVal = 0;
					if (_p != aiGamePlay [1] [i].GetFaction ()) {
						_currNearestVal = GameAICommon.GetNearestDistance (aiGamePlay [1][i].gameObject.transform.position, playerTerritoryList [_p]);
						if (_currNearestVal != -1 && (_owNearestDistance == -1 || _currNearestVal <= _owNearestDistance)) {
							_owNearestDistance = _currNearestVal;
						}
					}
				}
				_prvValue += (int)CommonLib.return_according_difference (_owNearestDistance, m_AIPersonality.owNearestTerriDist);

			}

			int [][]  _unitManipulationCalcs = aiGamePlay [1] [i].getManipulationCalc ();
			// Row 3 holds tile indexes rather than distances; each of those tiles gets the flat
			// eyTilePRV.
			int [] _manipulationCalcs_tilesDistList = _unitManipulationCalcs [3];
			for (int _t = 0; _t < _manipulationCalcs_tilesDistList.Length; _t++) {
				m_prvList.addPrv(_manipulationCalcs_tilesDistList[_t], m_AIPersonality.eyTilePRV);
			}

			if (aiGamePlay [1] [i].objectType () == (int)Enum.objectType.OBJECT_HQ) {  //current tile is enemy generator initiate summon action at this tile all the way
				_prvValue += m_AIPersonality.eyIsGenerator;
			} else {
				if (aiGamePlay [1] [i].objectType () == (int)Enum.objectType.OBJECT_HaI || 
					aiGamePlay [1] [i].objectType () == (int)Enum.objectType.OBJECT_RuI || 
					aiGamePlay [1] [i].objectType () == (int)Enum.objectType.OBJECT_TeI || 
					aiGamePlay [1] [i].objectType () == (int)Enum.objectType.OBJECT_TuI) {
					_prvValue += m_AIPersonality.eyIsImprover;
				}

				int [] _manipulationCalcs_generatorsDistList = _unitManipulationCalcs [0];
				for (int _gen = 0; _gen < _manipulationCalcs_generatorsDistList.Length; _gen++) { //check all generators on map
					CardObjects _tempGenerator = PlayerManager.getPlayer(_gen).get_generator ();
					if (_gen != aiGamePlay [1] [i].GetFaction()) { //generator found is an enemy's
						_prvValue += (int)CommonLib.return_according_difference (_manipulationCalcs_generatorsDistList[_gen], m_AIPersonality.eyCheckEyGeneratorDist);
					} else { //generator found is my own
						_prvValue += (int)CommonLib.return_according_difference (_manipulationCalcs_generatorsDistList[_gen], m_AIPersonality.eyCheckOwGeneratorDist);
						if (_tempGenerator != null) {
							m_prvList.addPrv (_tempGenerator.getTileIndexForUnit(), (int)CommonLib.return_according_difference (_manipulationCalcs_generatorsDistList [_gen], m_AIPersonality.eyCheckOwGeneratorDistGenPoint));
						}
					}
				}


				int [] _manipulationCalcs_relicList = _unitManipulationCalcs [2];
				for (int _r=0;_r<_manipulationCalcs_relicList.Length;_r++) {//relic data
					if ((aiGamePlay [2] [_r] as RelicObject).isNeutral ()) {
						_prvValue += (int)CommonLib.return_according_difference (_manipulationCalcs_relicList [_r], m_AIPersonality.eyCheckEyOrNeutralRelicDist);
					} else if ((aiGamePlay [2] [_r] as RelicObject).GetContested ()) {
						_prvValue += (int)CommonLib.return_according_difference (_manipulationCalcs_relicList [_r], m_AIPersonality.eyCheckOwOrContestedRelicDist);
						m_prvList.addPrv(aiGamePlay [2] [_r].getTileIndexForUnit(), (int)CommonLib.return_according_difference (_manipulationCalcs_relicList [_r], m_AIPersonality.relicContestedEyUnitDist));
					}
					else if ((aiGamePlay [2] [_r] as RelicObject).GetCurrOwner () == aiGamePlay [1] [i].GetFaction ()) {
						_prvValue += (int)CommonLib.return_according_difference (_manipulationCalcs_relicList [_r], m_AIPersonality.eyCheckOwOrContestedRelicDist);
						m_prvList.addPrv(aiGamePlay [2] [_r].getTileIndexForUnit(), (int)CommonLib.return_according_difference (_manipulationCalcs_relicList [_r], m_AIPersonality.eyHasRelicEyUnitDist));
					}
					else if ((aiGamePlay [2] [_r] as RelicObject).GetCurrOwner () != aiGamePlay [1] [i].GetFaction ()) {
						_prvValue += (int)CommonLib.return_according_difference (_manipulationCalcs_relicList [_r], m_AIPersonality.eyCheckEyOrNeutralRelicDist);
					}
				}
			}
			m_prvList.addPrv (aiGamePlay [1] [i].getTileIndexForUnit(), _prvValue);
		}


		// Relic tiles are scored from this AI's point of view (m_AI), not by the faction of any
		// unit.
		for (int i = 0; i < aiGamePlay [2].Length; i++) { // check relics
			int _prvValue = 0;

			int _owRelicNearestDistance = 0;
			int _eyRelicNearestDistance = -1;

			int _p = 0;
			while(_p < playerTerritoryList.Length){
				int _currNearestVal = 0;
				if (_p != m_AI.getPlayer ()) {
					_currNearestVal = GameAICommon.GetNearestDistance (aiGamePlay [2][i].gameObject.transform.position, playerTerritoryList [_p]);
					if (_currNearestVal != -1 && (_eyRelicNearestDistance == -1 || _currNearestVal <= _eyRelicNearestDistance)) {
						_eyRelicNearestDistance = _currNearestVal;
					}
				} else {
					// The distance to this AI's own territory is taken directly, while other
					// players' distances are reduced to the nearest one.
					_owRelicNearestDistance = GameAICommon.GetNearestDistance (aiGamePlay [2][i].gameObject.transform.position, playerTerritoryList [_p]);
				}
				_p++;
			}

			if ((aiGamePlay [2] [i] as RelicObject).isNeutral ()) {
				_prvValue += m_AIPersonality.relicNeutral;
				_prvValue += (int)CommonLib.return_according_difference (_eyRelicNearestDistance, m_AIPersonality.relicNeutralEyTerriDist);
				_prvValue += (int)CommonLib.return_according_difference (_owRelicNearestDistance, m_AIPersonality.relicNeutralOwTerriDist);
			}
			else if ((aiGamePlay [2] [i] as RelicObject).GetContested ()) {
				_prvValue += m_AIPersonality.relicContested;
			}
			else if((aiGamePlay[2][i] as RelicObject).GetCurrOwner() == m_AI.getPlayer()) {
				_prvValue += m_AIPersonality.owHasRelic;
				_prvValue += (int)CommonLib.return_according_difference(_eyRelicNearestDistance, m_AIPersonality.owHasRelicEyTerriDist);
			} else if((aiGamePlay[2][i] as RelicObject).GetCurrOwner() != m_AI.getPlayer()) {
				_prvValue += m_AIPersonality.eyHasRelic;
				_prvValue += (int)CommonLib.return_according_difference(_owRelicNearestDistance, m_AIPersonality.eyHasRelicOwTerriDist);
			}

			m_prvList.addPrv (aiGamePlay [2] [i].getTileIndexForUnit(), _prvValue);
		}


		// On the next tick this state leads to the decision step.
		m_AiState = (int)Enum.aiState.AI_DECIDE_UNIT; // switch state to analysed board.
    }

	/*
	 * Decides which cards to assign to which prv tiles.
	 * Hand card are assigned arrangements in a tactic for each tile
	 */
	protected void decide_unit() {
		updateDelegate = null;
		m_AiState = (int)Enum.aiState.AI_DECIDING_UNIT;
		// A new list discards cards and cooldowns queued by the previous decision.
		m_cardMovementStack = new List<GameAIStack>(); //reset stack

		// Tiles are visited best first, and each one consumes hand cards, so higher-valued tiles
		// get first pick.
		AiPrvStruct[] _top5List = m_prvList.getTop5FromPRVList (); // get PRV list

		List<handCardStruct> _handCardList = get_hand_cardList (); //get current available cards
		for (int i = 0; i < _top5List.Length; i++) {
			tacticsArrangementForPrv (_top5List [i], ref _handCardList); 
			if (_handCardList.Count <= 0) // you run out of items to order
				break;
		}
		m_AiState = (int)Enum.aiState.AI_PLACE_UNIT; // switch state to decided for all units.
	}

	/*
	 * Places the units based on the assignment in the movement stack list
	 */
	protected void place_unit() {
		updateDelegate = null;
		m_AiState = (int)Enum.aiState.AI_PLACING_UNIT;
		// An empty stack returns the AI to none, which causes a fresh analysis on the next tick.
		if(m_cardMovementStack.Count <= 0)
		{
			// placed all the units, return back to state_none
			m_AiState = (int)Enum.aiState.AI_ANALYZE_BOARD;
		}
		for(int i=0; i < m_cardMovementStack.Count; i++)
		{
			GameAIStack _gameAIStack = m_cardMovementStack[i];	
			if(_gameAIStack.m_StackCards.Count <= 0)
			{
				// An entry with no cards left is removed only once its cooldown has run out.
				if (m_cardMovementStack[i].m_SummonCounter <= 0)
				{
					m_cardMovementStack.RemoveAt (i);
					i--;
					continue;
				}
				
			}
			else if(m_cardMovementStack[i].m_SummonCounter <= 0)
			{
				
				if(m_cardMovementStack[i].m_StackCards.Count > 0)
				{
					int _targetTileIndex = m_cardMovementStack[i].m_TileIndex;
					int _placedTilePrvValue = m_cardMovementStack[i].m_TilePRV;
					GameAIStack stackTile = m_cardMovementStack[i];
					handCardStruct currCard = stackTile.m_StackCards[0];

					// Key holds the tile where the path from the target tile to this AI's generator
					// first reaches its territory; Value, the distance, is not used here.
					KeyValuePair<int, int> GeneratorResult = GameAIManager.getPathDistance (_targetTileIndex, GeneratorIndex (), AiFaction (), true);// get the nearest own territory tile on the way to own generator
					int nearestTerritoryIndex = GeneratorResult.Key;

					// calculate valid tiles within summonable area for a unit
					// if there is an enemy unit on tile, modifier is attack range of card - 1


					//This is the custom mod to force the AI to range attack.
					int _attackRangeModifier = 0;
					Tile currentTile = HexGrid.GetTile (_targetTileIndex);

					// On an enemy-held tile, placement is kept at least attack range minus one
					// away, so a ranged card fires from a distance. For example, range 3 gives a
					// minimum distance of 2.
					if (currentTile.unitInTile != null && currentTile.unitInTile.GetFaction() != AiFaction()) {
						_attackRangeModifier = currCard.handAttackRange - 1;	
					}

					int[] _seedIndex = new int[1];
					_seedIndex[0] = nearestTerritoryIndex;
					// Tiles within the card's territory range around that territory tile.
					int[] _moveableTiles = Territory.GetTerritoriesInRange(_seedIndex, currCard.handTerritoryRange);
					int[] _summonableTile = GameAICommon.GetEmptyTilesClosestToPoint(currentTile.transform.position, _moveableTiles, _attackRangeModifier);




					//if no empty tile is found, it will return an empty array
					if (_summonableTile.Length == 0){
						// When no free tile is found, the whole entry is dropped along with its
						// remaining cards.
						m_cardMovementStack.RemoveAt (i);
						i--;
					}
					else{
						int summonIndex = _summonableTile [UnityEngine.Random.Range (0, _summonableTile.Length)];
						GameFlow.placeCardOnMap (m_AI, summonIndex, stackTile.m_StackCards [0].handIndex);
                        
                        if (m_AI.getHand().getCardObjectType(stackTile.m_StackCards[0].handIndex) == (int)Enum.objectType.OBJECT_LEGEND)
                        {
                            m_shootLegend = false;
                        }

						// The placed card's cooldown gates the next card queued on the same tile.
						stackTile.m_SummonCounter = stackTile.m_StackCards[0].summonCoolDown;
						stackTile.m_StackCards.RemoveAt (0);
						// The wait after a placement follows the personality curve for the tile's
						// PRV, plus random jitter up to waitTimeVariation.
						set_pending_time (CommonLib.return_according_difference (_placedTilePrvValue, m_AIPersonality.waitTime) + UnityEngine.Random.Range(0.0f, m_AIPersonality.waitTimeVariation));
						m_AiState = (int)Enum.aiState.AI_PENDING_TIME; // switch state to AI placed the unit on the board.
						m_startWaitingTime = Time.time;

						m_cardMovementStack [i] = stackTile;

						// Only one card is placed per call.
						break;
					}
				}
			}
		}
		// If nothing was placed, the state goes back to decide-completed so placing is retried
		// next tick without deciding again.
		if (m_AiState == (int)Enum.aiState.AI_PLACING_UNIT) { // if nothing can be executed, try placing again.
			m_AiState = (int)Enum.aiState.AI_PLACE_UNIT; // hardcode now to make ai place as soon as it can, so no more around whole deck wait time.
		}
    }

	/*
	 * Check if AI card is ready to use; Check for "getCanSummon()"
	 */
	protected bool check_card_ready() {
		// Every hand index except the last enum value is checked.
		for (int handIndex = 0; handIndex < System.Enum.GetValues (typeof(Enum.handIndexes)).Length - 1; handIndex++) {
			if (m_AI.getHand ().getCanSummon ((Enum.handIndexes)handIndex)) { 
				return true;
			}
		}
		return false;
	}

	/*
	 * Returns a list of available cards
	 * Calculates the cooldown and sends the Cards values for sorting
	 */
	protected List<handCardStruct> get_hand_cardList(){
		List<handCardStruct> _handCards = new List<handCardStruct> ();

		for (int handIndex = 0; handIndex < System.Enum.GetValues (typeof(Enum.handIndexes)).Length-1; handIndex++) {
			if (m_AI.getHand ().isCardAvailable ((Enum.handIndexes)handIndex)) { 
				Card _card = m_AI.getHand ().getCard ((Enum.handIndexes)handIndex);

				handCardStruct _temp = new handCardStruct ();
				_temp.handIndex = (Enum.handIndexes)handIndex;
				_temp.handTerritoryRange = _card.getTerritoryRange ();
				_temp.handAttackRange = _card.getAttackRange ();
				_temp.remainCoolDown = m_AI.getHand ().getCardCoolDownRemain ((Enum.handIndexes)handIndex);
				_temp.objectType = _card.objectType ();
                _temp.slotIndex = _card.getSlotIndex();
                _temp.tier      = _card.tier;
                
                // A non-primary card is offered only when its tier is below the global unlock and
                // exactly one below the AI tier; for example, AI tier 3 offers tier-2 cards.
                // Otherwise, any available card, including the primary, is offered while a
                // legendary shot is pending.
                if (handIndex != (int)Enum.handIndexes.cardLegendary && _temp.tier < GameFlow.tierUnlock && _temp.tier == m_tempAIUnlockTier - 1){
                    _handCards.Add(_temp);
                }
                else if (GameFlow.LegendaryOn && m_shootLegend == true){
                    _handCards.Add(_temp);
                }
			}
		}
		return _handCards;
	}

	protected void pending_waiting_time(){
		// The wait is measured from m_startWaitingTime, which is set at placement. Afterwards the
		// AI returns to placing without a new analysis.
		if (Time.time - m_startWaitingTime > m_pendingTime) {
			m_pendingTime = 0;
			m_startWaitingTime = 0;
			Debug.Log ("END Waiting for pending");
			m_AiState = (int)Enum.aiState.AI_PLACE_UNIT;
		}
	}

	protected void set_pending_time(float pending)
	{
		m_pendingTime = pending;
		Debug.Log ("Pending Waiting Time: " + m_pendingTime);
	}

	/////////////
	// GETTERS //
	/////////////

	public int GeneratorIndex()
	{
		return m_AI.get_generator ().getTileIndexForUnit ();
	}
	public int AiFaction() {
		return m_AI.getPlayer ();
	}

	/////////////////////////////////
	// GameAIStack UTILITY METHODS //
	/////////////////////////////////

	/*
	 * Add a stack to the stack movement list
	 */
	private void pushIntoGameAIStack(AiPrvStruct _prvPoint, handCardStruct _cardStruct){
		// There is one stack entry per tile, and further cards for the same tile queue behind the
		// first in order.
		int existingStack = searchInGameAIStackIndex(_prvPoint.m_tileIndex);

		if (existingStack == -1) { // Not exist
			GameAIStack newStack;

			newStack.m_TileIndex = _prvPoint.m_tileIndex;
			newStack.m_TilePRV = _prvPoint.m_prvValue;
			newStack.m_SummonCounter = 0;
			newStack.m_StackCards = new List<handCardStruct> ();
			newStack.m_StackCards.Add (_cardStruct);

			m_cardMovementStack.Add (newStack);
		}
		else {
			GameAIStack _replaceStack = m_cardMovementStack [existingStack];
			_replaceStack.m_StackCards.Add (_cardStruct);
			m_cardMovementStack [existingStack] = _replaceStack;
		}
	}

	/*
	 * Gets the index of the prv tile
	 */
	private int searchInGameAIStackIndex(int _tileIndex){
		for (int i = 0; i < m_cardMovementStack.Count; i++) {
			if (m_cardMovementStack [i].m_TileIndex == _tileIndex) {
				return i;
			}
		}
		return -1;
	}

	//////////////////////////////
	// PRV TILE SORT UTILS      //
	//////////////////////////////

	/* changeHandCardsValueBySelection())
	 * 
	 * Modifies the hand card values based on the personality.
	 * This personality is set different from different tiles
	 */
	private void changeHandCardsValueBySelection(ref List<handCardStruct> _handCardList, UnitSelection _selection){
		for(int i=0; i < _handCardList.Count; i++)
		{
			handCardStruct _temp = _handCardList [i];
			_temp.cardValue = getCardValueBaseOnSelection (_temp.objectType, _selection);
			_handCardList[i] = _temp;
		}
	}
		
	///////////////////////////////////////
	// TACTICS VS TILE ARRANGEMENT UTILS //
	///////////////////////////////////////

	/* tacticsArrangementForPrv()
	 * The main tactics to decide which unit to choose for which tile
	 * Based on GENERATOR or UNIT, ATTACKED or NOT ATTACKED
	 * Tactics
	 * > 1. Get the nearest card optimal to Generator and have that per tile
	 * > 2. Get mix of cards equal tile prv value starting from nearest to priority
	 * > 3. Get more cards to reach tile starting from nearest to priority
	 * > 4. Get priority card if more cards still needed, assign priority
	 */
	private void tacticsArrangementForPrv(AiPrvStruct _prvPoint, ref List<handCardStruct> _handCardList){
		UnitSelection _unitSelectionSet = getSuitableUnitSelection (_prvPoint.m_tileIndex);
		UnitSelection _noTileModifierSet = m_AIPersonality.noUnitTileModifier; // No Tile, is set as reference
		int tileDist = _prvPoint.m_distToOwTerritory;

		int _tacticsNumber = 0;
		// The loop ends when the distance is covered or the hand is empty, so a tile with distance
		// 0 gets no card.
		while (tileDist > 0 && _handCardList.Count > 0) {

			if (_tacticsNumber == 0) {
				changeHandCardsValueBySelection (ref _handCardList, _unitSelectionSet);
				_handCardList.Sort (GameAICommon.CompareCardListCoolDownThenValueThenTerritory);

				if (GameAICommon.isDistReachableByTerritoryRange (tileDist, _handCardList [0].handTerritoryRange)) {
					pushIntoGameAIStack (_prvPoint, _handCardList [0]);
					// Every card sharing the slot is removed, so each slot is used only once per
					// decision.
					GameAICommon.removeCardInSameSlot (ref _handCardList, _handCardList [0].slotIndex);
					tileDist = 0;
				} else {
					_tacticsNumber++;
				}
			} else if (_tacticsNumber == 1) {
				changeHandCardsValueBySelection (ref _handCardList, _noTileModifierSet);
				_handCardList.Sort (GameAICommon.CompareCardListCoolDownThenValueThenTerritory);

				pushIntoGameAIStack (_prvPoint, _handCardList [0]);
				// A card covers (range*2)-1 of the distance; for example, range 2 reduces a
				// distance of 5 to 2.
				tileDist -= (_handCardList [0].handTerritoryRange * 2) - 1;
				GameAICommon.removeCardInSameSlot (ref _handCardList, _handCardList [0].slotIndex);

				// If a remaining card can cover the rest, the loop jumps to tactic 3, which picks
				// by value.
				if (GameAICommon.checkNeedLastCard (tileDist, _handCardList)) {
					tileDist = 1;
					_tacticsNumber = 3;
				} else {
					_tacticsNumber++;
				}
			} else if (_tacticsNumber == 2) {
				// Tactic 2 reuses the previous sort order without re-scoring the cards.
				pushIntoGameAIStack (_prvPoint, _handCardList [0]);
				tileDist -= (_handCardList [0].handTerritoryRange * 2) - 1;
				GameAICommon.removeCardInSameSlot (ref _handCardList, _handCardList [0].slotIndex);

				if (GameAICommon.checkNeedLastCard (tileDist, _handCardList)) {
					tileDist = 1;
					_tacticsNumber = 3;
				}

			} else if (_tacticsNumber == 3) {
				changeHandCardsValueBySelection (ref _handCardList, _unitSelectionSet);
				_handCardList.Sort (GameAICommon.CompareCardListValueThenCoolDownThenTerritory);

				pushIntoGameAIStack (_prvPoint, _handCardList [0]);
				GameAICommon.removeCardInSameSlot (ref _handCardList, _handCardList [0].slotIndex);
				tileDist = 0;
			}
		}
    }

	/*
	 * Gets the tactics method based on the tile is the enemy's unit or generator, attack under attack or not attacked.
	 */
	private UnitSelection getSuitableUnitSelection(int _tileIndex){
		Tile _currTile = HexGrid.GetTile (_tileIndex);

		if (_currTile.unitInTile == null) { // tile is empty
			return m_AIPersonality.noUnitTileModifier;
		}

		CardObjects _unitInTile = _currTile.unitInTile;
        
		// Own tiles are judged by whether the unit is under attack; default covers the listed unit
		// types and any others.
		if (_unitInTile.GetFaction () == m_AI.getPlayer ()) { //This is AI's unit

			switch(_unitInTile.objectType ()) {
                case ((int)Enum.objectType.OBJECT_HQ): // This is AI's generator, checked for being attacked.
                    return (_unitInTile.UnderAttack ()) ? (m_AIPersonality.owGenDModifier) : (m_AIPersonality.owGenPModifier);
                case ((int)Enum.objectType.OBJECT_RELIC): // This is AI's relic
                    return m_AIPersonality.RelicOModifier;
                case ((int)Enum.objectType.OBJECT_RuC):
                case ((int)Enum.objectType.OBJECT_RuD):
                case ((int)Enum.objectType.OBJECT_RuS):
                case ((int)Enum.objectType.OBJECT_RuI):
                case ((int)Enum.objectType.OBJECT_HaC):
                case ((int)Enum.objectType.OBJECT_HaD):	
                case ((int)Enum.objectType.OBJECT_HaS):
                case ((int)Enum.objectType.OBJECT_HaI):
                default:
				    return (_unitInTile.UnderAttack ()) ? (m_AIPersonality.owUnitUAModifier) : (m_AIPersonality.owUnitNUAModifier);
            }
		} else { //This is enemy's unit
			switch(_unitInTile.objectType ()) {
                case ((int)Enum.objectType.OBJECT_HQ): // This is Enemy's generator
                    return (_unitInTile.UnderAttack ()) ? (m_AIPersonality.eyGenUAModifier) : (m_AIPersonality.eyGenNUAModifier);
                case ((int)Enum.objectType.OBJECT_RELIC): // This is Enemy's relic
                    return m_AIPersonality.RelicNOModifier;
                case ((int)Enum.objectType.OBJECT_RuC):
                case ((int)Enum.objectType.OBJECT_RuD):
                case ((int)Enum.objectType.OBJECT_RuS):
                case ((int)Enum.objectType.OBJECT_RuI):
                case ((int)Enum.objectType.OBJECT_HaC):
                case ((int)Enum.objectType.OBJECT_HaD):	
                case ((int)Enum.objectType.OBJECT_HaS):
                case ((int)Enum.objectType.OBJECT_HaI):
                default:
				    // Enemy units are judged by whether they have an attack target, not by whether
				    // they are being attacked.
				    return (_unitInTile.GetAttackTarget ()) ? (m_AIPersonality.eyUnitAModifier) : (m_AIPersonality.eyUnitNAModifier);
            }
		}
	}

	////////////////////////////
	// AI UNIT VALUE UTILS    //
	////////////////////////////

	/*getCardValueBaseOnSelection()
	 *
	 * Returns a structure of multiple cardtype's value that is uploaded by the personalities 
	 * 
	 */
	protected int getCardValueBaseOnSelection(int _objectType, UnitSelection _unitSelectionSet){
		int _temp = 0;
		switch(_objectType) {
		case ((int)Enum.objectType.OBJECT_RuC):
			_temp = _unitSelectionSet.RuC;
			break;
		case ((int)Enum.objectType.OBJECT_RuD):
			_temp = _unitSelectionSet.RuD;
			break;
		case ((int)Enum.objectType.OBJECT_RuS):
			_temp = _unitSelectionSet.RuS;
			break;
		case ((int)Enum.objectType.OBJECT_RuI):
			_temp = _unitSelectionSet.RuI;
			break;
		case ((int)Enum.objectType.OBJECT_HaC):
			_temp = _unitSelectionSet.HaC;
			break;
		case ((int)Enum.objectType.OBJECT_HaD):	
			_temp = _unitSelectionSet.HaD;
			break;
		case ((int)Enum.objectType.OBJECT_HaS):
			_temp = _unitSelectionSet.HaS;
			break;
		case ((int)Enum.objectType.OBJECT_HaI):
			_temp = _unitSelectionSet.HaI;
			break;
		case ((int)Enum.objectType.OBJECT_TuC):
			_temp = _unitSelectionSet.TuC;
			break;
		case ((int)Enum.objectType.OBJECT_TuD):
			_temp = _unitSelectionSet.TuD;
			break;
		case ((int)Enum.objectType.OBJECT_TuS):
			_temp = _unitSelectionSet.TuS;
			break;
		case ((int)Enum.objectType.OBJECT_TuI):
			_temp = _unitSelectionSet.TuI;
			break;
		case ((int)Enum.objectType.OBJECT_TeC):
			_temp = _unitSelectionSet.TeC;
			break;
		case ((int)Enum.objectType.OBJECT_TeD):
			_temp = _unitSelectionSet.TeD;
			break;
		case ((int)Enum.objectType.OBJECT_TeS):
			_temp = _unitSelectionSet.TeS;
			break;
		case ((int)Enum.objectType.OBJECT_TeI):
			_temp = _unitSelectionSet.TeI;
			break;
		}
		return _temp;
	}

	///////////
	// Misc  //
	///////////

	public void resetUnitTacticsPlacement()
	{
		m_tacticsRouteSet = false; // reset main personality
	}
}

/**
	 * One Step of Actiion combining both Place Card / Place Embedment together
	 */
public class GameAIStep
{
	public const int ACTION_PLACE_UNIT = 1;
	public const int ACTION_PLACE_SPELL = 2;

	private int m_action;
	private int m_placingTileIndex;
	private int m_placingCardIndex;

	public GameAIStep(){
	}

	public void setStepContent(int action, int mapIndex, int cardIndex)
	{
		m_action = action;
		m_placingTileIndex = mapIndex;
		m_placingCardIndex = cardIndex;
	}

	public int Action()
	{
		return m_action;
	}

	public int TileIndex()
	{
		return m_placingTileIndex;
	}

	public int CardIndex()
	{
		return m_placingCardIndex;
	}
}
