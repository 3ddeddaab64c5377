/*
 * Lays out and fills the quick-play map selection screen, which is built from GUITexture and
 * GUIText children. Awake caches the eight children by name and registers the static instance.
 * initUi, called from MapSelectionCore.Start, assigns textures and scales insets, offsets and font
 * sizes by CommonLib.GameScreenRatio. It also hides the prev and next buttons when there is at
 * most one map. loadMap then swaps the picture, title and description for each selected map.
 */
using UnityEngine;

public class MapSelectionUi : MonoBehaviour {
	
	protected static MapSelectionUi m_mapSelectionUi = null;
	
	protected GameObject m_background;
	protected GameObject m_backButton;
	protected GameObject m_startButton;
	protected GameObject m_mapSelection;
	protected GameObject m_prevButton;
	protected GameObject m_nextButton;
	protected GameObject m_mapPic;
	protected GameObject m_mapDescription;
	
	public Texture2D m_backgroundTexture;
	public Texture2D m_backButtonTexture;
	public Texture2D m_startButtonTexture;
	public Texture2D m_prevButtonTexture;
	public Texture2D m_nextButtonTexture;
	public Texture2D m_missionLockedTexture;
	
	void Awake(){
		m_mapSelectionUi = this;
		
		// Each child must exist under this object with exactly this name, since Find returns null
		// otherwise and .gameObject then throws.
		m_background = transform.Find("QPlayBg").gameObject;
		m_backButton = transform.Find("QPlayBtnBack").gameObject;
		m_startButton = transform.Find("QPlayBtnStart").gameObject;
		m_mapSelection = transform.Find("QPlayMapSelect").gameObject;
		m_prevButton = transform.Find("QPlayBtnPrev").gameObject;
		m_nextButton = transform.Find("QPlayBtnNext").gameObject;
		m_mapPic = transform.Find("QPlayMapPic").gameObject;
		m_mapDescription = transform.Find("QPlayDescription").gameObject;
	}
	
