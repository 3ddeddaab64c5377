/*
 * Lays out the options popup and its back, main-menu, sound and music toggle buttons, scaling each
 * by CommonLib.GameScreenRatio relative to a centered background. The toggles show a tick or
 * untick texture that mirrors AudioManager's state. Each toggle method flips the state there and
 * then redraws from it. initUi ends by redrawing both, so the icons match whatever state already
 * existed.
 */
using UnityEngine;

public class OptionMenu : PopUpBase
{
    public Texture2D m_backgroundTexture;
    public Texture2D m_backButtonTexture;
    public Texture2D m_mainMenuButtonTexture;
	
	public Texture2D m_tickButtonTexture;
	public Texture2D m_untickButtonTexture;
	
    protected GameObject m_backButton;
    protected GameObject m_mainMenuButton;
	
	protected GameObject m_ToggleBGMButton;
	protected GameObject m_ToggleSoundButton;
	
    protected override void initUi()
    {
        m_background = gameObject.transform.Find("Optionbackground").gameObject;
        m_backButton = gameObject.transform.Find("OptionBackButton").gameObject;
        m_mainMenuButton = gameObject.transform.Find("OptionMainMenuButton").gameObject;
		
		m_ToggleBGMButton = gameObject.transform.Find("OptionBGMToggleButton").gameObject;
		m_ToggleSoundButton = gameObject.transform.Find("OptionSoundToggleButton").gameObject;
		
		
        m_popType = (int)Enum.PopType.POP_OPTION;
    	
        m_background.guiTexture.texture = m_backgroundTexture;
    	
        // x and y are set before width and height are scaled, since centering needs the unscaled
        // size times the ratio.
        Rect r = m_background.guiTexture.pixelInset;
        r.x = ( UnityEngine.Screen.width - ( r.width * CommonLib.GameScreenRatio.x ) ) / 2;
        r.y = ( UnityEngine.Screen.height - ( r.height * CommonLib.GameScreenRatio.y ) ) / 2;
        r.width *= CommonLib.GameScreenRatio.x;
        r.height *= CommonLib.GameScreenRatio.y;
        m_background.guiTexture.pixelInset = r;

        m_backButton.guiTexture.texture = m_backButtonTexture;
        Rect backButtonPos = m_backButton.guiTexture.pixelInset;
        backButtonPos.width *= CommonLib.GameScreenRatio.x;
        backButtonPos.height *= CommonLib.GameScreenRatio.y;
        // Centered horizontally on the board, 115 scaled pixels from its y edge.
        backButtonPos.x = r.x + ( r.width - backButtonPos.width ) / 2;
        backButtonPos.y = r.y + 115 * CommonLib.GameScreenRatio.y;
        m_backButton.guiTexture.pixelInset = backButtonPos;
		
        m_mainMenuButton.guiTexture.texture = m_mainMenuButtonTexture;
        Rect quitButtonPos = m_mainMenuButton.guiTexture.pixelInset;
        quitButtonPos.width *= CommonLib.GameScreenRatio.x;
        quitButtonPos.height *= CommonLib.GameScreenRatio.y;
        quitButtonPos.x = r.x + ( r.width - quitButtonPos.width ) / 2;
        // Stacked from the back button: its y plus its height plus a 5-pixel gap, all scaled.
        quitButtonPos.y = backButtonPos.y + backButtonPos.height + 5 * CommonLib.GameScreenRatio.y;
        m_mainMenuButton.guiTexture.pixelInset = quitButtonPos;
        
		// The tick is provisional; refreshSoundButton at the end of initUi replaces it from
		// AudioManager.
		m_ToggleSoundButton.guiTexture.texture = m_tickButtonTexture;
        Rect soundButtonPos = m_ToggleSoundButton.guiTexture.pixelInset;
        soundButtonPos.width *= CommonLib.GameScreenRatio.x;
        soundButtonPos.height *= CommonLib.GameScreenRatio.y;
        soundButtonPos.x = r.x + 323 * CommonLib.GameScreenRatio.x;
        soundButtonPos.y = r.y + 302 * CommonLib.GameScreenRatio.y;
		m_ToggleSoundButton.guiTexture.pixelInset = soundButtonPos;
		
		m_ToggleBGMButton.guiTexture.texture = m_tickButtonTexture;
        Rect bgmButtonPos = m_ToggleBGMButton.guiTexture.pixelInset;
        bgmButtonPos.width *= CommonLib.GameScreenRatio.x;
        bgmButtonPos.height *= CommonLib.GameScreenRatio.y;
        bgmButtonPos.x = r.x + 323 * CommonLib.GameScreenRatio.x;
        // The music toggle is placed relative to the sound toggle, so moving that one moves both.
        bgmButtonPos.y = soundButtonPos.y + soundButtonPos.height + 28 * CommonLib.GameScreenRatio.y;
		m_ToggleBGMButton.guiTexture.pixelInset = bgmButtonPos;
		
		refreshBGMButton();
		refreshSoundButton();

    }
	
	public void toggleBGMButton()
	{
		// The state changes first, so the refresh reads the new value.
		AudioManager.ToggleBGM();
		refreshBGMButton();	
	}
	
	void refreshBGMButton()
	{
		if( AudioManager.getBGMToggle() )
        	m_ToggleBGMButton.guiTexture.texture = m_tickButtonTexture;
		else
			m_ToggleBGMButton.guiTexture.texture = m_untickButtonTexture;
	}

	public void toggleSoundButton()
	{
		AudioManager.ToggleSound();
		refreshSoundButton();
	}
	
	void refreshSoundButton()
	{
		if( AudioManager.getSoundToggle() )
        	m_ToggleSoundButton.guiTexture.texture = m_tickButtonTexture;
		else
			m_ToggleSoundButton.guiTexture.texture = m_untickButtonTexture;
	}

}
