using UnityEngine;
using System.Xml;
using System.Collections.Generic;


//Purpose:
// - Manage all the AI game play of all the AI player
// - There will be only 1 instance of this script

//Need:
// To implement this script, we need to rely on both AI Player Script and AI game play Script.

public class GameAIManager : MonoBehaviour {

    //Static list of a path
    protected static GameAIManager m_aiManager;
    /// <summary>
    /// Open and close lists are static and rebuilt on every getPathDistance call, so only one path
    /// search can run at a time.
    /// </summary>
    protected static List<MapNode> m_OpenList;
    protected static List<MapNode> m_CloseList;
    /// <summary>
    /// Read by the MapNode constructor for its heuristic, so it must be set before any node of a
    /// search is created.
    /// </summary>
    public static int m_destTileIndex;

    

    //List of AI
    protected List<GameAI> m_gameAIList;

    protected AIData m_AItypes;

	// Use this for initialization

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Every static method below dereferences m_aiManager, so one instance must have woken before
    /// any AI is added or searched for.
    /// </summary>
    void Awake()
    {
        m_AItypes = (AIData)XmlManager.LoadInstanceAsXml("Xml/AIData", typeof(AIData));
        m_gameAIList = new List<GameAI>();
        m_aiManager = this;
    }

    /// <summary>
    /// If no AIData loaded, the error is logged but the following line still throws on the null
    /// reference.
    /// </summary>
    protected AITypes randomAI()
    {
        if (m_AItypes == null)
        {
            Debug.LogError("No AIData is loaded!!!");
        }
        return m_AItypes.m_types[Random.Range(0, m_AItypes.m_types.Length)];
    }

    /// <summary>
    /// Player ids come from getPlayer(), so each AI GameObject is named after its player, e.g.
    /// "GameAI2".
    /// </summary>
    public static void addGameAI(Player correspondingPlayer)
    {
        GameObject go = new GameObject("GameAI"+correspondingPlayer.getPlayer());
        go.AddComponent<GameAI>();
        go.transform.parent = m_aiManager.gameObject.transform;
        GameAI aiScript = go.GetComponent<GameAI>();

        aiScript.Set_AI_Information(correspondingPlayer, getAIInfo(GameFlow.getSelectedAIType(correspondingPlayer.getPlayer())));
        m_aiManager.m_gameAIList.Add(aiScript);
    }

    /// <summary>
    /// "-1" is what GameFlow returns when no AISet matches the player, and here means pick a random
    /// profile; an unknown name returns null.
    /// </summary>
    static private AITypes getAIInfo(string aiType)
    {
        if (aiType == "-1")
        {
            return m_aiManager.randomAI();
        }
        else
        {
            foreach (AITypes aiInfo in m_aiManager.m_AItypes.m_types)
            {
                if (aiInfo.type_name == aiType)
                    return aiInfo;
            }
        }
        Debug.LogError("AI Type didn't defined!");
        return null;
    }

