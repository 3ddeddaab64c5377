/*
 * Runs one match as a state machine on a single scene instance and keeps the match setup in static
 * fields that stay set across scene loads. Awake stores the instance in a static field, and every
 * static method goes through that field. Update waits for the hex grid, then calls
 * PlayerManager.initPlayer. When onPlayerManagerInit is called it starts the AIs and sets READY.
 * The next frame applies the audio and card-tier settings, resets the timer and winner, and enters
 * RUNNING. endGame, pauseGame and resumeGame stop or restart the AIs, card objects and players.
 * The game-over popup opens three seconds after the game ends. The mission or quick-play setters
 * fill the per-player getters, which fall back to defaults when no entry matches.
 */
using UnityEngine;

public class GameFlow : MonoBehaviour {

    /// <summary>
    /// Set in Awake. Every static method below dereferences it, so none of them may run before this
    /// component has woken.
    /// </summary>
    protected static GameFlow m_gameFlow;

    /// <summary>
    /// Per-player selections, each matched by a playerId string. A null array makes the matching
    /// getter return its default.
    /// </summary>
    protected static AISet[] m_selectedAITypes;
    protected static CardSet[] m_selectedCardSets;
    protected static differenceSelection m_scoreStarBonus;
    protected static Texture2D m_bgTexture;

    // Generator 
    protected static GeneratorSet[] m_selectedGeneratorSets;


    /// <summary>
    /// Passed to PlayerManager.initPlayer once the map is ready.
    /// </summary>
    public GameObject playerHQ;


    //Game Status
    protected float m_gameTimer;
    /// <summary>
    /// Drives Update. Only PREPARE_MAP, READY and RUNNING do work there; the other states leave
    /// Update idle.
    /// </summary>
    protected Enum.GameProgress m_gameCheckPoint;
    /// <summary>
    /// The state resumeGame goes back to. endGame writes ENDGAME here when the game ends while
    /// paused.
    /// </summary>
    protected Enum.GameProgress m_prePauseState;

    //Gameover
    static protected int m_winner = -1;

    /// <summary>
    /// Null during quick play, because setQuickPlayMapSelection clears it.
    /// </summary>
    static protected MissionType m_currentMissionType;

    static protected string m_selectedMapName = string.Empty;
    static protected string m_bgmName = "bgm_DrumOfWar";
    static protected int m_tierUnlockState = 3;
    static protected bool m_isLegendaryState = true;

    /// <summary>
    /// Reference time for the completion bonus in LoadGameOverScene.
    /// </summary>
    static protected float m_bestTime = 120f;
    static protected float m_bestTimeMultipler = 2f;

    /// <summary>
    /// -1 means nothing is selected. The two selection methods each clear the other id, so at most
    /// one of these is set.
    /// </summary>
    static protected int m_selectedMissionId = -1;
    static protected int m_selectedQuickPlayMapId = -1;
    static protected bool m_isAIOn = true;

    static protected int m_sceneId = -1;
    /// <summary>
    /// Overwritten by InitPlayerPrefs from the saved value, or set to 0 when there is none. A
    /// mission win raises it.
    /// </summary>
    static protected int m_levelLock = 8;
    
    void Awake()
    {
        // Starting in PREPARE_MAP makes Update poll for the finished map before anything else
        // happens.
        m_gameCheckPoint = Enum.GameProgress.PREPARE_MAP;
        m_gameFlow = this;
    }

	// Use this for initialization
	void Start () {

        // Scales the texture's pixel rectangle by the screen ratio on both axes, so a 100x50 inset
        // at ratio (2, 1.5) becomes 200x75.
        if (guiTexture != null)
        {
            Rect guiRect = guiTexture.pixelInset;
            guiRect.x *= CommonLib.GameScreenRatio.x;
            guiRect.y *= CommonLib.GameScreenRatio.y;
            guiRect.width *= CommonLib.GameScreenRatio.x;
            guiRect.height *= CommonLib.GameScreenRatio.y;
            guiTexture.pixelInset = guiRect;
        }
	}
	
