using UnityEngine;
using System.Collections.Generic;

public class PopUpManager : MonoBehaviour 
{
    private static PopUpManager m_popUpManager;

    protected List<PopUpBase> m_pops;
    protected GameObject m_maskBg;
    /// <summary>
    /// Registry of pop-ups by type plus a shared dimming mask.
    /// </summary>
    void Awake()
    {
        m_pops = new List<PopUpBase>();

        m_maskBg = gameObject.transform.Find("PopUpMask").gameObject;
        Rect r = m_maskBg.guiTexture.pixelInset;
        // One pixel larger than the screen in each direction.
        r.width = Screen.width + 1;
        r.height = Screen.height + 1;
        m_maskBg.guiTexture.pixelInset = r;

        Color c = m_maskBg.guiTexture.color;
        c.a = 0.35f;
        m_maskBg.guiTexture.color = c;

        m_maskBg.active = false;
        
        // Set in Awake so pop-ups registering in Start find the instance.
        m_popUpManager = this;
    }

    /// <summary>
    /// Adds the pop up.
    /// </summary>
    /// <param name="_pop">_pop.</param>
    public static void addPopUp(PopUpBase _pop)
    {
        Debug.Log("Add : " + _pop );
        m_popUpManager.m_pops.Add(_pop);
    }

    /// <summary>
    /// Returns the pop up.
    /// </summary>
    /// <returns>The pop up.</returns>
    /// <param name="_popUpType">_pop up type.</param>
    private PopUpBase getPopUp(int _popUpType)
    {
        // Logs only; an empty list still returns null.
        if (m_pops.Count <= 0)
            Debug.LogError("This Pop Up doesn't exists!");

        
        foreach (PopUpBase pop in m_pops)
        {
            // First pop-up with a matching type wins if types repeat.
            if (pop.PopUpType == _popUpType)
                return pop;
        }

        return null;
    }

    /// <summary>
    /// Shows the pop up.
    /// </summary>
    /// <returns>The pop up.</returns>
    /// <param name="_popUpType">_pop up type.</param>
    public static PopUpBase showPopUp(int _popUpType)
    {
        // An unknown type returns null and leaves the mask untouched.
        PopUpBase pop = m_popUpManager.getPopUp(_popUpType);
        if (pop != null)
        {
            m_popUpManager.m_maskBg.active = true;
            pop.showPop();
            return pop;
        }
        
        return null;
    }

    /// <summary>
    /// Closes the pop up.
    /// </summary>
    /// <param name="_popUpType">_pop up type.</param>
    public static void closePopUp(int _popUpType)
    {
        PopUpBase pop = m_popUpManager.getPopUp(_popUpType);
        if (pop != null)
        {
            // Hides the single shared mask, even if another pop-up is still open.
            m_popUpManager.m_maskBg.active = false;
            pop.hidePop();
        }
    }

    public static PopUpBase getPop(int _popUpType)
    {
        return m_popUpManager.getPopUp(_popUpType);
    }

}
