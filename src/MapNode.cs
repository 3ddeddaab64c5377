//Node in close list
public class MapNode
{
	public int m_currentTile;
	public int m_prevTile;
    public int m_cost;
    public int m_heuristic;

    //Constructor
	public MapNode(int _currentTile, int _cost, int _prevTile = -1)
    {
		m_currentTile = _currentTile;
        m_prevTile = _prevTile;
        Tile adjTile = HexGrid.GetTile(_currentTile);
        Tile destTile = HexGrid.GetTile(GameAIManager.m_destTileIndex);
        // The heuristic is computed once, at construction, from GameAIManager.m_destTileIndex.
        // That field must be set before any node is created.
        m_heuristic = CardManager.GetRangeBetweenGo(adjTile.gameObject, destTile.gameObject);
        m_cost = _cost;
    }
}