	// Update is called once per frame
	void Update () {
	    if (m_gameCheckPoint == Enum.GameProgress.PREPARE_MAP)
        {
            // checkMapDone leaves PREPARE_MAP as soon as the tiles exist, so initPlayer is called
            // only once.
            checkMapDone();
        }
        else if (m_gameCheckPoint == Enum.GameProgress.READY)
        {

            // This branch runs for a single frame, because it switches to RUNNING before it
            // returns.
            AudioManager.setBgMusic(m_bgmName);
            CardDeckUi.setUnlockTier(m_tierUnlockState);
            EvoBarUi.setLegendaryAvailable(m_isLegendaryState);

            m_gameTimer = 0f;
            // Clearing the winner here lets setWinner record a result for this match, since
            // setWinner ignores calls once the winner is set.
            m_winner = -1;
            m_gameCheckPoint = Enum.GameProgress.RUNNING;

            guiTexture.texture = m_bgTexture;
            Debug.Log("BOOYAS");
            MissionController.ShowStartDialog();
        }
        else if (m_gameCheckPoint == Enum.GameProgress.RUNNING)
        {
            // The timer advances only in RUNNING, so time spent paused or after the game ends is
            // not counted.
            m_gameTimer += Time.deltaTime;
        }
	}

    void checkMapDone()
    {
        if (HexGrid.tileGenerated)
        {
            m_gameCheckPoint = Enum.GameProgress.PREPARE_PLAYER;
            PlayerManager.initPlayer(playerHQ);
        }
    }

    void LoadGameOverScene()
    {
        AudioManager.stopTheBGM();
        // Only a player1 win shows the win popup. An AI win and the 999 draw both show the lose
        // popup.
        if(m_winner == (int)Enum.player.player1)
        {
            EndGamePopWin endGameScript = (EndGamePopWin)PopUpManager.showPopUp((int)Enum.PopType.POP_ENDGAME_WIN);
            Player player = PlayerManager.currentPlayer;
            // Past the best time the bonus is the full multiplier; otherwise it is scaled by the
            // fraction of the best time used. With best 120 and multiplier 2, a 60-second win
            // gives 1.0 and a 150-second win gives 2.
            float completeTime = ((m_gameTimer) > m_bestTime) ? (m_bestTimeMultipler) : ((m_gameTimer / m_bestTime) * m_bestTimeMultipler);
            endGameScript.setResult(
                player.EnemyKillCount, 
                player.PlayerTerritoryCount, 
                player.TechUpgradeCount, 
                completeTime + CommonLib.BaseTimeBonus,
                m_scoreStarBonus);

            //Handle current progress
            if (m_selectedMissionId != -1)
            {
                // Progress is stored only when this mission id is above the saved lock. Quick
                // play, with id -1, never gets here.
                if (m_selectedMissionId > m_levelLock)
                {
                    m_levelLock = m_selectedMissionId;
                    PlayerPrefs.SetInt(GlobalDefinition.LevelControl, m_levelLock);
                }
            }
        }
        else
        {
            EndGamePopLose endGameScript = (EndGamePopLose)PopUpManager.showPopUp((int)Enum.PopType.POP_ENDGAME_LOSE);
            endGameScript.setText("You have been defeated. \nTry Again or Return to Main Menu!");
        }
    }

    static public void onPlayerManagerInit()
    {
        GameAIManager.StartAllGameAI();
        // Reaching READY makes the next Update apply settings and start the timer.
        m_gameFlow.m_gameCheckPoint = Enum.GameProgress.READY;
    }

    //For Gameover
    static public void onGeneratorDestroy(int faction)
    {
        //Here, 999 is for draw
        int winner = 999;

        // The faction whose generator was destroyed loses. Any faction other than AI1 or player1
        // leaves the 999 draw value.
        if (faction == (int)Enum.player.AI1)
        {
            winner = (int)Enum.player.player1;
        }
        else if(faction == (int)Enum.player.player1)
        {
            winner = (int)Enum.player.AI1;
        }

        endGame(winner);
    }

