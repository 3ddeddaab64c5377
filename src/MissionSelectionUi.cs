/*
 * Lays out and refreshes a mission-selection screen made of child GUITexture and GUIText objects.
 * Awake stores the instance in a static field and finds each child by name, so the static initUi
 * and loadMission work only after Awake has run on an instance in the scene. initUi assigns
 * textures and scales each element's pixel rectangle or font size by CommonLib.GameScreenRatio,
 * placing the previous and next buttons relative to the already scaled mission picture.
 * loadMission then fills in one mission's picture, title and description, showing the locked
 * texture for a mission that is not unlocked.
 */
using UnityEngine;


public class MissionSelectionUi : MonoBehaviour
{
	
	/// <summary>
	/// The one instance the static methods act on; each Awake overwrites it, so the last instance
	/// awoken wins.
	/// </summary>
	protected static MissionSelectionUi m_missionSelectionUi;
	protected GameObject m_background;
	protected GameObject m_backButton;
	protected GameObject m_startButton;
	protected GameObject m_mapSelection;
	protected GameObject m_prevButton;
	protected GameObject m_nextButton;
	protected GameObject m_missionPic;
	protected GameObject m_missionDesc;
	
	public Texture2D m_backgroundTexture;
	public Texture2D m_backButtonTexture;
	public Texture2D m_startButtonTexture;
	public Texture2D m_prevButtonTexture;
	public Texture2D m_nextButtonTexture;
	public Texture2D m_missionLockedTexture;
	
	private void Awake()
	{
		m_missionSelectionUi = this;
		// transform.Find with a plain name searches direct children and returns null when no child
		// matches, in which case reading .gameObject throws; every name below must exist under
		// this object.
		m_background = transform.Find("mSelectionBg").gameObject;
		m_backButton = transform.Find("mSelectionBtnBack").gameObject;
		m_startButton = transform.Find("mSelectionBtnStart").gameObject;
		m_mapSelection = transform.Find("mSelectionMapSelect").gameObject;
		m_prevButton = transform.Find("mSelectionBtnPrev").gameObject;
		m_nextButton = transform.Find("mSelectionBtnNext").gameObject;
		m_missionPic = transform.Find("mSelectionMissionPic").gameObject;
		m_missionDesc = transform.Find("mSelectionDescription").gameObject;
	}

