/*
 * Lays out the in-game top bar, passes its position to the pause button and writes the game timer
 * into its text every frame.
 */
using UnityEngine;

public class TopPart : MonoBehaviour
{
    public Texture2D m_backgroundTexture;
    protected GUITexture m_background;

    protected GUIText m_timerText;
    // Use this for initialization
    void Start()
    {
        
        m_background = gameObject.transform.Find("background").gameObject.guiTexture;
        m_background.texture = m_backgroundTexture;
        
        Rect r = m_background.pixelInset;
        // Screen.width is an int, so the halving truncates: width 1025 gives 512. The y value puts
        // the bar's scaled height flush against the screen height.
        r.x = ( UnityEngine.Screen.width / 2 ) - ( r.width * CommonLib.GameScreenRatio.x ) / 2;
        r.y = UnityEngine.Screen.height - ( r.height * CommonLib.GameScreenRatio.y );
        r.width *= CommonLib.GameScreenRatio.x;
        r.height *= CommonLib.GameScreenRatio.y;
        m_background.pixelInset = r;

        GameObject pauseButton = gameObject.transform.Find( "PauseGameButton" ).gameObject;
        PauseGameButton buttonController = pauseButton.GetComponent< PauseGameButton >();
        // The button is placed from the bar's already scaled x and y.
        buttonController.showButton( r.x, r.y );

        
        m_timerText = gameObject.transform.Find( "GamePlayTimerUi" ).gameObject.guiText;
        m_timerText.text = "1234:564";
        m_timerText.fontSize = (int)(m_timerText.fontSize * CommonLib.GameScreenRatio.y );
        Vector2 p = m_timerText.pixelOffset;
        // The timer sits at the bar's center, shifted 16 scaled pixels along x and 8 back along y.
        p.x = r.x + ( r.width / 2) + ( 16 * CommonLib.GameScreenRatio.x );
        p.y = r.y + ( r.height / 2) - (  8 * CommonLib.GameScreenRatio.y );
        m_timerText.pixelOffset = p;
    }

    private void Update()
    {
        m_timerText.text = CommonLib.convertFloatToTimeStr(GameFlow.getGameTimer());
    }
}