    /// <summary>
    /// The ENDGAME check makes repeat calls do nothing. setWinner also keeps only the first winner
    /// it is given.
    /// </summary>
    static public void endGame(int _winner)
    {
        //if the game hasn't already ended
        if (m_gameFlow.m_gameCheckPoint != Enum.GameProgress.ENDGAME)
        {
            //Do some necessary asset and gameplay stuff, to freeze the gameplay
            setWinner(_winner);
            
            //Stop every other thing
            GameAIManager.stopAllGameAI();
            // AIs and card objects are stopped even when the game is already paused, so resumeGame
            // from ENDGAME does not restart them.
            CardManager.stopAllCardObjectsAction();
            
            //if the game isn't in pause mode
            if (m_gameFlow.m_gameCheckPoint != Enum.GameProgress.PAUSE)
            {
                //change game state
                m_gameFlow.m_gameCheckPoint = Enum.GameProgress.ENDGAME;
                //Call Game Over Scene
                m_gameFlow.Invoke("LoadGameOverScene", 3.0f);
            }
            else
            {
                //if the game is currently in pause mode, just change pastState
                m_gameFlow.m_prePauseState = Enum.GameProgress.ENDGAME;
            }
        }
    }

    //Game Status
    static public void pauseGame()
    {
        GameAIManager.stopAllGameAI();
        CardManager.stopAllCardObjectsAction();
        EffectsManager.pauseEffects();
        // The current state is saved before switching to PAUSE, so resumeGame can restore it.
        m_gameFlow.m_prePauseState = m_gameFlow.m_gameCheckPoint;
        m_gameFlow.m_gameCheckPoint = Enum.GameProgress.PAUSE;

        PlayerManager.pausePlayersAction();
    }

    static public void resumeGame()
    {
        // Gameplay restarts only when the game was RUNNING before the pause. From ENDGAME only the
        // delayed popup is scheduled.
        if (m_gameFlow.m_prePauseState == Enum.GameProgress.RUNNING)
        {
            GameAIManager.StartAllGameAI();
            CardManager.startAllCardObjectsAction();
            PlayerManager.resumePlayersAction();
        }
        else if (m_gameFlow.m_prePauseState == Enum.GameProgress.ENDGAME)
        {
            m_gameFlow.Invoke("LoadGameOverScene", 3.0f);
        }

        EffectsManager.resumeEffects();
        // Restoring the saved state also restores ENDGAME, which keeps later endGame calls
        // guarded.
        m_gameFlow.m_gameCheckPoint = m_gameFlow.m_prePauseState;
    }

    /// <summary>
    /// An unset winner (-1) and the 999 draw both map to the generic text.
    /// </summary>
    static public string getWinner()
    {
        if (m_winner == (int)Enum.player.AI1)
        {
            return "AI Win!";
        }
        else if (m_winner == (int)Enum.player.player1)
        {
            return "Player Win!";
        }
        else
        {
            return "Game Over!";
        }
    }

    /// <summary>
    /// The first call decides the result until Update resets the winner in READY. Any faction other
    /// than AI1 or player1 becomes the 999 draw.
    /// </summary>
    static public void setWinner(int faction)
    {
        //can't reset once it has been set
        if (m_winner != -1)
        {
            return;
        }

        if (faction == (int)Enum.player.AI1 )
        {
            m_winner = (int)Enum.player.AI1;
        }
        else if (faction == (int)Enum.player.player1 )
        {
            m_winner = (int)Enum.player.player1;
        }
        else
        {
            m_winner = 999;
        }
        Cursor.clearCursor();
    }

    static public float getGameTimer()
    {
        return m_gameFlow.m_gameTimer;
    }

    static public void loadGameOver()
    {
        m_gameFlow.LoadGameOverScene();
    }

    //load scene
    static public void loadScene(int _sceneId)
    {
        // Loads by build index without blocking the current frame.
        Application.LoadLevelAsync(_sceneId);
    }

    static public bool isGameRunning()
    {
        return (m_gameFlow.m_gameCheckPoint == Enum.GameProgress.RUNNING);
    }

    static public MissionType getMissionType()
    {
        return m_currentMissionType;
    }

    public static void resetLastPlayRecord()
    {
        m_selectedMissionId = -1;
        m_selectedQuickPlayMapId = -1;
    }