	/// <summary>
	/// Each value is read back from the current component and multiplied by the screen ratio, so
	/// calling this more than once scales the elements again.
	/// </summary>
	public static void initUi()
	{
		m_missionSelectionUi.m_background.guiTexture.texture = m_missionSelectionUi.m_backgroundTexture;
		Rect tempGuiRect = m_missionSelectionUi.m_background.guiTexture.pixelInset;
		tempGuiRect.x = 0;
		tempGuiRect.y = 0;
		// The background is pinned to the origin and stretched by the ratio, with one pixel added
		// to the scaled width.
		tempGuiRect.width = (tempGuiRect.width * CommonLib.GameScreenRatio.x) + 1;
		tempGuiRect.height = (tempGuiRect.height * CommonLib.GameScreenRatio.y);
		m_missionSelectionUi.m_background.guiTexture.pixelInset = tempGuiRect;

		m_missionSelectionUi.m_missionPic.guiTexture.texture = m_missionSelectionUi.m_missionLockedTexture;
		
		Rect guiRect = m_missionSelectionUi.m_missionPic.guiTexture.pixelInset;
		// Position is computed from the unscaled picture size before width and height are scaled
		// below. Example: reference width 800, picture width 400, ratio 1.5 gives x = (800 - 400)
		// / 2 * 1.5 = 300.
		guiRect.x = (CommonLib.ActualGameScreenSize.x - guiRect.width) / 2 * CommonLib.GameScreenRatio.x;
		guiRect.y = (CommonLib.ActualGameScreenSize.y - guiRect.height - 152) * CommonLib.GameScreenRatio.y;
		guiRect.width = guiRect.width * CommonLib.GameScreenRatio.x;
		guiRect.height = guiRect.height * CommonLib.GameScreenRatio.y;
		m_missionSelectionUi.m_missionPic.guiTexture.pixelInset = guiRect;
		
		m_missionSelectionUi.m_prevButton.guiTexture.texture = m_missionSelectionUi.m_prevButtonTexture;
		Rect prevButtonRect = m_missionSelectionUi.m_prevButton.guiTexture.pixelInset;
		// Reads guiRect after it was scaled, so this must follow the picture block; the button
		// sits 15 reference units inside the picture's left edge.
		prevButtonRect.x = guiRect.x + (15) * CommonLib.GameScreenRatio.x;
		prevButtonRect.y = guiRect.y + (prevButtonRect.height - 40) * CommonLib.GameScreenRatio.y;
		prevButtonRect.width = prevButtonRect.width * CommonLib.GameScreenRatio.x;
		prevButtonRect.height = prevButtonRect.height * CommonLib.GameScreenRatio.y;
		m_missionSelectionUi.m_prevButton.guiTexture.pixelInset = prevButtonRect;
		
		m_missionSelectionUi.m_nextButton.guiTexture.texture = m_missionSelectionUi.m_nextButtonTexture;
		Rect nextButtonRect = m_missionSelectionUi.m_nextButton.guiTexture.pixelInset;
		// Aligns the button's right side 15 units inside the picture's right edge, using the still
		// unscaled button width. Example: picture x 300, scaled width 600, button width 40, ratio
		// 1.5 gives 300 + 600 - 55 * 1.5 = 817.5.
		nextButtonRect.x = guiRect.x + guiRect.width - (nextButtonRect.width + 15) * CommonLib.GameScreenRatio.x;
		// Shares the previous button's y so both arrows sit on one row.
		nextButtonRect.y = prevButtonRect.y;
		nextButtonRect.width = nextButtonRect.width * CommonLib.GameScreenRatio.x;
		nextButtonRect.height = nextButtonRect.height * CommonLib.GameScreenRatio.y;
		m_missionSelectionUi.m_nextButton.guiTexture.pixelInset = nextButtonRect;
		
		// Font size scales with the vertical ratio only and the cast truncates, so a 20 point font
		// at ratio 1.26 becomes 25.
		m_missionSelectionUi.m_mapSelection.guiText.fontSize = (int) (m_missionSelectionUi.m_mapSelection.guiText.fontSize * CommonLib.GameScreenRatio.y);
		Vector2 mapSelectMissionNameUpdatePos = m_missionSelectionUi.m_mapSelection.guiText.pixelOffset;
		// Title and description share the horizontal midpoint of the reference width, at heights
		// 380 and 320 before scaling.
		mapSelectMissionNameUpdatePos.x = CommonLib.ActualGameScreenSize.x / 2 * CommonLib.GameScreenRatio.x;
		mapSelectMissionNameUpdatePos.y = 380 * CommonLib.GameScreenRatio.y;
		m_missionSelectionUi.m_mapSelection.guiText.pixelOffset = mapSelectMissionNameUpdatePos;
		
		m_missionSelectionUi.m_missionDesc.guiText.fontSize = (int) (m_missionSelectionUi.m_missionDesc.guiText.fontSize * CommonLib.GameScreenRatio.y);
		Vector2 missionDescUpdatePos = m_missionSelectionUi.m_missionDesc.guiText.pixelOffset;
		missionDescUpdatePos.x = CommonLib.ActualGameScreenSize.x / 2 * CommonLib.GameScreenRatio.x;
		missionDescUpdatePos.y = 320 * CommonLib.GameScreenRatio.y;
		m_missionSelectionUi.m_missionDesc.guiText.pixelOffset = missionDescUpdatePos;
		
		m_missionSelectionUi.m_backButton.guiTexture.texture = m_missionSelectionUi.m_backButtonTexture;
		Rect backButtonRect = m_missionSelectionUi.m_backButton.guiTexture.pixelInset;
		// Back and start buttons use fixed reference positions (120 and 385 across, 90 up) that
		// are scaled like everything else.
		backButtonRect.x = 120f * CommonLib.GameScreenRatio.x;
		backButtonRect.y = 90f * CommonLib.GameScreenRatio.y;
		backButtonRect.width = backButtonRect.width * CommonLib.GameScreenRatio.x;
		backButtonRect.height = backButtonRect.height * CommonLib.GameScreenRatio.y;
		m_missionSelectionUi.m_backButton.guiTexture.pixelInset = backButtonRect;
		
		m_missionSelectionUi.m_startButton.guiTexture.texture = m_missionSelectionUi.m_startButtonTexture;
		Rect startButtonRect = m_missionSelectionUi.m_startButton.guiTexture.pixelInset;
		startButtonRect.x = 385f * CommonLib.GameScreenRatio.x;
		startButtonRect.y = 90f * CommonLib.GameScreenRatio.y;
		startButtonRect.width = startButtonRect.width * CommonLib.GameScreenRatio.x;
		startButtonRect.height = startButtonRect.height * CommonLib.GameScreenRatio.y;
		m_missionSelectionUi.m_startButton.guiTexture.pixelInset = startButtonRect;


		// With one mission or none there is nothing to step through, so both arrows and their
		// children are deactivated; nothing here turns them back on.
		if(MissionSelectionCore.TotalMissionCount <= 1)
		{
			m_missionSelectionUi.m_prevButton.SetActiveRecursively(false);
			m_missionSelectionUi.m_nextButton.SetActiveRecursively(false);
		}
	}
	
	public static void loadMission(MissionType _mission)
	{		
		m_missionSelectionUi.refreshMission(_mission);
	}
	
	private void refreshMission(MissionType _mission)
	{
		// Unlocked missions load their picture from Resources by missionPictureName; if no asset
		// exists at that path, Resources.Load returns null and the picture ends up with no
		// texture.
		if(MissionSelectionCore.isMissionUnlock(_mission.missionID))
		{
			Texture2D missionPictureResource = (Texture2D) Resources.Load("GUI/MissionSelection/MissionInfoPic/" + _mission.missionPictureName, typeof(Texture2D));
			m_missionPic.guiTexture.texture = missionPictureResource;	
		}
		else
		{
			m_missionPic.guiTexture.texture = m_missionLockedTexture;	
		}
		// Name and description are shown whether or not the mission is locked.
		m_mapSelection.guiText.text = _mission.missionName;
		m_missionDesc.guiText.text = CommonLib.addBreakLineToXMLString(_mission.missionDescription);
	}
}
