/*
 * Lays out a two-button confirmation pop-up. initUi finds the background, OK, Cancel and text
 * children by name and assigns their textures. It scales each rect by CommonLib.GameScreenRatio
 * and places the buttons and text relative to the centred background. setText only changes the
 * label, so initUi must already have found the text object.
 */
using UnityEngine;

public class ConfirmationPopUp : PopUpBase {
	public Texture2D m_backgroundTexture;
    public Texture2D m_OkButtonTexture;
	public Texture2D m_CancelButtonTexture;
	
	protected GameObject m_okButton;
	protected GameObject m_cancelButton;
	protected GameObject m_textObject;

	protected override void initUi() {
		m_background = gameObject.transform.Find("ConfirmationBg").gameObject;
		m_okButton = gameObject.transform.Find("ConfirmationBtnOk").gameObject;
		m_cancelButton = gameObject.transform.Find("ConfirmationBtnCancel").gameObject;
		m_textObject = gameObject.transform.Find("ConfirmationText").gameObject;
		
		m_popType = (int)Enum.PopType.POP_CONFIRMATION;

		m_background.guiTexture.texture = m_backgroundTexture; //for gui system
		
		Rect bgInset = m_background.guiTexture.pixelInset;
		// Centres the scaled background on screen. x and y use the scaled size before width and
		// height are overwritten below, so these lines must stay above those assignments. E.g.
		// Screen.width 1024, width 400, ratio 1 gives x = 312.
		bgInset.x = (Screen.width - bgInset.width * CommonLib.GameScreenRatio.x) / 2;	
		bgInset.y = (Screen.height - bgInset.height*CommonLib.GameScreenRatio.y) / 2;		
		bgInset.width = bgInset.width * CommonLib.GameScreenRatio.x;
		bgInset.height = bgInset.height * CommonLib.GameScreenRatio.y;
		m_background.guiTexture.pixelInset = bgInset;


		m_okButton.guiTexture.texture = m_OkButtonTexture;
		Rect okBtnRect = m_okButton.guiTexture.pixelInset;
		okBtnRect.width = okBtnRect.width * CommonLib.GameScreenRatio.x;
		okBtnRect.height = okBtnRect.height * CommonLib.GameScreenRatio.y;
		
		// OK sits left of the background's centre line, 5 scaled units from it, and Cancel mirrors
		// it on the right, so the pair is centred as a group. Both buttons use y = background y +
		// 40 scaled units.
		okBtnRect.x = bgInset.x + bgInset.width/2 - okBtnRect.width - 5 * CommonLib.GameScreenRatio.x;
		okBtnRect.y = bgInset.y + 40 * CommonLib.GameScreenRatio.y;
		m_okButton.guiTexture.pixelInset = okBtnRect;
		
		m_cancelButton.guiTexture.texture = m_CancelButtonTexture;
		Rect cBtnRect = m_cancelButton.guiTexture.pixelInset;
		cBtnRect.width = cBtnRect.width * CommonLib.GameScreenRatio.x;
		cBtnRect.height = cBtnRect.height * CommonLib.GameScreenRatio.y;
		cBtnRect.x = bgInset.x + bgInset.width/2 + 5 * CommonLib.GameScreenRatio.x;
		cBtnRect.y = bgInset.y + 40 * CommonLib.GameScreenRatio.y;
		m_cancelButton.guiTexture.pixelInset = cBtnRect;


		// Multiplies the size already set and truncates it to int, so the result depends on the
		// current font size.
		m_textObject.guiText.fontSize = (int)(m_textObject.guiText.fontSize*CommonLib.GameScreenRatio.y);
		
		Vector2 gto = m_textObject.guiText.pixelOffset;
		// The text anchor is at the background's horizontal centre, 60 scaled units short of its
		// far y edge (y + height).
		gto.x = bgInset.x + bgInset.width/2;
		gto.y = bgInset.y + bgInset.height - 60*CommonLib.GameScreenRatio.y;
		
		m_textObject.guiText.pixelOffset = gto;

		
	}
	
	public void setText(string _text) {
		m_textObject.guiText.text = _text;
	}
}