    /// <summary>
    /// Copies every mission field into the static setup and clears the quick-play id, so the next
    /// match uses this mission.
    /// </summary>
    static public void setMissionSelection(MissionType _msType)
    {
        m_selectedQuickPlayMapId = -1;
        m_selectedMissionId = _msType.missionID;
        setMapName(_msType.missionMapName);
        setSelectedCards(_msType.missionCards);
        setSelectedAIs(_msType.missionAITypes);
        setBGMName(_msType.missionBGMName);
        setTierUnlock(_msType.missionTierUnlock);
        setLegendaryOn(_msType.missionLegendUnlock);
        setBestTime(_msType.missionBestTime);
        setBestTimeMultipler(_msType.missionBestTimeMultipler);
        setScoreStarBonus(_msType.missionScoreStarBonus);
        setMapBgName(_msType.missionMapBgName);
        setSelectedGenerators(_msType.missionGeneratorSet);
        m_isAIOn = _msType.missionAIOn;

        m_currentMissionType = _msType;
    }

    static public void setQuickPlayMapSelection(QuickPlayType _mapType)
    {
        m_selectedMissionId = -1;

        m_selectedQuickPlayMapId = _mapType.mapId;
        setMapName(_mapType.mapName);
        // A null AI set makes getSelectedAIType return "-1" for every player, which
        // GameAIManager.getAIInfo turns into a random AI type.
        setSelectedAIs(null);
        setBGMName(_mapType.mapBGMName);
        setMapBgName(_mapType.mapBgName);
        setSelectedGenerators(_mapType.mapGeneratorSet);
        // Quick play always uses tier 3, legendary on and AI on, whatever the map data holds.
        setTierUnlock(3);
        setLegendaryOn(true);
        m_isAIOn = true;
        setBestTime(_mapType.mapBestTime);
        setBestTimeMultipler(_mapType.mapBestTimeMultipler);
        setScoreStarBonus(_mapType.mapScoreStarBonus);

        m_currentMissionType = null;
    }

    public static void setMapBgName(string _mapbg)
    {
        // Loads the background from Resources by name. The Update READY branch assigns it to the
        // GUI texture.
        m_bgTexture = (Texture2D)Resources.Load("GUI/InGameBackground/" + _mapbg);
    }

    static public void setMapName(string _mapName)
    {
        m_selectedMapName = _mapName;
    }

    static public void setSelectedCards(CardSet[] selectedCards)
    {
        m_selectedCardSets = selectedCards;
    }

    static public void setSelectedAIs(AISet[] selectedAIs)
    {
        m_selectedAITypes = selectedAIs;
    }

    static public void setSelectedGenerators(GeneratorSet[] selectedGeneratorsSet)
    {
        m_selectedGeneratorSets = selectedGeneratorsSet;
    }

    static public string getSelectedMapName()
    {
        return m_selectedMapName;
    }

    static public void setTierUnlock(int _tierUnLock)
    {
        m_tierUnlockState = _tierUnLock;
    }

    static public int tierUnlock
    {
        get
        {
            return m_tierUnlockState;
        }
    }

    static public void setLegendaryOn(bool _on)
    {
        m_isLegendaryState = _on;
    }

    static public bool LegendaryOn
    {
        get
        {
            return m_isLegendaryState;
        }
    }

    static public void setBestTime(float _bestTime)
    {
        m_bestTime = _bestTime;
    }

    static public float BestTime
    {
        get
        {
            return m_bestTime;
        }
    }

    static public void setBestTimeMultipler(float _bestTimeMultipler)
    {
        m_bestTimeMultipler = _bestTimeMultipler;
    }

    static public float BestTimeMultipler
    {
        get
        {
            return m_bestTimeMultipler;
        }
    }

    static public void setScoreStarBonus(differenceSelection _scoreStar)
    {
        m_scoreStarBonus = _scoreStar;
    }

    static public differenceSelection ScoreStarBonus
    {
        get
        {
            return m_scoreStarBonus;
        }
    }

    static public bool AIOn
    {
        get
        {
            return m_isAIOn;
        }
    }

    /// <summary>
    /// The first set whose playerId string equals the number wins. "-1" is returned when the array
    /// is null or nothing matches.
    /// </summary>
    static public string getSelectedAIType(int playerId)
    {
        if (m_selectedAITypes != null)
        {
            foreach (AISet aiSet in m_selectedAITypes)
            {
                if (aiSet.playerId == playerId.ToString())
                {
                    return aiSet.AiId;
                }
            }
        }
            return "-1";
    }

