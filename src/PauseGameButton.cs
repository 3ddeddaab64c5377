/*
 * showButton places this object's GUITexture 78 scaled units right of parentX, at parentY, and
 * scales its size. pauseTheGame sets winner 999 through GameFlow and prepares the menu scene load.
 */
using UnityEngine;

public class PauseGameButton : MonoBehaviour {
	public Texture2D m_buttonTexture;
	protected GUITexture m_button;

	public void showButton(float parentX, float parentY) {
		m_button = gameObject.guiTexture;
		m_button.texture = m_buttonTexture;
		
		Rect btnInset = m_button.pixelInset;
		btnInset.x = parentX + 78 * CommonLib.GameScreenRatio.x;
		btnInset.y = parentY;
		btnInset.width = btnInset.width*CommonLib.GameScreenRatio.x;
		btnInset.height = btnInset.height*CommonLib.GameScreenRatio.y;
		m_button.pixelInset = btnInset;
	}
	
	/* private methods */
	
	private void pauseTheGame()
	{
		GameFlow.setWinner(999);
		CommonLib.prepareLoadScene((int)Enum.scene.menu);
	}
}
