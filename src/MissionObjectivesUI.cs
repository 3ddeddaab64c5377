/*
 * Shows the mission objectives panel: text on this object's GUIText, a background sized to that
 * text, and a toggle button. Awake registers the static instance, finds the children, adds two
 * sound components and makes the panel visible. Start scales the font and positions, then builds
 * the text. Update rebuilds it whenever MissionController.updateCount differs from the stored
 * copy, and ToggleDisplay flips visibility with a sound.
 */
using UnityEngine;

public class MissionObjectivesUI : MonoBehaviour {
	protected static MissionObjectivesUI moUI;
	protected int updateCount;
	protected bool m_OnOff;
	public Texture2D m_ObjectivesButtonExpandTexture;
	public Texture2D m_ObjectivesButtonCollapsedTexture;
	public Texture2D m_ObjectivesBackgroundTexture;
	public AudioSource m_ObjectivesExpandSound;
	public AudioSource m_ObjectivesCollapsedSound;

	protected GameObject m_button;
	protected GameObject m_background;
	protected AudioSoundEffect m_ExpandSoundEffect;
	protected AudioSoundEffect m_CollapseSoundEffect;
	
	protected Rect m_bgInset;
	protected int m_fontSize;

	// Use this for initialization
	void Awake () {
		moUI = this;
		m_background = transform.Find("MissionObjectivesBackground").gameObject;
		m_button = transform.Find("MissionObjectivesButton").gameObject;
		// Each sound gets its own AudioSoundEffect, so two components are added to this object.
		m_ExpandSoundEffect = gameObject.AddComponent<AudioSoundEffect>();
		m_ExpandSoundEffect.setSoundEffect(m_ObjectivesExpandSound);
		m_CollapseSoundEffect = gameObject.AddComponent<AudioSoundEffect>();
        m_CollapseSoundEffect.setSoundEffect(m_ObjectivesCollapsedSound);
		// -1 means no text has been built yet, and Update treats it as stale.
		updateCount = -1;
		m_OnOff = true;
		// Runs before Start has scaled anything. Because m_OnOff is true, the button gets the
		// collapse texture.
		SetVisible(m_OnOff);
	}

	void Start () {
		// The unscaled size is kept because UpdateMission multiplies m_fontSize when it sizes the
		// background.
		m_fontSize = guiText.fontSize;
		guiText.fontSize = (int)(m_fontSize*CommonLib.GameScreenRatio.y);
		
		
		Vector2 gto = guiText.pixelOffset;
		gto.x = 20 * CommonLib.GameScreenRatio.x;		
		// Text starts 90 design units short of ActualGameScreenSize.y, then is scaled.
		gto.y = ( CommonLib.ActualGameScreenSize.y - 90 ) * CommonLib.GameScreenRatio.y;
		
		guiText.pixelOffset = gto;
		
		Rect btnInset = m_button.guiTexture.pixelInset;
		btnInset.x = 10 * CommonLib.GameScreenRatio.x;
		btnInset.y = ( CommonLib.ActualGameScreenSize.y - 80 ) * CommonLib.GameScreenRatio.y;
		btnInset.width = btnInset.width * CommonLib.GameScreenRatio.x;
		btnInset.height = btnInset.height * CommonLib.GameScreenRatio.y;
		m_button.guiTexture.pixelInset = btnInset;

		m_background.guiTexture.texture = m_ObjectivesBackgroundTexture;
		
		m_bgInset = m_background.guiTexture.pixelInset;
		m_bgInset.x = 5 * CommonLib.GameScreenRatio.x;		
		m_bgInset.y = (CommonLib.ActualGameScreenSize.y-60) * CommonLib.GameScreenRatio.y;
		
		m_bgInset.width = m_bgInset.width * CommonLib.GameScreenRatio.x;
		m_bgInset.height = m_bgInset.height * CommonLib.GameScreenRatio.y;
		m_background.guiTexture.pixelInset = m_bgInset;
		
		
		UpdateMission();
	}
	
	// Update is called once per frame
	void Update () {
		if(updateCount == -1 || updateCount != MissionController.updateCount) {
			UpdateMission();
		}
	}

	public static void UpdateMission() {
		if(moUI==null) { return; }
		// Starts at 4 and adds 2 for each shown mission to estimate the panel height. E.g. 2 shown
		// missions give 8; with m_fontSize 16 and ratio 1 the height is 8*16+40 = 168.
		int lineNum = 4;
		string objectiveMsg = "Win Conditions : \n";
		string loseMsg = "Lose Conditions : \n";
		foreach(MissionObject missionObj in MissionController.GetMissions()) {
			// Disabled missions and those with show false are left out of both lists and out of
			// the line count.
			if(missionObj.GetMissionStatus() == MissionObject.MissionStatus.DISABLED || !missionObj.show) {
				continue;
			}
			
			if(missionObj.GetWinLose() == MissionObject.WinLose.WIN) {
				// Resolved missions get their status appended to the description; unresolved ones
				// show only the description.
				if(missionObj.GetMissionStatus() != MissionObject.MissionStatus.UNRESOLVED) {
					objectiveMsg += missionObj.description+" "+missionObj.GetMissionStatus()+"\n";
				} else {
					objectiveMsg += missionObj.description+"\n";
				}
			}
			
			if(missionObj.GetWinLose() == MissionObject.WinLose.LOSE) {
				if(missionObj.GetMissionStatus() != MissionObject.MissionStatus.UNRESOLVED) {
					loseMsg += missionObj.description+" "+missionObj.GetMissionStatus()+"\n";
				} else {
					loseMsg += missionObj.description+"\n";
				}
			}	
			
			// Counted once per shown mission, whatever its win/lose value.
			lineNum += 2;
		}
		moUI.guiText.text = objectiveMsg+"\n"+loseMsg;
		moUI.m_bgInset.height = (lineNum*moUI.m_fontSize+40) * CommonLib.GameScreenRatio.y;
		// Sets y so that y + height equals (ActualGameScreenSize.y - 40) scaled. That keeps the
		// far edge fixed while a taller panel extends toward lower y.
		moUI.m_bgInset.y = (CommonLib.ActualGameScreenSize.y - 40) * CommonLib.GameScreenRatio.y - moUI.m_bgInset.height;
		moUI.m_background.guiTexture.pixelInset = moUI.m_bgInset;
		Debug.Log("background Inset: "+moUI.m_bgInset);
		// After this, Update skips rebuilding until MissionController.updateCount changes.
		moUI.updateCount = MissionController.updateCount;
	}
	
	
	public static void ToggleDisplay() {
		if(moUI==null) { return; }
		// m_OnOff true means expanded: the expand sound plays on opening and the collapse sound on
		// closing.
		moUI.m_OnOff = !moUI.m_OnOff;
		if(moUI.m_OnOff) {
			moUI.m_ExpandSoundEffect.PlayTheSound();
		} else {
			moUI.m_CollapseSoundEffect.PlayTheSound();
		}
		
		SetVisible(moUI.m_OnOff);
		
	}
	
	public static void SetVisible(bool val) {
		if(moUI==null) { return; }
		moUI.guiText.enabled = val;
		moUI.m_background.SetActiveRecursively(val);
		// While the panel is visible the button shows the collapse texture; while it is hidden,
		// the expand texture.
		if(val) {
			moUI.m_button.guiTexture.texture = moUI.m_ObjectivesButtonCollapsedTexture;
		} else {
			moUI.m_button.guiTexture.texture = moUI.m_ObjectivesButtonExpandTexture;
		}
	}
}
