using UnityEngine;

/// <summary>
/// This is a scene singleton for tuning values, sounds and scene loading. Every static member reads
/// m_commonLib, so the class must be in the scene and Awake must have run first, or these calls
/// throw.
/// </summary>
public class CommonLib : MonoBehaviour {

	// -------------- Struct ----------------
	protected Vector2 					m_screenRatio;					// the screen ratio, using to adjust object when different size of screen is detected
	public Vector2						m_cardDeckStartPos;				// the card deck start pos
	public Vector2 						m_actualGameSize;				// the standard game size
	public Vector2				 		m_cardSize;						// the card size
	public Vector2						m_cardBulletSize;				// the card bullet size
	public Vector2 						m_superWeaponSize;				// the legendary weapon size
	public float						m_cardObjectSpawnTime = 6f;		// the general time to spawn CardObject
	public float						m_cardobjectDieTime = .5f;	// the general time to remove a cardObject

	public float						m_maxTotalScore = 9999999f;	// the maximum score game can have
	public float						m_baseTimeBonus = 1f;			// the multiplier of time bonus
	public float						m_scorePerKill = 100f;			// the score per kill on cardObject
	public float 						m_scorePerTech = 50f;			// the score per conquer tech
	public float						m_scorePerTile = 10f;			// the score per tile occupy by player

	public int							m_useLegendaryIncrementCost = 10;	// to use legendary weapon

	// ------------------------------- Summoning prefab effect -----------------
	public GameObject					m_PreNonPlayerSpawnEffect;		// summoning effect of Non playerPlayer
	public float						m_PreNonPlayerSpawnTime = 1f;	// the spawn time of the effect
	public float						m_PreNonPlayerSpawnYAxis = 0f;

	public GameObject					m_PrePlayerSpawnEffect;			// summoning effect of playerPlayer
	public float						m_PrePlayerSpawnTime = 1f;		// the spawn time of the effect
	public float						m_PrePlayerSpawnYAxis = 0f;

	public EffectStruct					m_UnitDieEffect;
	public EffectStruct					m_UnitSummonFinishEffect;

	// -------------- AUDIO ---------------
	public AudioSource					m_selectCardSoundPrefab;		// the sound effect when sound is selected
	public AudioSource					m_errorSoundPrefab;				// the sound of error when player placed a click on invalid message
	public AudioSource					m_upgradeCardSoundPrefab;
	public AudioSource					m_placeCardSoundPrefab;			// the sound when placed card on valid tile

	// Game Tile
	public Color						m_playerTileColor = Color.red;	// the color for player color
	public Color						m_nonPlayerTileColor = Color.blue; // the color for non player color
	public Color						m_contestedTileColor = Color.white; // the color of contested tile
	public Color						m_errorTileColor = Color.yellow; // the error color when player click on wrong position
	public Color						m_placableTileColor = Color.green; // the green color indicate that user can place card here
	
	// Material 
	public Shader						m_shaderTransparent;
	public Shader						m_shaderOriginal;

	// EvoBar
	public float						m_tier2Unlock = 0.4f;			// the unlock ratio of tier 2
	public float						m_tier3Unlock = 0.8f;			// the unlock ratio of tier 3
	public float						m_legendaryInterval = 60f;		// the interval between two legendary weapon

	// -------------- protected variable --------------
	private static CommonLib			m_commonLib;					// the interface to call function
	protected AudioSoundEffect			m_selectedCardSoundEffect;		// when card is selected
	protected AudioSoundEffect			m_errorSoundEffect;				// when error happen
	protected AudioSoundEffect			m_upgradeCardSoundEffect;
	protected AudioSoundEffect			m_placeCardSoundEffect;

	protected int 						m_loadedSceneId;				// the scene that will be loaded

