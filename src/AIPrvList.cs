/*
 * Keeps an AI score for every hex tile as two parallel lists, a default read from HexGrid and an
 * added part, whose sum is the tile's effective value. initPrvList must run first, because it
 * sizes both lists to HexGrid.HexTiles.Count and stores the owning GameAI; every other method
 * indexes them by tile index. Writers change the added part, and readers rank tiles by the sum.
 * The top-five query also asks GameAIManager for each tile's path distance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One ranked tile: m_prvValue is the effective sum, and the last two fields hold the Key and Value
/// of GameAIManager.getPathDistance for that tile.
/// </summary>
public struct AiPrvStruct
{
    public int m_tileIndex;
    public int m_prvValue;
    public int m_nearestTerritoryIndex;
    public int m_distToOwTerritory;
}

public class AIPrvList
{
    private List< int > m_prvList;
    private List< int > m_prvDefaultList;
    private GameAI m_parent;

    const int DEFAULT_PRV     = 0;

    // Use this for initialization
    void Start()
    {
        m_parent = null;
    }

    void Awake()
    {
    }

    void Update()
    {
    }

    public void initPrvList( GameAI _parent )
    {
        m_parent = _parent;
        m_prvDefaultList = new List< int >( HexGrid.HexTiles.Count );
        m_prvList = new List< int >( HexGrid.HexTiles.Count );
        for( int i = 0 ; i < HexGrid.HexTiles.Count ; ++i )
        {
            m_prvDefaultList.Add( HexGrid.getTileDefaultPrv(i) );
           	m_prvList.Add( DEFAULT_PRV );
        }  
    }
	
	public void addPrv( int _key, int _value )
	{			
		// Accumulates rather than replaces, then refreshes the tile indicator with the full sum:
		// default 2, added 3, then addPrv(k, 4) leaves added 7 and shows 9.
		m_prvList[ _key ] = m_prvList[ _key ] + _value;
		HexGrid.GetTile( _key ).changePrvIndicator( m_prvList[ _key ] + m_prvDefaultList[ _key ] );
	}
	
	public void setPrv( int _key, int _value )
	{
		// Stores _value as the added part, so getPRVPoint gives the default plus _value.
		m_prvList[ _key ] = _value;
	}
    
    public int[] getHighestPrvTileIndexes()
	{
		List< int > result = new List< int >();
		
        // Starting at zero means only tiles with a positive sum can enter, so the result is empty
        // if none have one. A higher value clears earlier ties and an equal one joins them: sums
        // 0, 3, 5, 5 give tiles 2 and 3.
        int currentHighestValue = 0;
		for( int i = 0 ; i < m_prvDefaultList.Count ; ++i )
		{
			int prvValue = m_prvDefaultList[i] + m_prvList[i];
			
			if( prvValue > currentHighestValue )
			{
				result.Clear();
				result.Add( i );
				currentHighestValue = prvValue;
			}
			else if( prvValue == currentHighestValue && prvValue > 0 )
			{				
				result.Add( i );	
			}
		}
		
		return result.ToArray();
	}
	
    public AiPrvStruct[] getTop5FromPRVList()
    {
        // Up to five buckets of distinct sums in descending order, each holding the tiles with
        // that sum.
        List< KeyValuePair< int, List< int > > > result = new List< KeyValuePair< int, List< int > > >();

        for (int i = 0; i < m_prvDefaultList.Count; i++)
        {
            int prvValue = m_prvDefaultList[i] + m_prvList[i];
            // Zero-sum tiles are skipped, but negative sums can still fill empty buckets.
            if( prvValue == 0 )
                continue;
			
            // Appends a bucket past the end, joins an equal one, or inserts before the first
            // smaller one and drops a sixth. A sum below five full buckets is discarded. Sums 7,
            // 7, 4, 9 give 9:{3}, 7:{0,1}, 4:{2}.
            for (int j = 0; j < 5; j++)
            {
                if (j >= result.Count)
                {
                    List< int > tileIndex = new List< int >();
                    tileIndex.Add( i );
                    result.Add( new KeyValuePair< int, List< int > >( prvValue, tileIndex ) );

                    break;
                }

                if ( result[j].Key == prvValue)
                {
                    result[j].Value.Add(i);
                    break;
                }

                if ( result[j].Key < prvValue )
                {
                    List< int > tileIndex = new List< int >();
                    tileIndex.Add( i );
                    result.Insert(j, new KeyValuePair< int, List< int > >( prvValue, tileIndex ) );
                    if (result.Count > 5)
                    {
                        result.RemoveAt(5);
                    }
                    break;
                }
            }
        }
		
		List< AiPrvStruct > selectedResult = new List<AiPrvStruct>();
		for( int i = 0 ; i < result.Count ; ++i )
		{
			KeyValuePair< int, List< int > > currentResult = result[ i ];
			
			foreach( int tileIndex in currentResult.Value )
			{
				AiPrvStruct currentPrvStruct = new AiPrvStruct();
				KeyValuePair< int, int > nearestTerritoryData = GameAIManager.getPathDistance( tileIndex , m_parent.GeneratorIndex() , m_parent.AiFaction() , true );
				
				currentPrvStruct.m_tileIndex = tileIndex;
				currentPrvStruct.m_prvValue = result[ i ].Key;
				currentPrvStruct.m_nearestTerritoryIndex = nearestTerritoryData.Key;
				currentPrvStruct.m_distToOwTerritory = nearestTerritoryData.Value;
				
				selectedResult.Add( currentPrvStruct );
			}
			
			// Checked only after a whole bucket is expanded, so a tied bucket can push the count
			// past five; the sort and trim below cut it back.
			if( selectedResult.Count >= 5 )
				break;
		}
		
		selectedResult.Sort( GameAICommon.PrvSortCompare );
		while( selectedResult.Count > 5 )
			selectedResult.RemoveAt( 5 );
		
		
        return selectedResult.ToArray();
    }
    
    public void set_default( int _tileIndex )
    {
        m_prvDefaultList[ _tileIndex ] = HexGrid.getTileDefaultPrv( _tileIndex ) ;
    }

    public void clear_prv( int _tileIndex )
    {
        m_prvList[ _tileIndex ] = DEFAULT_PRV;
    }
	
	public int getPRVPoint( int _index )
	{
		return m_prvDefaultList[ _index ] + m_prvList[ _index ];
	}
    
    public void set_all_default( )
    {
        for (int i = 0; i < m_prvList.Count; i++)
        {
            m_prvList[i] = DEFAULT_PRV;
            HexGrid.GetTile(i).changePrvIndicator(m_prvList[i] + m_prvDefaultList[i]);
        }
    }

}
