/*
 * Shows a loading overlay and animates its label. The static ShowLoading forwards to the instance
 * registered in Awake. That instance activates and scales the mask and label, stores the scene id
 * and installs updateLoading as the per-frame delegate. Until then, Update does nothing.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour {
    protected static LoadingBar m_this;
    protected delegate void UpdateDelegate();

    protected GameObject m_loadingBar;
    protected GameObject m_mask;
    protected int m_loadingSceneId;
    protected UpdateDelegate updateDelegate;
    protected int m_counter;
    protected float m_timerCounter;
    public Vector2 m_LoadingTextPosition;
    public float m_IntervalTime;
    protected string m_loadingText = "Loading";
    
    void Awake () {
        m_this = this;
        // -1 means no scene id has been stored yet; showLoadingScreen replaces it.
        m_loadingSceneId = -1;
        m_counter = 0;
        m_loadingBar = gameObject.transform.Find("LoadingBar").gameObject;
        m_mask = gameObject.transform.Find("LoadingMask").gameObject;
        m_loadingBar.SetActiveRecursively(false);
        m_mask.SetActiveRecursively(false);
    }

    // Update is called once per frame
    void Update () {
        if(updateDelegate!=null) {
            updateDelegate();
        }
    }

    private void updateLoading() {
        m_timerCounter -= Time.deltaTime;
        // Counts down from the interval. When the timer goes negative it resets and the dot count
        // advances: m_counter 1, 2, 3 give "Loading.", "Loading..", then "Loading".
        if(m_timerCounter < 0) {
            m_timerCounter = m_IntervalTime;
            m_counter++;
            string loader = m_loadingText;
            for(int i=0;i<(m_counter%3);i++) {
                loader += ".";
            }
            m_loadingBar.guiText.text = loader;
        }
    }

    private void showLoadingScreen(int _sceneId) {
        m_loadingBar.SetActiveRecursively(true);
        m_mask.SetActiveRecursively(true);
        // The mask covers the whole scaled screen area plus one pixel in each dimension.
        m_mask.guiTexture.pixelInset = new Rect(0, 0, CommonLib.ActualGameScreenSize.x * CommonLib.GameScreenRatio.x + 1, CommonLib.ActualGameScreenSize.y * CommonLib.GameScreenRatio.y + 1);
        m_loadingBar.guiText.fontSize = (int)(m_loadingBar.guiText.fontSize*CommonLib.GameScreenRatio.y);
        m_loadingBar.guiText.text = "Loading...";
        
        // The public position and the font size above are scaled in place, so the ratio is applied
        // again on every call.
        m_LoadingTextPosition.x *= CommonLib.GameScreenRatio.x;
        m_LoadingTextPosition.y *= CommonLib.GameScreenRatio.y;
        m_loadingBar.guiText.pixelOffset = m_LoadingTextPosition;
        
        m_loadingSceneId = _sceneId;

        updateDelegate = updateLoading; 
    }

    public static void ShowLoading(int _sceneId) {
        // Calls made before any LoadingBar has run Awake are ignored.
        if(m_this != null) {
            m_this.showLoadingScreen(_sceneId);
        }
    }

}
