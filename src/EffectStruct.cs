/*
 * Serializable settings for one card effect played in pre, projectile and post stages: effect
 * prefabs, durations, vertical offsets, travel distances, aura size and sound prefabs. It also
 * holds the runtime start and target objects and the callback parameters. init instantiates the
 * sound prefabs under a starter object, initEffects binds the start and target and moves those
 * sounds onto them, and CloneNew copies every field into a new instance.
 */
using UnityEngine;

[System.Serializable]
public class EffectStruct
{
    /// <summary>
    /// Stays -1 unless it is set in the inspector or by code.
    /// </summary>
    public int m_Type = -1;
    protected CardObjects m_Start;
    protected CardObjects m_Target;
	protected string[] m_Objects;
	
    public GameObject m_PreEffect;
    public GameObject m_ProjectileEffect;
    public GameObject m_PostEffect;
	
	public float m_PreTime = 1.0f;
	public float m_ProjectileTime = 1.5f;
	public float m_PostTime = 1.0f;
	
	public float m_ProjectileYAxis = 0.05f;
	public float m_PreYAxis = 0.0f;
	public float m_PostYAxis = 0.0f;
	
    public float m_PreTravelDistance = 0.0f;
    public float m_PostTravelDistance = 0.0f;


    public int m_AuraSize = 1;

    // for card sound effect
    public AudioSource m_preSoundPrefab = null;
    public AudioSource m_proSoundPrefab = null;
    public AudioSource m_posSoundPrefab = null;

    protected AudioSource m_preSoundEffect = null;
    protected AudioSource m_proSoundEffect = null;
    protected AudioSource m_posSoundEffect = null;

    /// <summary>
    /// Taken from the start object's faction in initEffects; it is -1 until then.
    /// </summary>
    protected int m_casterPlayerId = -1;

    /// <summary>
    /// Each present prefab is instantiated and parented under the starter; calling this again
    /// creates more instances and overwrites the references.
    /// </summary>
    public void init(GameObject starter)
    {
        if (m_preSoundPrefab)
        {
            m_preSoundEffect = (AudioSource)Object.Instantiate(m_preSoundPrefab);
            m_preSoundEffect.transform.parent = starter.transform;
        }
        if (m_proSoundPrefab)
        {
            m_proSoundEffect = (AudioSource)Object.Instantiate(m_proSoundPrefab);
            m_proSoundEffect.transform.parent = starter.transform;
        }
        if (m_posSoundPrefab)
        {
            m_posSoundEffect = (AudioSource)Object.Instantiate(m_posSoundPrefab);
            m_posSoundEffect.transform.parent = starter.transform;
        }
    }

    public void initEffects(CardObjects _start, CardObjects _target ,params string[] _objects)
	{
		m_Start = _start;
		m_Target = _target;
		m_Objects = _objects;

        // _start is dereferenced here, so it must not be null; _target must be non-null only when
        // a post sound exists.
        m_casterPlayerId = _start.GetFaction();

        if (m_preSoundEffect)
        {
            // The pre and projectile sounds move with the start object, while the post sound moves
            // with the target.
            m_preSoundEffect.gameObject.transform.parent = _start.gameObject.transform;
        }
        if (m_proSoundEffect)
        {
            m_proSoundEffect.gameObject.transform.parent = _start.gameObject.transform;
        }
        if (m_posSoundEffect)
        {
            m_posSoundEffect.gameObject.transform.parent = _target.gameObject.transform;
        }
	}
	
	public CardObjects startObject()
	{
		return m_Start;
	}
	
	public CardObjects targetObject()
	{
		return m_Target;
	}

	public string[] callBackParams()
	{
		return m_Objects;
	}

    public int CasterId
    {
        get{return m_casterPlayerId;}
    }

    /// <summary>
    /// The copy is shallow: the clone shares the same AudioSource instances, prefabs and card
    /// objects, so calling initEffects on a clone reparents the original's sounds too.
    /// </summary>
    public EffectStruct CloneNew()
    {
        EffectStruct newOne = new EffectStruct();
        newOne.m_Start = this.m_Start;
	    newOne.m_Target = this.m_Target;
	    newOne.m_Objects = this.m_Objects;
        newOne.m_casterPlayerId = this.m_casterPlayerId;
	  
        newOne.m_Type = this.m_Type ;
        newOne.m_PreEffect = this.m_PreEffect ;
        newOne.m_ProjectileEffect = this.m_ProjectileEffect ;
        newOne.m_PostEffect  = this.m_PostEffect;
	
	    newOne.m_PreTime = this.m_PreTime ;
	    newOne.m_ProjectileTime = this.m_ProjectileTime ;
	    newOne.m_PostTime = this.m_PostTime ;
	
	    newOne.m_PreYAxis = this.m_PreYAxis ;
	    newOne.m_ProjectileYAxis = this.m_ProjectileYAxis ;
	    newOne.m_PostYAxis = this.m_PostYAxis ;
	
        newOne.m_PreTravelDistance  = this.m_PreTravelDistance ;
        newOne.m_PostTravelDistance  = this.m_PostTravelDistance;

        newOne.m_AuraSize = this.m_AuraSize ;

        newOne.m_preSoundPrefab       = this.m_preSoundPrefab ;
        newOne.m_proSoundPrefab       = this.m_proSoundPrefab ;
        newOne.m_posSoundPrefab       = this.m_posSoundPrefab ;
          
        newOne.m_preSoundEffect       = this.m_preSoundEffect ;
        newOne.m_proSoundEffect       = this.m_proSoundEffect ;
        newOne.m_posSoundEffect       = this.m_posSoundEffect;

        return newOne;
        
    }

    public AudioSource PreSoundEffect
    {
        get{return m_preSoundEffect;}
    }
    public AudioSource ProSoundEffect
    {
        get{return m_proSoundEffect;}
    }
    public AudioSource PosSoundEffect
    {
        get{return m_posSoundEffect;}
    }
}