	// --------------- unity start -------------------
	void Awake(){
		m_commonLib = this;
		// The ratio scales the design layout to the real screen. For example, an 800x600 design on
		// a 1600x900 screen gives (2, 1.5). m_actualGameSize must be non-zero.
		m_screenRatio = new Vector2(Screen.width / m_actualGameSize.x, Screen.height / m_actualGameSize.y);

		// start the sound effect
		m_errorSoundEffect = gameObject.AddComponent<AudioSoundEffect>();
		if(m_errorSoundPrefab){
			m_errorSoundEffect.setSoundEffect(m_errorSoundPrefab);
		}

		m_selectedCardSoundEffect = gameObject.AddComponent<AudioSoundEffect>();
		if(m_selectCardSoundPrefab){
			m_selectedCardSoundEffect.setSoundEffect(m_selectCardSoundPrefab);
		}

		m_upgradeCardSoundEffect = gameObject.AddComponent<AudioSoundEffect>();
		if(m_upgradeCardSoundPrefab){
			m_upgradeCardSoundEffect.setSoundEffect(m_upgradeCardSoundPrefab);
		}

		m_placeCardSoundEffect = gameObject.AddComponent<AudioSoundEffect>();
		if(m_placeCardSoundPrefab){
			m_placeCardSoundEffect.setSoundEffect(m_placeCardSoundPrefab);
		}
	}

	// ------------- public get function ------------
	public static Vector2 GameScreenRatio{
		get{
			return m_commonLib.m_screenRatio;
		}
	}

	public static Vector2 ActualGameScreenSize{
		get{
			return m_commonLib.m_actualGameSize;
		}
	}

	public static Vector2 SuperWeaponSize{
		get{
			return m_commonLib.m_superWeaponSize;
		}
	}

	public static Vector2 CardDeckStartPos{
		get{
			return m_commonLib.m_cardDeckStartPos;
		}
	}
	
	public static Vector2 CardSlotSize{
		get{
			return m_commonLib.m_cardSize;
		}
	}
	
	public static Vector2 CardBulletSize{
		get{
			return m_commonLib.m_cardBulletSize;
		}
	}

	// the incremental cost for legendary weapon purchased
	public static int LegendaryIncrementCost{
		get{
			return m_commonLib.m_useLegendaryIncrementCost;
		}

	}

	public static float CardObjectSpawnTime{
		get{
			return m_commonLib.m_cardObjectSpawnTime;
		}
	}

	public static float CardObjectDieTime{
		get{
			return m_commonLib.m_cardobjectDieTime;
		}
	}

	public static float MaxTotalScore{
		get{ 
			return m_commonLib.m_maxTotalScore;
		}
	}

	public static float BaseTimeBonus{
		get{
			return m_commonLib.m_baseTimeBonus;
		}	
	}


	public static float ScorePerTech{
		get{
			return m_commonLib.m_scorePerTech;
		}

	}

	public static float ScorePerKill{
		get{
			return m_commonLib.m_scorePerKill;
		}
	}

	public static float ScorePerTile{
		get{
			return m_commonLib.m_scorePerTile;
		}
	}

	public static EffectStruct UnitDieEffectStruct{
		get{
			return m_commonLib.m_UnitDieEffect;
		}
	}

	public static EffectStruct UnitSummonDoneEffect{
		get{
			return m_commonLib.m_UnitSummonFinishEffect;
		}
	}


	public static void PlaySelectCardSound(){
		m_commonLib.m_selectedCardSoundEffect.PlayTheSound();
	}

	public static void PlayUpgradeCardSound(){
		m_commonLib.m_upgradeCardSoundEffect.PlayTheSound();
	}

	public static void PlayPlaceCardSound(){
		m_commonLib.m_placeCardSoundEffect.PlayTheSound();
	}

	public static void PlayErrorSound(){
		m_commonLib.m_errorSoundEffect.PlayTheSound();
	}

	public static Color PlayerTileColor{
		get{
			return m_commonLib.m_playerTileColor;
		}
	}

	public static Color NonPlayerTileColor{
		get{
			return m_commonLib.m_nonPlayerTileColor;
		}
	}

	public static Color ContestedTileColor{
		get{
			return m_commonLib.m_contestedTileColor;
		}
	}


