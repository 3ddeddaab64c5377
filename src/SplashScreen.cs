/*
 * Plays a configured sequence of splash images and then loads the menu scene. Each image runs a
 * chain of callbacks: applySplashScreen fades it in, stayTimeLoad holds it, splashFadeOut fades it
 * out, stayWaitNext waits, and applySplashScreen moves to the next entry. m_splashIndex, starting
 * at -1, is the only shared position. With an empty list the menu loads right after the first 0.9
 * s delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SplashList
{
    /// <summary>
    /// Width and height are in reference-screen pixels; applySplashScreen multiplies them by
    /// CommonLib.GameScreenRatio.
    /// </summary>
    public Texture2D splashTexture;
    public float textureWidth;
    public float textureHeight;
    public float fadeInTime;
    public float stayTime;
    public float fadeOutTime;
    public float waitNextTime;
    public AudioSource splashAudio;
}

public class SplashScreen : MonoBehaviour
{
    public List< SplashList > m_splashList;

    protected GUITexture m_splashTexture;
    protected int m_splashIndex;
    protected AudioSoundEffect m_soundPlay;

    private void Awake()
    {
        m_soundPlay = gameObject.AddComponent< AudioSoundEffect >();
        m_splashTexture = gameObject.guiTexture;
        m_splashIndex = -1;
    }

    // Use this for initialization
    private void Start()
    {
        Invoke( "applySplashScreen", 0.9f );

        GameFlow.InitPlayerPrefs();
    }

    private void applySplashScreen()
    {
        m_splashIndex++;
        Debug.Log("current Splash : " + m_splashIndex);
        if( m_splashIndex < m_splashList.Count )
        {
            m_splashTexture.texture = m_splashList[ m_splashIndex ].splashTexture;
            Rect textureRect = m_splashTexture.pixelInset;
            textureRect.width = m_splashList[ m_splashIndex ].textureWidth * CommonLib.GameScreenRatio.x;
            textureRect.height = m_splashList[ m_splashIndex ].textureHeight * CommonLib.GameScreenRatio.y;
            // Centers the image in the reference screen size and then scales: reference width
            // 1024, image width 512 and ratio 1.25 give x 320 and width 640.
            textureRect.x = ( CommonLib.ActualGameScreenSize.x - m_splashList[ m_splashIndex ].textureWidth ) * 0.5f * CommonLib.GameScreenRatio.x;
            textureRect.y = ( CommonLib.ActualGameScreenSize.y - m_splashList[ m_splashIndex ].textureHeight ) * 0.5f * CommonLib.GameScreenRatio.y;
            m_splashTexture.pixelInset = textureRect;
            Hashtable ht = new Hashtable();
            ht.Add( "alpha", 1.0f );
            ht.Add( "amount", 0.0f );
            ht.Add( "time", m_splashList[ m_splashIndex ].fadeInTime );
            ht.Add( "oncomplete", "stayTimeLoad" );
            ht.Add( "oncompletetarget", gameObject );
            ht.Add( "easeType", iTween.EaseType.easeInExpo );
            
            // Fades from alpha 0 to the current alpha, and completion calls stayTimeLoad on this
            // object.
            iTween.FadeFrom( gameObject, ht );

            m_soundPlay.setSoundEffect( m_splashList[ m_splashIndex ].splashAudio );
            m_soundPlay.PlayTheSound();
        }
        else
        {
            LoadStartGame();
        }
    }

    private void stayTimeLoad()
    {
        Invoke( "splashFadeOut", m_splashList[ m_splashIndex ].stayTime );
    }
    private void splashFadeOut()
    {
        Hashtable ht = new Hashtable();
        ht.Add( "alpha", 1.0f );
        ht.Add( "amount", 0.0f );
        ht.Add( "time", m_splashList[ m_splashIndex ].fadeOutTime );
        ht.Add( "oncomplete", "stayWaitNext" );
        ht.Add( "oncompletetarget", gameObject );
        
        // Completion calls stayWaitNext, which waits waitNextTime before the next image.
        iTween.FadeTo( gameObject, ht );
    }

    private void stayWaitNext()
    {
        Invoke( "applySplashScreen", m_splashList[ m_splashIndex ].waitNextTime );
    }

    private void LoadStartGame()
    {
		CommonLib.prepareLoadScene((int)Enum.scene.menu);
    }

}
