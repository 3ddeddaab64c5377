/*
 * Plays scripted dialog in a pop-up. Init loads a DialogData XML file into a dictionary keyed by
 * dialog id. StatStartShowDialog opens the pop-up, pauses the game and starts a dialog. ShowNext
 * follows each dialog's nextNode until the id is empty or unknown, and then OnEndDialog either
 * starts the next queued id or closes the pop-up and resumes play. While a dialog is current,
 * OnGUI draws its text and speaker name every frame. initUi finds the portrait objects, so it must
 * run before StartShowDialog, and the static methods go through dc, which Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;

// dialog screen, handling dialogs

public class DialogController : PopUpBase {

    /// <summary>
    /// When set, initUi scales its text area font by the vertical ratio, and OnGUI draws with it.
    /// </summary>
    public GUISkin gSkin = null;

    /// <summary>
    /// Instance stored by Awake; every static entry point uses it.
    /// </summary>
    public static DialogController dc;
    public Texture2D m_backgroundTexture = null;
    public Texture2D m_boxTexture = null;	
	
	
	protected GameObject m_leftChar = null;
	protected GameObject m_rightChar = null;
	protected GameObject m_centerChar = null;

    protected DialogData dialogs = null;
    protected Dictionary<string, Dialog> dialogList = null;

    // containers
    protected GameObject m_nameBox = null;

    // current dialog info
    protected Dialog currDialog = null;
    protected Dialog prevDialog = null;

    // current dialog Rect
    protected Rect dialogRect;

    // pending list
    protected List<string> overQueue = null;


    // hidden pos
    protected float charRestPos;

	void Awake () 
    {
        dc = this;
        overQueue = new List<string>();

        // material
        m_backgroundTexture = (Texture2D)Resources.Load("GUI/Dialog/dialoge_popup");
        m_boxTexture = (Texture2D)Resources.Load("GUI/Dialog/dialoge_chrname_popup");
		m_background = transform.Find("DialogBackground").gameObject;
		m_nameBox = transform.Find("DialogBox").gameObject;

        // Tags this pop-up so PopUpManager can show and close it by type.
        m_popType = (int)Enum.PopType.POP_DIALOG;
	}

    void OnGUI()
    {
        if (currDialog != null)
        {
            if(gSkin != null)
            GUI.skin = gSkin;
            // content
            string message = currDialog.dialog;
            Rect msgRect = dialogRect;
            // GUITexture insets count y up from the bottom, while GUI.Label counts down from the
            // top; e.g. screen height 600, y 150, height 120 gives a label y of 330.
            msgRect.y = Screen.height - msgRect.y - msgRect.height;
            GUI.Label(msgRect, message, gSkin.textArea);

            // name
            string content = (currDialog.name != string.Empty && currDialog.name != null) ? currDialog.name : "?????";
            // The label reuses the name box inset, so when ShowDialog has moved the box off screen
            // the name is drawn off screen too.
            msgRect = m_nameBox.guiTexture.pixelInset;
            msgRect.y = Screen.height - msgRect.y - msgRect.height;
            GUI.Label(msgRect, content);
        }
    }

    // wont do thing if you are not via tutorial.js
    public static void StatShowNext()
    {
        dc.ShowNext();

        // The sound plays only if the object has an AudioSoundEffect component.
        AudioSoundEffect sp = dc.gameObject.GetComponent<AudioSoundEffect>();
        if (sp)
        {
            sp.PlayTheSound();
        }

    }

    // stat show dialog
    // from tutorial.js
    public static void StatStartShowDialog(string id)
    {
        Debug.Log("statshow dialog " + id);
        // An unknown id is ignored entirely: no pop-up opens and the game is not paused.
        if (dc.dialogList.ContainsKey(id) == true)
		{
            PopUpManager.showPopUp((int)Enum.PopType.POP_DIALOG);
            GameFlow.pauseGame();
            dc.StartShowDialog(id);
        }
    }

    // stat init
    // from tutorial.js
    public static void StatInit(string file)
    {
        dc.Init(file);
    }
    public void Init(string file)
    {
        currDialog = null;

        // Each call replaces the previous dictionary, so only ids from the latest file can be
        // shown.
        dialogList = new Dictionary<string,Dialog>();
        dialogs = (DialogData)XmlManager.LoadInstanceAsXml(file, typeof(DialogData));

        // On a load failure the dictionary stays empty and every later StatStartShowDialog call is
        // ignored.
        if (dialogs == null)
        {
            Debug.Log("FAIL INITING DIALOGDATA");
            return;
        }

        foreach (Dialog dia in dialogs.dialogs)
        {
            try
            {
                // Dictionary.Add throws on a duplicate id; the catch logs it and keeps the first
                // dialog with that id.
                dialogList.Add(dia.id, dia);
            }
            catch (System.Exception ex)
            {
                Debug.LogError("FAIL INITING DIALOGDATA " + ex);
                continue;
            }
        }
        Debug.Log("dialogdata loaded");
    }

    // on end diaog ,change pic and play sound
    public void OnEndDialog()
    {
        currDialog = null;
        // Queued ids play first in, first out; the game resumes only after the queue is empty.
        if (overQueue.Count == 0)
        {
            PopUpManager.closePopUp((int)Enum.PopType.POP_DIALOG);
            GameFlow.resumeGame();
        }
        else
        {
            string id = overQueue[0];
            overQueue.RemoveAt(0);
            StartShowDialog(id);
        }
    }

    public void StartShowDialog(string id)
    {
        // A start request while a dialog is running is queued and plays when the current chain
        // ends.
        if (currDialog == null)
        {
            m_leftChar.guiTexture.texture = null;
            m_rightChar.guiTexture.texture = null;
            m_centerChar.guiTexture.texture = null;

            ResetCharPos();

            // If the id cannot be shown, OnEndDialog runs at once and moves on to the queue or
            // closes the pop-up.
            if (ShowDialog(id) == false)
            {
                OnEndDialog();
            }
            return;
        }
        overQueue.Add(id);
    }

    protected void ResetCharPos()
    {
        Vector3 posStored= m_leftChar.transform.position;
        posStored.z = charRestPos;
        m_leftChar.transform.position = posStored;

        posStored = m_rightChar.transform.position;
        posStored.z = charRestPos;
        m_rightChar.transform.position = posStored;

        posStored = m_centerChar.transform.position;
        posStored.z = charRestPos;
        m_centerChar.transform.position = posStored;
    }

    protected bool ShowDialog(string id)
    {
        prevDialog = currDialog;
        // When the id is empty or unknown, currDialog keeps its old value; the callers then call
        // OnEndDialog, which clears it.
        if (id == null || id == string.Empty)
        {
            return false;
        }

        Dialog dialoginfo = null;
        if (dialogList.TryGetValue(id, out dialoginfo))
        {
            currDialog = dialoginfo;
        }
        else
        {
            return false;
        }

        Texture2D charTexture = (Texture2D)Resources.Load(currDialog.image);

        GameObject target = null;
        switch (currDialog.position)
        {
            case (int)DialogPosition.RIGHT:
                target = m_rightChar;
                break;
            case (int)DialogPosition.MIDDLE:
                target = m_centerChar;
                break;
            default:
                target = m_leftChar;
                break;
        }

        target.guiTexture.texture = charTexture;

        Rect pixrect = target.guiTexture.pixelInset;
        // Without a texture the inset keeps its previous size before it is scaled below.
        if (charTexture != null)
        {
            if (currDialog.position == (int)DialogPosition.RIGHT)
            {
                // Right-side portraits get a negative width, which mirrors the image horizontally.
                pixrect.width = -charTexture.width;
            }
            else
            {
                pixrect.width = charTexture.width;
            }
            
            pixrect.height = charTexture.height;
        }
        pixrect.width *= CommonLib.GameScreenRatio.x;
        pixrect.height *= CommonLib.GameScreenRatio.y;
        // ShowDialog places the portrait's bottom edge at the top of the background, which initUi
        // puts at 10% of the screen height with a height of 30%.
        pixrect.y = Screen.height * 0.1f + m_background.guiTexture.pixelInset.height;
        switch (currDialog.position)
        {
            case (int)DialogPosition.RIGHT:
                // The negative width makes this subtraction move the portrait right; e.g. design
                // width 1000, ratio 1 and width -200 give x 980, drawn leftward to 780.
                pixrect.x = CommonLib.ActualGameScreenSize.x * 0.9f * CommonLib.GameScreenRatio.x - pixrect.width * 0.4f;
                break;
            case (int)DialogPosition.MIDDLE:
                pixrect.x = CommonLib.ActualGameScreenSize.x * 0.5f * CommonLib.GameScreenRatio.x - pixrect.width * 0.5f;
                break;
            default:
                pixrect.x = CommonLib.ActualGameScreenSize.x * 0.1f * CommonLib.GameScreenRatio.x - pixrect.width * 0.4f;
                break;
        }
        target.guiTexture.pixelInset = pixrect;

        // name box
        pixrect = m_nameBox.guiTexture.pixelInset;
        if (currDialog.position == (int)DialogPosition.LEFT)
        {
            pixrect.x = pixrect.width * 0.1f;
        }
        else if (currDialog.position == (int)DialogPosition.RIGHT)
        {
            pixrect.x = Screen.width - pixrect.width * 1.1f;
        }
        else
        {
            pixrect.x = (Screen.width - pixrect.width)*0.5f;
        }

        if (currDialog.name == string.Empty || currDialog.name == null)
        {
            // With no speaker name, the name box is pushed past the right screen edge.
            pixrect.x = Screen.width + 10;
        }
        m_nameBox.guiTexture.pixelInset = pixrect;

        // All portraits return to the rest depth, then the speaker's portrait is raised by 0.01 in
        // z so it draws in front of the others.
        ResetCharPos();

        Vector3 posStored = target.transform.position;
        posStored.z += 0.01f;
        target.transform.position = posStored;

        return true;
    }

    protected void ShowNext()
    {
        if(currDialog == null)
            return;
        if ( ShowDialog(currDialog.nextNode) == false)
        {
            OnEndDialog();
        }
    }

    /// <summary>
    /// The background spans the full width and 30% of the height; the text area is inset inside it.
    /// E.g. a 1000x600 screen gives a background of (0,60,1000,180) and a text area of
    /// (100,96,800,108), with the name box sitting at y 204.
    /// </summary>
    protected override void initUi()
    {
        if(gSkin != null)
            gSkin.textArea.fontSize = (int)(30.0f * CommonLib.GameScreenRatio.y);
        m_popType = (int)Enum.PopType.POP_DIALOG;


        m_leftChar = gameObject.transform.Find("CharLeft").gameObject;
        m_rightChar = gameObject.transform.Find("CharRight").gameObject;
        m_centerChar = gameObject.transform.Find("CharMid").gameObject;

        // The left portrait's starting z becomes the rest depth that ResetCharPos restores for all
        // three portraits.
        charRestPos = m_leftChar.transform.position.z;
        m_background = gameObject.transform.Find("DialogBackground").gameObject;
        m_nameBox = gameObject.transform.Find("DialogBox").gameObject;

        m_background.guiTexture.texture = m_backgroundTexture;
        Rect bgRect = m_background.guiTexture.pixelInset;

        bgRect.width = Screen.width;
        bgRect.height = Screen.height * 0.3f;
        bgRect.x = 0;
        bgRect.y = Screen.height * 0.1f;
        m_background.guiTexture.pixelInset = bgRect;

        dialogRect = bgRect;
        dialogRect.x += dialogRect.width * 0.1f;
        dialogRect.width *= 0.8f;
        dialogRect.y += dialogRect.height * 0.2f;
        dialogRect.height *= 0.6f;

        m_nameBox.guiTexture.texture = m_boxTexture;
        bgRect = m_nameBox.guiTexture.pixelInset;

        bgRect.width *= CommonLib.GameScreenRatio.x;
        bgRect.height *= CommonLib.GameScreenRatio.y;

        bgRect.x = bgRect.width * 0.1f;
        bgRect.y = dialogRect.y + dialogRect.height;
        m_nameBox.guiTexture.pixelInset = bgRect;
    }
}
