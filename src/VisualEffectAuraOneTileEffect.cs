/*
 * Runs the same pre stage and growing aura as the plain aura effect, but the growth reports
 * completion through iTween's oncomplete. This lets the state machine reach the finish stage,
 * where the object destroys itself.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Visual effect for Aura one tile effect.
/// </summary>
public class VisualEffectAuraOneTileEffect : VisualEffectBase {	
	
	/// <summary>
	/// Names this object.
	/// </summary>
	protected override void nameThisObject()
	{
		name = "AuraOneTileEffect_"+ m_EffectStruct.startObject().getTileIndexForUnit();
	}
	
	/// <summary>
	/// Pres the step execution.
	/// </summary>
	protected override void preStepExecution ()
	{
		if( m_EffectStruct.m_PreEffect == null )
		{
			// Skipping the pre effect advances straight through the empty middle stage into the
			// post stage within this call.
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
		// Height keeps the prefab's own y scale while x and z are scaled by m_AuraSize. For
		// example, a size of 2 on (1,1,1) gives (2,1,2).
		Vector3 tempEndScale = new Vector3( m_EffectStruct.m_AuraSize * m_currentEffects.transform.localScale.x, m_currentEffects.transform.localScale.y, m_EffectStruct.m_AuraSize * m_currentEffects.transform.localScale.z);

		// Scale is reset to zero only after the end scale has been read from the prefab's original
		// scale.
		m_currentEffects.transform.localScale = tempStartScale;
		
		float tempTime = m_EffectStruct.m_PostTime;
		
		// Get the duration of the particles
			
		if( m_currentEffects.gameObject.GetComponent<ParticleSystem>() != null )
		{
			// A particle system's duration replaces m_PostTime, so the growth lasts as long as one
			// particle cycle.
			tempTime = m_currentEffects.gameObject.GetComponent<ParticleSystem>().duration;
		}
		
		Hashtable param = new Hashtable();
		param.Add( "scale", tempEndScale );	
		param.Add( "time", tempTime );
		// When the scale tween finishes, checkNextStep moves POST to FINISH, and
		// finishEffectsExecution destroys this GameObject.
		param.Add( "oncomplete", "checkNextStep" );
		param.Add( "oncompletetarget", gameObject );
		
		iTween.ScaleTo( m_currentEffects.gameObject, param);
	}
	
	/// <summary>
	/// Finishs the effects execution.
	/// </summary>
	protected override void finishEffectsExecution ()
	{
		DestroyImmediate( gameObject );
	}	
}
