/*
 * Plays its own instantiated copy of an AudioSource, parented under this object. The copy comes
 * from the inspector field in Awake or from setSoundEffect. Playback goes through AudioManager, so
 * the global sound toggle applies.
 */
using UnityEngine;

public class AudioSoundEffect : MonoBehaviour {
	public AudioSource Sound;
	protected AudioSource m_soundEffect;

	void Awake(){
		if (Sound != null) {
			m_soundEffect = (AudioSource)Instantiate (Sound);
			m_soundEffect.gameObject.transform.parent = gameObject.transform;
		}
	}

	public void setSoundEffect(AudioSource _audio){
		if (_audio != null) {
			if (m_soundEffect != null) Destroy (m_soundEffect.gameObject);
			m_soundEffect = (AudioSource)Instantiate (_audio);
			m_soundEffect.gameObject.transform.parent = gameObject.transform;
		}
	}

	public void PlayTheSound(){
		AudioManager.playThisSound (m_soundEffect);
	}
}
