using System.Collections.Generic;

/// <summary>
/// One tile the AI means to summon on: the tile, its priority value, the time left before the
/// next card may be placed there, and the cards queued for it in order.
/// </summary>
public struct GameAIStack
{
	public int m_TileIndex;
	public int m_TilePRV;
	public float m_SummonCounter;
	public List<handCardStruct> m_StackCards;
}
