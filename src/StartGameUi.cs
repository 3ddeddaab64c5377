/*
 * Lays out the start screen. Awake resets GameFlow's last play record and finds the children.
 * Start textures and scales a background and a matching foreground, starts the foreground fade,
 * and stacks three buttons in a right-hand column. FadeIn and FadeOut name each other as iTween
 * completion callbacks on this object, so the foreground keeps fading back and forth.
 */
using UnityEngine;

public class StartGameUi : MonoBehaviour {
	public float m_bottomPadding;
	public float m_RightPadding = 150;
	public float m_buttonHeightInterval = 5;
	public Texture2D m_backgroundTexture;
	public Texture2D m_foregroundTexture;
	public Texture2D m_AboutBtnTexture;
	public Texture2D m_CampaignBtnTexture;
	public Texture2D m_Action2BtnTexture;

	protected GameObject m_background;
	protected GameObject m_foreground;
	protected GameObject m_btnAbout;
	protected GameObject m_btnCampaign;
	protected GameObject m_btnAction2;
	
	// Use this for initialization
	void Awake () {
		GameFlow.resetLastPlayRecord();
		m_background = transform.Find("Background").gameObject;
		m_foreground = transform.Find("Foreground").gameObject;
		m_btnAbout = transform.Find("BtnAbout").gameObject;
		m_btnCampaign = transform.Find("BtnCampaign").gameObject;
		m_btnAction2 = transform.Find("BtnAction2").gameObject;
	}

	void Start () {

		m_background.guiTexture.texture = m_backgroundTexture;

		Rect bgInset = m_background.guiTexture.pixelInset;
		// The background sits at the origin with its inset size scaled. The foreground reuses the
		// same rect, so the two overlap exactly.
		bgInset.x = 0;
		bgInset.y = 0;
		bgInset.width = bgInset.width * CommonLib.GameScreenRatio.x;
		bgInset.height = bgInset.height * CommonLib.GameScreenRatio.y;
		m_background.guiTexture.pixelInset = bgInset;
		m_foreground.guiTexture.texture = m_foregroundTexture;
		m_foreground.guiTexture.pixelInset = bgInset;
		
		// Starts the fade loop. iTween finds the callbacks by method name, so renaming FadeIn or
		// FadeOut stops the loop.
		FadeIn();
		
		m_btnAbout.guiTexture.texture = m_AboutBtnTexture;	
		Rect aboutBtnInset = m_btnAbout.guiTexture.pixelInset;
		// All three buttons share this x: m_RightPadding units short of ActualGameScreenSize.x,
		// then scaled. E.g. 800 with padding 150 and ratio 1.2 gives 780.
		aboutBtnInset.x = (CommonLib.ActualGameScreenSize.x - m_RightPadding) * CommonLib.GameScreenRatio.x;
		aboutBtnInset.y = m_bottomPadding * CommonLib.GameScreenRatio.y;
		aboutBtnInset.width = aboutBtnInset.width * CommonLib.GameScreenRatio.x;
		aboutBtnInset.height = aboutBtnInset.height * CommonLib.GameScreenRatio.y;
		m_btnAbout.guiTexture.pixelInset = aboutBtnInset;		

		m_btnAction2.guiTexture.texture = m_Action2BtnTexture;	
		Rect action2BtnInset = m_btnAction2.guiTexture.pixelInset;
		action2BtnInset.x = (CommonLib.ActualGameScreenSize.x - m_RightPadding) * CommonLib.GameScreenRatio.x;
		// About sits at the bottom padding, Action2 is m_buttonHeightInterval scaled units past
		// About, and Campaign is past Action2. Each y reads the previous button's already scaled
		// rect, so these blocks must stay in this order.
		action2BtnInset.y = aboutBtnInset.y + aboutBtnInset.height + m_buttonHeightInterval * CommonLib.GameScreenRatio.y;
		action2BtnInset.width = action2BtnInset.width * CommonLib.GameScreenRatio.x;
		action2BtnInset.height = action2BtnInset.height * CommonLib.GameScreenRatio.y;
		m_btnAction2.guiTexture.pixelInset = action2BtnInset;

		m_btnCampaign.guiTexture.texture = m_CampaignBtnTexture;	
		Rect campaignBtnInset = m_btnCampaign.guiTexture.pixelInset;
		campaignBtnInset.x = (CommonLib.ActualGameScreenSize.x - m_RightPadding) * CommonLib.GameScreenRatio.x;
		campaignBtnInset.y = action2BtnInset.y + action2BtnInset.height + m_buttonHeightInterval * CommonLib.GameScreenRatio.y;
		campaignBtnInset.width = campaignBtnInset.width * CommonLib.GameScreenRatio.x;
		campaignBtnInset.height = campaignBtnInset.height * CommonLib.GameScreenRatio.y;
		m_btnCampaign.guiTexture.pixelInset = campaignBtnInset;		
		
	}
	
	
	void FadeOut() {
		// An iTween FadeTo on the foreground, 4.5 seconds with linear easing. On completion it
		// calls FadeIn on this object.
		iTween.FadeTo(m_foreground,
			             iTween.Hash("alpha", 1f,
			                         "amount", 0f,
			                         "time", 4.5f,
			                         "oncomplete", "FadeIn",
			                         "oncompletetarget", gameObject,
			                         "easeType", iTween.EaseType.linear
			            )
			        );
	}
	
	void FadeIn() {
		// FadeFrom animates from the given values back to the foreground's current ones over 3
		// seconds, then calls FadeOut. A full cycle with FadeOut takes 7.5 seconds.
		iTween.FadeFrom(m_foreground,
			            iTween.Hash("alpha", 1f,
			                         "amount", 0f,
			                         "time", 3f,
			                         "oncomplete", "FadeOut",
			                         "oncompletetarget", gameObject,
			                         "easeType", iTween.EaseType.linear
			            )
			       );
	}
}
