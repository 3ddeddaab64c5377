/*
 * Keeps one audio manager alive across scene loads, along with global on/off flags for background
 * music and sound effects. Awake destroys any earlier manager's object, keeps this one across
 * loads and starts the inspector-assigned music if there is one. The static setters update a flag
 * and store it in PlayerPrefs. setBGM then plays or stops the current music through the stored
 * instance. setBGM, initAudioPrefs, setBgMusic(string) and stopTheBGM all reach through
 * m_audioManager, so a manager's Awake must run before any of them. The sound flag is checked only
 * when playThisSound is called.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	/* Global Setting */
	protected static bool m_bgmToggle = true;
	protected static bool m_soundToggle = true;

	/* ------------------------ Music ------------------------ */
	public AudioSource m_bgm;
	protected static AudioManager m_audioManager;
	protected static AudioSource m_bgMusic;

	void Awake(){
		if (m_audioManager != null) {
			// Any music copy that showBGM parented under the earlier manager goes with its object.
			Destroy (m_audioManager.gameObject);
		}

		Object.DontDestroyOnLoad (gameObject);
		m_audioManager = this;
		if (m_bgm != null)
		{
			// setBgMusic instantiates a copy of the assigned source, and m_bgm then points at that
			// copy, not the inspector asset.
			setBgMusic (m_bgm);
		}
	}

	// Use this for initialization
	void Start () {
	}

	void onDestroy(){
		m_bgm.Stop ();
		Object.Destroy (m_bgm.gameObject);
		m_bgm = null;
	}

	void showBGM(){
		if(m_bgm){
			// Parenting under the manager means the music survives scene loads with it and is
			// destroyed along with it.
			m_bgm.gameObject.transform.parent = this.transform;


			if(m_bgmToggle){
				m_bgm.Play();
			}else{
				m_bgm.Stop();
			}
		}
	}

	/* -------------------  Global Setting ------------------------*/
	public static bool getBGMToggle(){
		return m_bgmToggle;
	}

	public static bool getSoundToggle(){
		return m_soundToggle;
	}

	public static void setBGM(bool check){
		m_bgmToggle = check;
		// On is stored as 1 and off as 0; initAudioPrefs treats only 1 as on.
		PlayerPrefs.SetInt (GlobalDefinition.BGMControl,(check)?1:0);
		m_audioManager.showBGM ();
	}
	public static void setSound(bool check){
		m_soundToggle = check;
		PlayerPrefs.SetInt (GlobalDefinition.SoundControl,(check)?1:0);
	}
	public static void ToggleBGM(){
		setBGM (! m_bgmToggle);
	}
	public static void ToggleSound(){
		setSound (! m_soundToggle);
	}
	
	public static void playThisSound(AudioSource _sound){
		if ((!m_soundToggle )|| (_sound == null))
			return;
		// The object is activated first so that Play has an active AudioSource to start.
		_sound.gameObject.active = true;
			_sound.Play ();
	}

	/* ----------------- BackGround Music -----------------------------*/
	public static void setBgMusic(string _bgName){
		// Loads a prefab from a Resources folder at "Sound/BGM/Prefab/<name>".
		AudioSource temp = (AudioSource)Resources.Load("Sound/BGM/Prefab/"+_bgName,typeof(AudioSource));
		m_audioManager.clearBGMIfAny ();
		m_audioManager.setBgMusic (temp);
	}
	protected void clearBGMIfAny(){
		if (m_bgm != null && m_bgm.gameObject != null) {
			m_bgm.Stop();
			// DestroyImmediate removes the old music object before the new copy is created and
			// parented.
			DestroyImmediate(m_bgm.gameObject);
			m_bgm = null;
		}
	}
	public void setBgMusic(AudioSource _bgMusic){
		m_bgm = (AudioSource)Instantiate (_bgMusic);
		this.showBGM ();

	}
	

	/// <summary>
	/// A missing key defaults to on. Both setters write the key back, so after the first call both
	/// keys exist.
	/// </summary>
	public static void initAudioPrefs(){
		if (PlayerPrefs.HasKey (GlobalDefinition.BGMControl)) {
			bool check = PlayerPrefs.GetInt(GlobalDefinition.BGMControl) == 1;
			setBGM(check);
		}else{
			setBGM(true);
		}

		if (PlayerPrefs.HasKey (GlobalDefinition.SoundControl)) {
			bool check = PlayerPrefs.GetInt(GlobalDefinition.SoundControl) == 1;
			setSound(check);
		}else{
			setSound(true);
		}

	}
	
	public static void stopTheBGM(){
		if(m_audioManager.m_bgm){
			m_audioManager.m_bgm.Stop();
		}
	}
}