    //Find shortest path from 2 entity
    public static KeyValuePair<int, int> getPathDistance(int _startIndex, int _destIndex, int _aiFaction, bool _untilTerritory = true)
    {
        //Clear all the list
        m_OpenList = new List<MapNode>();
        m_CloseList = new List<MapNode>();
        // Default result when the loop empties without reaching the target: the destination index
        // with cost 0, same as the start-equals-destination case.
        KeyValuePair<int, int> retVal = new KeyValuePair<int, int>(_destIndex, 0);

        //if they are in the same tile
        if (_startIndex == _destIndex)
        {
            return retVal;
        }

        //Set the destination Tile for heuristic calculation
        m_destTileIndex = _destIndex;

        //start by putting starting node to openlist
        m_OpenList.Add(new MapNode(_startIndex, 0, -1));

        // Nodes are chosen by distance to the destination only, not cost plus distance, so the
        // first path reaching the target is not guaranteed shortest.
        while (m_OpenList.Count > 0)
        {
            MapNode guide = getTheLeastCostFromOpenList();
            m_CloseList.Add(guide);

            if (guide.m_currentTile == _destIndex)
            {
                //found it
                retVal = new KeyValuePair<int, int>(guide.m_currentTile, guide.m_cost);
                break;
            }

            //Check if it is terittory
            Tile guideTile = HexGrid.GetTile(guide.m_currentTile);
            // With _untilTerritory the search stops at the first owned, non-obstacle tile within
            // range 1 of the AI's territory, so the returned index may differ from _destIndex.
            if (_untilTerritory)
            {
                if ((!guideTile.isObstacle) && (guideTile.GetOwner() == _aiFaction) && (PlayerManager.getPlayer(_aiFaction).IsIndexInRange(guide.m_currentTile, 1)))
                {
                    retVal = new KeyValuePair<int, int>(guide.m_currentTile, guide.m_cost);
                    break;
                }
            }

            //get adjecent
			int[] adjNode = Areas.GetSurroundingTileIdx(guide.m_currentTile, false);

            //Add those adjecent that are not in close list to Open list and calculate values
            for (int i = 0; i < adjNode.Length; ++i)
            {
                //check if the adjacent node is in close list, then ignore
                if (IndexInCloseList(adjNode[i]) == -1)
                {
                    //check if the adjacent node is in the Open List
                    int inOpen = IndexInOpenList(adjNode[i]);
                    // Every step costs 1, so a node already open is re-parented whenever this
                    // route reaches it more cheaply.
                    if (inOpen != -1)
                    {
                        //if the parent cost is more than the item currently process, then switch the parent with this
                        if (m_OpenList[inOpen].m_cost > (guide.m_cost + 1))
                        {
                            m_OpenList[inOpen].m_prevTile = guide.m_currentTile;
                            m_OpenList[inOpen].m_cost = guide.m_cost + 1;
                        }
                    }
                    else
                    {
                        //if the adjacent node is not in closelist and not in open
                        MapNode adjMap = new MapNode(adjNode[i], guide.m_cost + 1, guide.m_currentTile);
                        m_OpenList.Add(adjMap);
                    }
                }
            }
        }
        return retVal;
    }

    //Get least cost from open list
    protected static MapNode getTheLeastCostFromOpenList()
    {
        // -1 marks "nothing picked yet"; on ties the earliest node in the list wins because the
        // comparison is strict.
        int hCost = -1;
        int index = 0;

        for (int i = 0; i < m_OpenList.Count; ++i)
        {
            if ((hCost == -1) || (m_OpenList[i].m_heuristic < hCost))
            {
                index = i;
                hCost = m_OpenList[i].m_heuristic;
            }
        }

        //remove from the openlist and return
        MapNode retVal = m_OpenList[index];
        m_OpenList.RemoveAt(index);

        return retVal;
    }

    protected static int IndexInOpenList(int _index)
    {
        for (int i = 0; i < m_OpenList.Count; ++i)
        {
            if (m_OpenList[i].m_currentTile == _index)
                return i;
        }
        return -1;
    }

    protected static int IndexInCloseList(int _index)
    {
        for (int i = 0; i < m_CloseList.Count; ++i)
        {
            if (m_CloseList[i].m_currentTile == _index)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Walks parents from the given node back to the start, whose parent is -1; the node must be in
    /// the close list or the index lookup returns -1 and throws.
    /// </summary>
    protected static void rebuildPath(int _destNode)
    {
        int curNode = _destNode;
        while (curNode != -1)
        {
            MapNode currentMap = m_CloseList[IndexInCloseList(curNode)];
            Debug.Log("Path Node: " + curNode);
            curNode = currentMap.m_prevTile;
        }
    }

    //Reset unit tactic placement value
    public static void newCardsIn(int _faction)
    {
        // Only AIs of factions other than the one that received cards reset their unit placement.
        for (int i = 0; i < m_aiManager.m_gameAIList.Count; ++i)
        {
            if (_faction != m_aiManager.m_gameAIList[i].AiFaction())
            {
                m_aiManager.m_gameAIList[i].resetUnitTacticsPlacement();
            }
        }
    }

    /// <summary>
    /// Any destroyed unit resets placement for every AI, regardless of faction.
    /// </summary>
    public static void UnitDestroyed()
    {
        for (int i = 0; i < m_aiManager.m_gameAIList.Count; ++i)
        {
            m_aiManager.m_gameAIList[i].resetUnitTacticsPlacement();
        }
    }

    public static void StartAllGameAI()
    {
        for (int i = 0; i < m_aiManager.m_gameAIList.Count; ++i)
        {
            m_aiManager.m_gameAIList[i].startGameAI();
        }
    }

    public static void stopAllGameAI()
    {
        for (int i = 0; i < m_aiManager.m_gameAIList.Count; ++i)
        {
            m_aiManager.m_gameAIList[i].stopGameAI();
        }
    }
}
