/*
 * Base for popups: Start builds the UI, hides it and registers it with PopUpManager, which later
 * finds it by PopUpType, so subclasses must set m_popType inside initUi. showPop fades every child
 * in. When the background's fade ends it calls popAppearFunc for subclass follow-up.
 */
using UnityEngine;
using System.Collections;

public class PopUpBase : MonoBehaviour 
{
    protected int m_popType;
    public int PopUpType
    {
        get { return m_popType; }
    }
    protected GameObject m_background;
    
	// Use this for initialization
	void Start () 
    {
        initUi();
        hidePop();

        PopUpManager.addPopUp(this);
	}

    protected virtual void initUi() { }

    public virtual void showPop()
    {
        gameObject.SetActiveRecursively(true);

        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            Transform child = transform.GetChild(i);
            Hashtable ht = new Hashtable();
            ht.Add("alpha", 1.0f);
            ht.Add("amount", 0.0f);
            ht.Add("time", 0.5f);
            ht.Add("easeType", iTween.EaseType.easeInCirc);

            // Only the background's tween triggers popAppearFunc, so it runs once per show, and
            // not at all if no child is m_background.
            if (child.gameObject == m_background)
            {
                ht.Add("oncomplete", "popAppearFunc");
                ht.Add("oncompletetarget", gameObject);
            }

            iTween.FadeFrom(child.gameObject, ht);
        }

        AudioSoundEffect soundEffect = gameObject.GetComponent< AudioSoundEffect >();
        if( soundEffect )
            soundEffect.PlayTheSound();
    }
    
    public virtual void hidePop()
    {
        gameObject.SetActiveRecursively(false);
    }

    protected virtual void popAppearFunc() { }
}