	private void initPageUi(){
		m_background.guiTexture.texture = m_backgroundTexture;
		Rect bg_pixelInset = m_background.guiTexture.pixelInset;
		bg_pixelInset.x = 0;
		bg_pixelInset.y = 0;
		bg_pixelInset.width = bg_pixelInset.width * CommonLib.GameScreenRatio.x + 1;
		bg_pixelInset.height = bg_pixelInset.height * CommonLib.GameScreenRatio.y;
		m_background.guiTexture.pixelInset = bg_pixelInset;
		
		m_mapPic.guiTexture.texture = m_missionLockedTexture;
		Rect mp_pixelInset = m_mapPic.guiTexture.pixelInset;
		// x and y use the unscaled width and height, which are scaled only below, so these two
		// lines must stay first. The picture is centred horizontally: with an actual width of 1024
		// and a picture 400 wide, x is (1024 - 400) / 2 = 312, then times the ratio.
		mp_pixelInset.x = (CommonLib.ActualGameScreenSize.x - mp_pixelInset.width) / 2 * CommonLib.GameScreenRatio.x;
		mp_pixelInset.y = (CommonLib.ActualGameScreenSize.y - mp_pixelInset.height - 152) * CommonLib.GameScreenRatio.y;
		mp_pixelInset.width = mp_pixelInset.width * CommonLib.GameScreenRatio.x;
		mp_pixelInset.height = mp_pixelInset.height * CommonLib.GameScreenRatio.y;
		m_mapPic.guiTexture.pixelInset = mp_pixelInset;
		
		m_prevButton.guiTexture.texture = m_prevButtonTexture;
		Rect pb_pixelInset = m_prevButton.guiTexture.pixelInset;
		// Placed 15 units in from the picture's left edge, using the picture inset already scaled
		// above.
		pb_pixelInset.x = mp_pixelInset.x + 15 * CommonLib.GameScreenRatio.x;
		pb_pixelInset.y = mp_pixelInset.y + (pb_pixelInset.height - 40)* CommonLib.GameScreenRatio.y;
		pb_pixelInset.width = pb_pixelInset.width * CommonLib.GameScreenRatio.x;
		pb_pixelInset.height = pb_pixelInset.height * CommonLib.GameScreenRatio.y;
		m_prevButton.guiTexture.pixelInset = pb_pixelInset;
		
		m_nextButton.guiTexture.texture = m_nextButtonTexture;
		Rect nb_pixelInset = m_nextButton.guiTexture.pixelInset;
		// Right-aligned inside the picture: the picture's scaled right edge minus the button's
		// still-unscaled width plus 15, scaled. The width is scaled only on a later line, so that
		// order matters.
		nb_pixelInset.x = mp_pixelInset.x + mp_pixelInset.width - (nb_pixelInset.width + 15) * CommonLib.GameScreenRatio.x;
		// Shares the prev button's y so the two buttons line up.
		nb_pixelInset.y = pb_pixelInset.y;
		nb_pixelInset.width = nb_pixelInset.width * CommonLib.GameScreenRatio.x;
		nb_pixelInset.height = nb_pixelInset.height * CommonLib.GameScreenRatio.y;
		m_nextButton.guiTexture.pixelInset = nb_pixelInset;
		
		// Font sizes scale by the vertical ratio only and are truncated to an int.
		m_mapSelection.guiText.fontSize = (int)(m_mapSelection.guiText.fontSize * CommonLib.GameScreenRatio.y);
		Vector2 ms_pixelOffset = m_mapSelection.guiText.pixelOffset;
		ms_pixelOffset.x = CommonLib.ActualGameScreenSize.x / 2 * CommonLib.GameScreenRatio.x;
		ms_pixelOffset.y = 380 * CommonLib.GameScreenRatio.y;
		m_mapSelection.guiText.pixelOffset = ms_pixelOffset;
		
		m_mapDescription.guiText.fontSize = (int)(m_mapDescription.guiText.fontSize * CommonLib.GameScreenRatio.y);
		Vector2 md_pixelOffset = m_mapDescription.guiText.pixelOffset;
		md_pixelOffset.x = CommonLib.ActualGameScreenSize.x / 2 * CommonLib.GameScreenRatio.x;
		md_pixelOffset.y = 320 * CommonLib.GameScreenRatio.y;
		m_mapDescription.guiText.pixelOffset = md_pixelOffset;
		
		m_backButton.guiTexture.texture = m_backButtonTexture;
		Rect b_pixelInset = m_backButton.guiTexture.pixelInset;
		b_pixelInset.x = 120 * CommonLib.GameScreenRatio.x;
		b_pixelInset.y = 90 * CommonLib.GameScreenRatio.y;
		b_pixelInset.width = b_pixelInset.width * CommonLib.GameScreenRatio.x;
		b_pixelInset.height = b_pixelInset.height * CommonLib.GameScreenRatio.y;
		m_backButton.guiTexture.pixelInset = b_pixelInset;
		
		m_startButton.guiTexture.texture = m_startButtonTexture;
		Rect s_pixelInset = m_startButton.guiTexture.pixelInset;
		s_pixelInset.x = 385 * CommonLib.GameScreenRatio.x;
		s_pixelInset.y = 90 * CommonLib.GameScreenRatio.y;
		s_pixelInset.width = s_pixelInset.width * CommonLib.GameScreenRatio.x;
		s_pixelInset.height = s_pixelInset.height * CommonLib.GameScreenRatio.y;
		m_startButton.guiTexture.pixelInset = s_pixelInset;
		
		// Reads the count loaded in MapSelectionCore.Awake; with zero or one map there is nothing
		// to cycle to.
		if(MapSelectionCore.TotalMapCount <= 1){
			m_prevButton.SetActiveRecursively(false);
			m_nextButton.SetActiveRecursively(false);
		}
	}
	
	public static void initUi(){
		m_mapSelectionUi.initPageUi();
	}
	
	public static void loadMap(QuickPlayType _map){
		m_mapSelectionUi.refreshMap(_map);
	}
	
	private void refreshMap(QuickPlayType _map){
		// The picture is loaded from Resources by the map's picture name each time a map is shown.
		Texture2D _pic = (Texture2D)Resources.Load("GUI/MissionSelection/MissionInfoPic/" + _map.mapPictureName, typeof(Texture2D));
		m_mapPic.guiTexture.texture = _pic;
		m_mapSelection.guiText.text = _map.mapShownName;
		m_mapDescription.guiText.text = CommonLib.addBreakLineToXMLString(_map.mapDescription);
	}
	
}