    static public int getSelectedGeneratorType(int playerId)
    {
        
        if(m_selectedGeneratorSets != null)
        {
            foreach(GeneratorSet generatorSet in m_selectedGeneratorSets)
            {
                if(generatorSet.playerId == playerId.ToString())
                {
                    return generatorSet.GeneratorId;
                }
            }
        }

        // 0 is returned when no generator set matches the player.
        return 0;
    }

    static public int[] getSelectedCardSet(int playerId)
    {
        if (m_selectedCardSets != null)
        {
            foreach (CardSet cardSet in m_selectedCardSets)
            {
                if (cardSet.playerId == playerId.ToString())
                {
                    return cardSet.cards;
                }
            }
        }

        // The fallback hand is sized by maxHandSize, but five slots are written, so maxHandSize
        // must be at least 5.
        int[] defaultCards = new int[GlobalDefinition.maxHandSize];
        defaultCards[0] = 4;
        defaultCards[1] = 4;
        defaultCards[2] = 4;
        defaultCards[3] = 1;
        defaultCards[4] = 1;
        return defaultCards;
    }

    static public int getLegendaryWeaponId(int playerId)
    {
        if (m_selectedCardSets != null)
        {
            foreach (CardSet cardSet in m_selectedCardSets)
            {
                if (cardSet.playerId == playerId.ToString())
                {
                    return cardSet.legendaryId;
                }
            }
        }

        // Fallback id used when no card set matches the player.
        return 22;
    }

    static public void setBGMName(string _bgmName)
    {
        m_bgmName = _bgmName;
    }

    static public string getBGMName()
    {
        return m_bgmName;
    }

    static public int LevelLock
    {
        get
        {
            return m_levelLock;
        }
    }

    static public int CurrentMissionId
    {
        get
        {
            return m_selectedMissionId;
        }
    }

    static public int CurrentQuickPlayId
    {
        get
        {
            return m_selectedQuickPlayMapId;
        }
    }

    /// <summary>
    /// Returns true only when the tile is placeable, the card can be summoned and the tile is in
    /// the card's territory range. Only then is the object placed and the card used.
    /// </summary>
    static public bool placeCardOnMap(Player player, int tileIndex, Enum.handIndexes cardIndex)
    {
        if (HexGrid.getTilePlacable(tileIndex))
        {
            Card tempCard = player.getHand().getCard(cardIndex);

            if (player.getHand().getCanSummon(cardIndex) && player.IsIndexInRange(tileIndex, tempCard.getTerritoryRange()))
            {
                player.placeCardObjectOnMap(tileIndex, tempCard.unit, tempCard.objectType(), tempCard.getCardCode());
                // Only the human player's cursor and card-slot cooldown UI are updated. AI
                // placements skip the UI.
                if (player.getPlayerType() == (int)Enum.playerType.player)
                {
                    Cursor.clearCursor();
                    CardDeckUi.useCardSetSlotCD(tempCard.getSlotIndex(), tempCard);
                }
                player.getHand().useCard(cardIndex, player.getPlayerType());
                return true;
            }
            else
            {
                Debug.LogWarning("Player can't summon the card ! or Card Out of Range ! Tile ID: " + tileIndex  + ", Card Summonable? " + player.getHand().getCanSummon(cardIndex) + "place Tile In Range: " + player.IsIndexInRange(tileIndex, tempCard.getTerritoryRange() ));
                return false;
            }
        }

        Debug.LogWarning("Tile is Occupied or Tile is obstacle! Tile ID: " + tileIndex);
        return false;
    }

    static public void InitPlayerPrefs()
    {
        AudioManager.initAudioPrefs();

        // Without a saved key the lock becomes 0, replacing the field's initial 8.
        if (PlayerPrefs.HasKey(GlobalDefinition.LevelControl))
        {
            m_levelLock = PlayerPrefs.GetInt(GlobalDefinition.LevelControl);
        }
        else
        {
            m_levelLock = 0;
        }
    }
}
