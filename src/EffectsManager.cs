/*
 * Creates one GameObject per requested effect under this manager's transform, attaches the
 * VisualEffectBase subclass that matches the struct's m_Type, initialises it and can start it.
 * Every static method goes through m_effectsManager, which Start assigns, so they need this
 * component's Start to have run first. Pausing and resuming walk the same children, so they reach
 * only effects created here.
 */
using UnityEngine;

/// <summary>
/// Creates visual effects and keeps them as its children.
/// </summary>
public class EffectsManager : MonoBehaviour {
	
	//Static reference to this object.
	protected static EffectsManager m_effectsManager;
	
	// Use this for initialization
	void Start () {
		m_effectsManager = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Add the effects.
	/// </summary>
	/// <param name="_tempStruct">_effect structure.</param>
	public static VisualEffectBase addEffects( EffectStruct _tempStruct )
	{
		// Starts the effect at once; see the two-argument overload.
		return addEffects( _tempStruct, true );
	}
	
	/// <summary>
	/// With trigger false the effect is initialised and named but stays in EFFECT_NONE until its
	/// trigger() is called, so the caller must keep the returned reference.
	/// </summary>
	public static VisualEffectBase addEffects( EffectStruct _tempStruct, bool trigger )
	{
		GameObject go = new GameObject();
		go.transform.parent = m_effectsManager.gameObject.transform;	
		VisualEffectBase visualEffect = null;
		switch( _tempStruct.m_Type )
		{
		case (int)Enum.EffectType.ATTACK_PROJECTILE:
			visualEffect = go.AddComponent<VisualEffectAttackProjecTile>();
			break;
		case (int)Enum.EffectType.ATTACK_TELEPORT:
			visualEffect = go.AddComponent<VisualEffectAttackTeleport>();
			break;
		case (int)Enum.EffectType.AURA:
			visualEffect = go.AddComponent<VisualEffectAura>();
			break;
		case (int)Enum.EffectType.ONE_TILE:
			visualEffect = go.AddComponent<VisualEffectOneTimeEffect>();
			break;
		case (int)Enum.EffectType.ONE_TILE_EXPAND_AURA:
			visualEffect = go.AddComponent<VisualEffectAuraOneTileEffect>();
			break;
		case (int)Enum.EffectType.ONE_TILE_STAY_EFFECT:
			visualEffect = go.AddComponent<VisualEffectStayOneTimeEffect>();
			break;
		case (int)Enum.EffectType.ONE_TILE_STAY_EFFECT_GROW:
			visualEffect = go.AddComponent<VisualEffectStayOneTimeEffectGrow>();
			break;
		case (int)Enum.EffectType.ATTACK_LINE:
			visualEffect = go.AddComponent<VisualEffectStraightLineAttack>();
			break;
		// Both line types get the same component, so the type alone makes no difference between
		// them here.
		case (int)Enum.EffectType.ATTACK_LINE_STAY:
			visualEffect = go.AddComponent<VisualEffectStraightLineAttack>();
			break;
		// An unknown type leaves visualEffect null, so the empty GameObject is destroyed below and
		// null is returned.
		default: 
			Debug.LogError("Effects are not define: " + _tempStruct.m_Type);
			break;
		}
	
		if( visualEffect != null )
		{
		
			visualEffect.initEffectStruct( _tempStruct );
		
			if( trigger )
			{
				visualEffect.trigger();
			}
		}
		else
		{
			DestroyImmediate( go );
		}
		
		return (visualEffect);
	}
	
	/// <summary>
	/// Pauses the effects.
	/// </summary>
	public static void pauseEffects()
	{
		// Children without a VisualEffectBase are skipped. Pausing stores each effect's current
		// state so that resuming can restore it.
		for( int i = 0; i < m_effectsManager.transform.GetChildCount(); i++ )
		{
			if( m_effectsManager.transform.GetChild(i).GetComponent<VisualEffectBase>() != null )
			{
				m_effectsManager.transform.GetChild(i).GetComponent<VisualEffectBase>().pauseEffects();
			}
		}
	}
	
	
	/// <summary>
	/// Resumes the effects.
	/// </summary>
	public static void resumeEffects()
	{
		for( int i = 0; i < m_effectsManager.transform.GetChildCount(); i++ )
		{
			if( m_effectsManager.transform.GetChild(i) )
			{
				if( m_effectsManager.transform.GetChild(i) && m_effectsManager.transform.GetChild(i).GetComponent<VisualEffectBase>())
				{
					m_effectsManager.transform.GetChild(i).GetComponent<VisualEffectBase>().resumeEffects();
				}
			}		
		}
	}
}
