using UnityEngine;

//parent for various general background that is not the part of gameplay
public class Background : MonoBehaviour 
{
	public Texture2D		m_backgroundTexture;

	protected GUITexture	m_background;

	/*==============================================
	MONO FUNCTION
	==============================================*/
	void Start()
	{
		// Background fills the whole screen from the pixel origin.
		m_background = gameObject.guiTexture;
		m_background.texture = m_backgroundTexture;
		m_background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}
}
