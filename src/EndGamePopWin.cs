/*
 * Builds the win end-of-game popup: a background, three stars, five score lines and a next or
 * retry button, all scaled by CommonLib.GameScreenRatio and hidden at first. setResult fills the
 * score texts and queues the elements to reveal. When the base class's showPop fade ends it calls
 * popAppearFunc, which starts showAppearList after 0.8 s. That method reveals queued elements one
 * at a time, and each fade's completion calls it again until the queue is empty. setResult
 * therefore has to run before that delay ends, or nothing is revealed.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndGamePopWin : PopUpBase
{
    protected static EndGamePopWin m_endGamePop;
	
	public Texture2D m_backgroundTexture;
	public Texture2D m_nextButtonTexture;
	public Texture2D m_retryButtonTexture;
	public Texture2D m_starTexture;
	
	protected GUITexture m_nextButtonGUITexture;

    protected GUITexture[] m_starResult;
    protected GUIText[] m_scoreResult;

    /// <summary>
    /// Queue of hidden elements in the order setResult adds them; showAppearList takes from the
    /// front.
    /// </summary>
    protected List<GUIElement> m_appearList;
    
    protected override void initUi()
    {
        m_appearList = new List<GUIElement>();

		m_background = gameObject.transform.Find( "EndGameBackground" ).gameObject;
        m_nextButtonGUITexture = gameObject.transform.Find( "EndGameNextButton" ).gameObject.guiTexture;
		
		m_background.guiTexture.texture = m_backgroundTexture;
		m_popType = (int)Enum.PopType.POP_ENDGAME_WIN;
    	
		Rect backgroundBoardRect = m_background.guiTexture.pixelInset;
		// Position is computed from the unscaled width and height before they are scaled below,
		// centering the scaled board: screen width 1280, width 400 and ratio 1 give x 440.
		backgroundBoardRect.x = ( UnityEngine.Screen.width - ( backgroundBoardRect.width * CommonLib.GameScreenRatio.x ) ) / 2;
		backgroundBoardRect.y = ( UnityEngine.Screen.height - ( backgroundBoardRect.height * CommonLib.GameScreenRatio.y ) ) / 2;
		backgroundBoardRect.width *= CommonLib.GameScreenRatio.x;
		backgroundBoardRect.height *= CommonLib.GameScreenRatio.y;
    	
		m_background.guiTexture.pixelInset = backgroundBoardRect;
		
		Rect starRect = new Rect();
		
        m_starResult = new GUITexture[3];
        for (int i = 0; i < 3; i++)
        {
            m_starResult[i] = gameObject.transform.Find("EndGameScoreStar" + i).gameObject.guiTexture;
            m_starResult[i].texture = m_starTexture;
            starRect = m_starResult[i].pixelInset;
            starRect.width *= CommonLib.GameScreenRatio.x;
            starRect.height *= CommonLib.GameScreenRatio.y;
            // Stars sit in one row at a fixed scaled offset on the board, each step being a star
            // width plus 17 scaled pixels.
            starRect.x = backgroundBoardRect.x + ( 141 * CommonLib.GameScreenRatio.x ) + i * ( starRect.width + ( 17 * CommonLib.GameScreenRatio.x ) );
            starRect.y = backgroundBoardRect.y + ( 166 * CommonLib.GameScreenRatio.y );
            m_starResult[i].pixelInset = starRect;
            
            m_starResult[i].enabled = false;
        }

        m_scoreResult = new GUIText[5];
        for( int i = 0 ; i < 5 ; ++i )
        {
            m_scoreResult[i] = gameObject.transform.Find("EndGameScore" + i ).gameObject.guiText;
            m_scoreResult[i].fontSize = (int)( m_scoreResult[i].fontSize * CommonLib.GameScreenRatio.y );
            m_scoreResult[i].text = "9999999";
            
            Vector2 scorePos = new Vector2();
            scorePos.x = backgroundBoardRect.x + backgroundBoardRect.width - ( 160 * CommonLib.GameScreenRatio.x );
            scorePos.y = starRect.y + ( 176 * CommonLib.GameScreenRatio.y ) + i * ( 53 * CommonLib.GameScreenRatio.y );
            m_scoreResult[i].pixelOffset = scorePos;
            
            m_scoreResult[i].enabled = false;
        }
        
        // A mission id of -1 puts the retry texture on the same button instead of the next
        // texture.
        if( GameFlow.CurrentMissionId != -1 )
        {
            m_nextButtonGUITexture.texture = m_nextButtonTexture;
        }
        else
        {
            m_nextButtonGUITexture.texture = m_retryButtonTexture;
        }

        Rect nextButtonRect = m_nextButtonGUITexture.pixelInset;
        nextButtonRect.width *= CommonLib.GameScreenRatio.x;
        nextButtonRect.height *= CommonLib.GameScreenRatio.y;
		nextButtonRect.x = backgroundBoardRect.x + ( backgroundBoardRect.width - nextButtonRect.width ) * 0.5f;
        nextButtonRect.y = backgroundBoardRect.y + ( 80 * CommonLib.GameScreenRatio.y );
        m_nextButtonGUITexture.pixelInset = nextButtonRect;
        m_nextButtonGUITexture.enabled = false;
    }

    public void setResult( int enemyKillCount, int tilesCaptured, int techBonus, float timeMultiplier , differenceSelection starDifference )
    {
        // The weighted sum is multiplied and then truncated by the int cast: a raw sum of 1001
        // with multiplier 1.5 gives 1501.
        int totalScore = (int)( ( enemyKillCount * CommonLib.ScorePerKill + tilesCaptured * CommonLib.ScorePerTile + techBonus * CommonLib.ScorePerTech ) * timeMultiplier );
        
        // Lines are queued from index 4 down to 0, so the total score is revealed last among the
        // texts.
        m_scoreResult[4].text = enemyKillCount.ToString();
        m_appearList.Add( m_scoreResult[4] );
        
        m_scoreResult[3].text = tilesCaptured.ToString();
        m_appearList.Add( m_scoreResult[3] );
        
        m_scoreResult[2].text = techBonus.ToString();
        m_appearList.Add( m_scoreResult[2] );
        
        m_scoreResult[1].text = "x " + timeMultiplier.ToString("0.00");
        m_appearList.Add( m_scoreResult[1] );
        
        m_scoreResult[0].text = totalScore.ToString();
        m_appearList.Add( m_scoreResult[0] );
        
        
        int starCount = (int)CommonLib.return_according_difference(totalScore, starDifference);
        
        // Queues the first starCount stars in order: a count of 2 queues stars 0 and 1, and 0
        // queues none.
        for( int i = 1; i <= starCount; ++i )
        {
            m_appearList.Add( m_starResult[i - 1] );
        }
        
        m_appearList.Add( m_nextButtonGUITexture );

    }

    private void showAppearList()
    {
        Debug.Log( "AppearList Count: " + m_appearList.Count );
        if( m_appearList.Count > 0 )
        {
            m_appearList[0].enabled = true;
            // Fades from alpha 0 over 0.8 s, and its completion calls this method again, which
            // chains the reveals.
            iTween.FadeFrom( m_appearList[0].gameObject, iTween.Hash( "alpha", 1.0f, "amount", 0.0f, "time", 0.8f, "oncomplete", "showAppearList", "oncompletetarget", gameObject, "easeType", iTween.EaseType.linear) );
            
            AudioSoundEffect soundEffect = m_appearList[0].gameObject.GetComponent< AudioSoundEffect >();
            if( soundEffect )
                soundEffect.PlayTheSound();
            
            // Removing the element after starting its fade makes the next call take the following
            // one.
            m_appearList.RemoveAt(0);
        }
    }

    protected override void popAppearFunc()
    {
        Invoke( "showAppearList", 0.8f );
	}

}
