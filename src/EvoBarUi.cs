/*
 * Drives an evolution progress bar made of three child GUITextures (background, fill and cover)
 * and holds a legendary weapon icon. Awake finds the children and stores the one instance in a
 * static field, so the static methods act on whichever EvoBarUi woke last. Start scales and places
 * each part using the screen ratio. Each frame while the game runs, Update shrinks or grows the
 * fill height to match the current player's evo ratio.
 */
using UnityEngine;

public class EvoBarUi : MonoBehaviour {
	public Texture2D 		m_backgroundTexture;
	public Texture2D 		m_fillTexture;
	public Texture2D		m_coverTexture;

	protected GameObject 	m_background;
	protected GameObject 	m_fillBar;
	protected GameObject 	m_barCover;
	protected GUITexture	m_legendaryWeapon;
	protected float 		m_clipMax; // the maximum pixel for clipping
	protected Player 		currentPlayer;

	// the single ton pattern
	protected static EvoBarUi 	m_evoBar;

	void Awake(){
		m_background = transform.Find("EvoBarBackground").gameObject;
		m_fillBar = transform.Find("EvoBarFill").gameObject;
		m_barCover = transform.Find("EvoBarCover").gameObject;
		m_evoBar = this;
		// Awake runs before Start rescales the fill inset, so this holds the unscaled height and
		// Update multiplies by the screen ratio itself.
		m_clipMax = m_fillBar.guiTexture.pixelInset.height;
	}

	// use this for initialization
	void Start(){
		m_background.guiTexture.texture = m_backgroundTexture;
		Rect currentInset = m_background.guiTexture.pixelInset;
		currentInset.x = 0;
		currentInset.y = 0;
		currentInset.width = currentInset.width * CommonLib.GameScreenRatio.x;
		currentInset.height = currentInset.height * CommonLib.GameScreenRatio.y;
		m_background.guiTexture.pixelInset = currentInset;

		m_barCover.guiTexture.texture = m_coverTexture;
		Rect evoBarCoverRect = m_barCover.guiTexture.pixelInset;
		evoBarCoverRect.width = evoBarCoverRect.width * CommonLib.GameScreenRatio.x;
		evoBarCoverRect.height = evoBarCoverRect.height * CommonLib.GameScreenRatio.y;
		evoBarCoverRect.x = 15 * CommonLib.GameScreenRatio.x;
		evoBarCoverRect.y = 199 * CommonLib.GameScreenRatio.y;
		m_barCover.guiTexture.pixelInset = evoBarCoverRect;
		 
		m_fillBar.guiTexture.texture = m_fillTexture;
		Rect fillBarRect = m_fillBar.guiTexture.pixelInset;

		fillBarRect.width = fillBarRect.width * CommonLib.GameScreenRatio.x;
		fillBarRect.height = fillBarRect.height * CommonLib.GameScreenRatio.y;
		// The fill sits inside the cover, offset by 5 and 10 design pixels scaled to the screen.
		fillBarRect.x = evoBarCoverRect.x + 5 * CommonLib.GameScreenRatio.x;
		fillBarRect.y = evoBarCoverRect.y + 10 * CommonLib.GameScreenRatio.y;

		m_fillBar.guiTexture.pixelInset = fillBarRect;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameFlow.isGameRunning()){
			// the clipping we loadin
			Rect insetRect = m_fillBar.guiTexture.pixelInset;
			// Example: m_clipMax 200, evo ratio 0.5, screen y ratio 1.5 gives a fill 150 pixels
			// tall.
			insetRect.height = currentPlayer.GetEvoRatio() * m_clipMax * CommonLib.GameScreenRatio.y;
			m_fillBar.guiTexture.pixelInset = insetRect;
		}
	}

	/// <summary>
	/// Must be called before Update runs while the game is running, because Update reads
	/// currentPlayer with no null check.
	/// </summary>
	public static void setEvoPlayer(Player _playerNow){
		m_evoBar.currentPlayer = _playerNow;
	}

	/// <summary>
	/// Parents the weapon under the bar and sizes it from SuperWeaponSize, placing it at a fixed
	/// scaled offset of 5 by 13 pixels.
	/// </summary>
	public static void addLegendaryWeapon(GameObject superWeapon){
		superWeapon.transform.parent = m_evoBar.transform;
		superWeapon.name = "LegendaryWeapon";
		superWeapon.transform.localPosition = new Vector3(0f,0f,0.6f);
		m_evoBar.m_legendaryWeapon = superWeapon.guiTexture;
		Rect inset = m_evoBar.m_legendaryWeapon.pixelInset;
		inset.width = CommonLib.SuperWeaponSize.x * CommonLib.GameScreenRatio.x;
		inset.height = CommonLib.SuperWeaponSize.y * CommonLib.GameScreenRatio.y;
		inset.x = 5 * CommonLib.GameScreenRatio.x;
		inset.y = 13 * CommonLib.GameScreenRatio.y;
		Card theCard = superWeapon.GetComponent<Card>();
		theCard.setToBulletImage(inset, new Vector2(0,0));
		m_evoBar.m_legendaryWeapon.pixelInset = inset;
	}

	/// <summary>
	/// Only works after addLegendaryWeapon, the one place m_legendaryWeapon is set.
	/// </summary>
	public static void setLegendaryAvailable(bool _ok){
		m_evoBar.m_legendaryWeapon.gameObject.active = _ok;
	}
}
