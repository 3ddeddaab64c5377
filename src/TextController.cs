/*
 * Shows the first player's tier and evolution points, refreshed every frame once UiInit has set
 * the update delegate. Update does nothing before then, and UiInit must come after Start, which
 * clears the delegate.
 */
using UnityEngine;

public class TextController : MonoBehaviour
{
    public GUIText guiText;
    protected UpdateDelegate updateDelegate;

    // Use this for initialization
    void Start()
    {
        updateDelegate = null;
    }

    public void UiInit()
    {
        updateDelegate = new UpdateDelegate(uiUpdate);
    }

    // Update is called once per frame
    public void uiUpdate()
    {
        if (guiText != null)
        {
            Player mPlayer = PlayerManager.getPlayer((int)(Enum.player.player1));
            string info = "Tier : " + mPlayer.GetTier() + " Evolution Points : " + mPlayer.GetEvoPoints();
            guiText.text = info;
        }
    }

    void Update()
    {
        if (updateDelegate != null)
            updateDelegate();
    }
    protected delegate void UpdateDelegate();

}