	public static Color ErrorPlacableTileColor{
		get{
			return m_commonLib.m_errorTileColor;
		}
	}

	public static Color PlacableTileColor{
		get{
			return m_commonLib.m_placableTileColor;
		}
	}

	public static Shader TransparentShader{
		get{
			return m_commonLib.m_shaderTransparent;	
		}
	}

	public static Shader ToonShader{
		get{
			return m_commonLib.m_shaderOriginal;
		}
	}

	public static float Tier2Unlock{
		get{
			return m_commonLib.m_tier2Unlock;
		}
	}

	public static float Tier3Unlock{
		get{
			return m_commonLib.m_tier3Unlock;
		}
	}

	public static float LegendaryInterval{
		get{
			return m_commonLib.m_legendaryInterval;
		}
	}

	// ------------ player type depend function -------------
	public static GameObject getSummoningPreEffect(int playerType){
		if(playerType == (int)Enum.playerType.player){
			return m_commonLib.m_PrePlayerSpawnEffect;
		}else
			return m_commonLib.m_PreNonPlayerSpawnEffect;
	}

	public static float getSummoningPreTime(int playerType){
		if(playerType == (int)Enum.playerType.player){
			return m_commonLib.m_PrePlayerSpawnTime;
		}else
			return m_commonLib.m_PreNonPlayerSpawnTime;
	}

	public static float getSummoningPreYAxis(int playerType){
		if(playerType == (int)Enum.playerType.player){
			return m_commonLib.m_PrePlayerSpawnYAxis;
		}else
			return m_commonLib.m_PreNonPlayerSpawnYAxis;
	}


	public static string convertFloatToTimeStr(float inputTime){
		string timeStr = string.Empty;
		// Minutes are not capped at 60, so 3725 s gives "62 : 05". Casting truncates fractions of
		// a second, so 59.9 gives "00 : 59".
		int minute = (int)(inputTime / 60f);
		int second = (int)(inputTime % 60f);
		if(minute < 10){
			timeStr += "0";
		}

		timeStr += minute + " : ";

		if(second < 10){
			timeStr += "0";
		}

		timeStr += second;
	
		return timeStr;
	}

	// add a breakline to turn the string into a multi-line string
	public static string addBreakLineToXMLString(string input){
		string output = string.Empty;
		string [] tempString = input.Split('|');
		foreach(string s in tempString){
			// Every part, including the last one, gets " \n", so "a|b" becomes "a \nb \n".
			output += s + " \n";
		}
		return output;
	}
	
	// to return the desire return value base on input and differentiationSetting
	public static float return_according_difference(int _input, differenceSelection _modifier){
		// Ranges are checked from longest to shortest and the first match wins, so overlapping
		// ranges resolve toward longest.
		if(_modifier == null){
			return 0;
		}else if(between_interval(_input, _modifier.longest)){
			return _modifier.longest.givenValue;
		}else if(between_interval(_input,_modifier.middle)){
			return _modifier.middle.givenValue;
		}else if(between_interval(_input,_modifier.shortest)){
			return _modifier.shortest.givenValue;
		}else{
			return _modifier.defaultValue;
		}
	}
	
	// check if _input between the interval specified
	public static bool between_interval(int _input, interval _tempInterval){
		// The range is open at the minimum and closed at the maximum, so with min 0 and max 10,
		// the value 0 fails and 10 passes.
		if(_input > _tempInterval.minInterval && _input <= _tempInterval.maxInterval){
			return true;
		}else{
			return false;
		}
	}

	public static void prepareLoadScene(int sceneId){
		m_commonLib.m_loadedSceneId = sceneId;
		// Loading waits 0.3 s so the loading bar shown below can appear first. A second call
		// inside that window changes the scene id and queues another load.
		m_commonLib.Invoke("readyToLoadScene",0.3f);
		LoadingBar.ShowLoading(sceneId);
	}

	protected void readyToLoadScene(){
		GameFlow.loadScene(m_loadedSceneId);
	}
}
