/*
 * Builds the lose end-game pop-up. initUi looks up four children by name, sets their textures and
 * centres the scaled background on screen. It places the main-menu button, stacks the retry button
 * beyond it and puts the text beyond retry, so each position uses the rect computed before it.
 * setText updates only the label.
 */
using UnityEngine;

public class EndGamePopLose : PopUpBase {
	protected static EndGamePopLose m_endGamePop;
	public Texture2D m_backgroundTexture;
	public Texture2D m_mainMenuButtonTexture;
	public Texture2D m_retryButtonTexture;
	
	protected GameObject m_mainMenuButton;
	protected GameObject m_retryButton;
	protected GameObject m_endGameText;

	protected override void initUi() {
		m_background = gameObject.transform.Find("EndGameBackground").gameObject;
		m_mainMenuButton = gameObject.transform.Find("EndGameMainMenuButton").gameObject;
		m_retryButton = gameObject.transform.Find("EndGameRetryButton").gameObject;
		m_endGameText	= gameObject.transform.Find("EndGameText").gameObject;
		
		m_popType = (int)Enum.PopType.POP_ENDGAME_LOSE;

		m_background.guiTexture.texture = m_backgroundTexture; //for gui system
		
		Rect bgInset = m_background.guiTexture.pixelInset;
		// Same centring as other pop-ups: x and y use the scaled size, computed before width and
		// height are replaced.
		bgInset.x = (Screen.width - bgInset.width * CommonLib.GameScreenRatio.x) / 2;	
		bgInset.y = (Screen.height - bgInset.height*CommonLib.GameScreenRatio.y) / 2;		
		bgInset.width = bgInset.width * CommonLib.GameScreenRatio.x;
		bgInset.height = bgInset.height * CommonLib.GameScreenRatio.y;
		m_background.guiTexture.pixelInset = bgInset;

		m_mainMenuButton.guiTexture.texture = m_mainMenuButtonTexture;
		Rect mainMenuBtnRect = m_mainMenuButton.guiTexture.pixelInset;
		mainMenuBtnRect.width = mainMenuBtnRect.width * CommonLib.GameScreenRatio.x;
		mainMenuBtnRect.height = mainMenuBtnRect.height * CommonLib.GameScreenRatio.y;
		
		// The main-menu button is horizontally centred in the background and sits 115 scaled units
		// from the background's y.
		mainMenuBtnRect.x = bgInset.x + (bgInset.width - mainMenuBtnRect.width)/2;
		mainMenuBtnRect.y = bgInset.y + 115 * CommonLib.GameScreenRatio.y;
		m_mainMenuButton.guiTexture.pixelInset = mainMenuBtnRect;

		m_retryButton.guiTexture.texture = m_retryButtonTexture;
		Rect retryBtn = m_retryButton.guiTexture.pixelInset;
		retryBtn.width = retryBtn.width * CommonLib.GameScreenRatio.x;
		retryBtn.height = retryBtn.height * CommonLib.GameScreenRatio.y;
		// Retry reuses the main-menu formula, including that button's width, so both buttons share
		// one left edge. Its y is 5 scaled units past the main-menu button's far edge.
		retryBtn.x = bgInset.x + (bgInset.width - mainMenuBtnRect.width)/2;
		retryBtn.y = mainMenuBtnRect.y + mainMenuBtnRect.height + 5 * CommonLib.GameScreenRatio.y;
		m_retryButton.guiTexture.pixelInset = retryBtn;

		
		m_endGameText.guiText.fontSize = (int)(m_endGameText.guiText.fontSize*CommonLib.GameScreenRatio.y);
		
		Vector2 gto = m_endGameText.guiText.pixelOffset;
		// Text is centred on the retry button and placed 95 scaled units past it. E.g. with ratio
		// 1, retry at y 200 with height 50 puts the text at y 345.
		gto.x = retryBtn.x + retryBtn.width/2;
		gto.y = retryBtn.y + retryBtn.height + 95* CommonLib.GameScreenRatio.y;
		
		m_endGameText.guiText.pixelOffset = gto;

		
	}
	
	public void setText(string _text) {
		m_endGameText.guiText.text = _text;
	}
}
