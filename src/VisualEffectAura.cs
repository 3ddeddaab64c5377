/*
 * Shows an aura around the start unit: an optional pre effect held for m_PreTime, then an aura
 * prefab that grows from zero scale across the ground plane. The post stage sets no wait and no
 * oncomplete, so the state machine stops in EFFECT_POST. The aura then remains until the object is
 * removed, for example by the base Update when the start or target object is gone.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Visual effect for Aura.
/// </summary>
public class VisualEffectAura : VisualEffectBase {	
	
	/// <summary>
	/// Names this object.
	/// </summary>
	protected override void nameThisObject()
	{
		name = "AuraEffect_"+ m_EffectStruct.startObject().getTileIndexForUnit();
	}

	/// <summary>
	/// Pres the step execution.
	/// </summary>
	protected override void preStepExecution ()
	{
		if( m_EffectStruct.m_PreEffect == null )
		{
			checkNextStep();
		}
		else
		{
			m_currentEffects = Instantiate( m_EffectStruct.m_PreEffect ) as GameObject;
			m_currentEffects.transform.parent = gameObject.transform;
			m_currentEffects.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			m_currentEffects.gameObject.transform.position = m_EffectStruct.startObject().gameObject.transform.position;
			m_currentEffects.gameObject.transform.position += new Vector3( 0, m_EffectStruct.m_PreYAxis,0);
		
			setWaiting( m_EffectStruct.m_PreTime );
		}
	}
	
	/// <summary>
	/// Middles the step execution.
	/// </summary>
	protected override void middleStepExecution ()
	{
		checkNextStep();
	}
	
	/// <summary>
	/// Posts the step execution.
	/// </summary>
	protected override void postStepExecution ()
	{

		GameObject tempObj;
		
		if( m_EffectStruct.m_PostEffect == null )
		{
			// This fallback prefab is loaded from Resources when the struct has no post effect.
			tempObj =  Resources.Load("Particles/Prefab/DefaultAura") as GameObject;
		}
		else
		{
			tempObj = m_EffectStruct.m_PostEffect;
		}
		
		m_currentEffects = Instantiate( tempObj ) as GameObject;
		
		m_currentEffects.transform.parent = gameObject.transform;
		m_currentEffects.transform.position = m_EffectStruct.startObject().transform.position + new Vector3( 0, m_EffectStruct.m_PostYAxis,0);
		
		Vector3 tempStartScale = new Vector3( 0.0f, 0.0f, 0.0f);
		// Only x and z are multiplied by m_AuraSize. For example, a size of 3 on a prefab scale of
		// (1,2,1) gives (3,2,3), so the aura grows outward while its height stays unchanged.
		Vector3 tempEndScale = new Vector3( m_EffectStruct.m_AuraSize * m_currentEffects.transform.localScale.x, m_currentEffects.transform.localScale.y, m_EffectStruct.m_AuraSize * m_currentEffects.transform.localScale.z);
		
		m_currentEffects.transform.localScale = tempStartScale;
		
		Hashtable param = new Hashtable();
		param.Add( "scale", tempEndScale );	
		param.Add( "time", m_EffectStruct.m_PostTime );
		
		iTween.ScaleTo( m_currentEffects.gameObject, param);
	}
	
	/// <summary>
	/// Finishs the scale.
	/// </summary>
	protected void finishScale()
	{
		
	}
}
