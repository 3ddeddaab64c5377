/*
 * Plays a projectile from the start unit to the target unit in three stages, driven by
 * VisualEffectBase's state machine: an optional effect held at the start, a flight along an arc,
 * then damage to the target and an optional effect there. Each stage ends through setWaiting,
 * which the base Update counts down, or through iTween's oncomplete message calling checkNextStep
 * on this GameObject. checkNextStep destroys the previous m_currentEffects before the next stage
 * spawns its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Visual effect for attack projectile.
/// </summary>
public class VisualEffectAttackProjecTile : VisualEffectBase {

	/// <summary>
	/// Nameses the this object.
	/// </summary>
	protected override void nameThisObject()
	{
		name = "AttackProjectile_"+ m_EffectStruct.startObject().getTileIndexForUnit() +"_"+ m_EffectStruct.targetObject().getTileIndexForUnit();
	}

	/// <summary>
	/// Pres the step execution.
	/// </summary>
	protected override void preStepExecution ()
	{
		if( m_EffectStruct.m_PreEffect == null )
		{
			// Without a pre effect the state advances at once, so middleStepExecution runs inside
			// this call, before the base plays the pre sound.
			checkNextStep();
		}
		else
		{
			// Stored in m_currentEffects so that checkNextStep destroys it when the stage ends.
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
		GameObject tempObj;
		if( m_EffectStruct.m_ProjectileEffect == null )
		{
			tempObj =  Resources.Load("Particles/Prefab/DefaultAttack") as GameObject;
		}
		else
		{
			tempObj = m_EffectStruct.m_ProjectileEffect;
		}
		
		m_currentEffects = Instantiate( tempObj ) as GameObject;
		
		m_currentEffects.transform.parent = gameObject.transform;
		m_currentEffects.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

		Vector3 tempStartPos = m_EffectStruct.startObject().gameObject.transform.position;
		Vector3 tempEndPos = m_EffectStruct.targetObject().gameObject.transform.position;
		// This midpoint of the straight line is raised by m_ProjectileYAxis to form the arc. For
		// example, start (0,0,0), target (4,0,2) and an offset of 1.5 give a peak at (2,1.5,1).
		Vector3 tempMidle = tempStartPos + ((tempEndPos - tempStartPos) /2) ;

		tempMidle.y += m_EffectStruct.m_ProjectileYAxis;
		tempStartPos.y += m_EffectStruct.m_PreYAxis;
		tempEndPos.y += m_EffectStruct.m_PostYAxis;
				
		m_currentEffects.gameObject.transform.position = tempStartPos;
		
		List<Vector3> waypoint = new List<Vector3>();
		waypoint.Add( tempStartPos );
		waypoint.Add( tempMidle );
		waypoint.Add( tempEndPos );
		
		Hashtable param = new Hashtable();
		param.Add( "position", tempEndPos );
		param.Add( "path", waypoint.ToArray() );
		param.Add( "easetype", iTween.EaseType.easeInQuad );
		param.Add( "time", m_EffectStruct.m_ProjectileTime );
		// iTween sends checkNextStep to this GameObject when the flight ends, which moves the
		// state on to the post stage.
		param.Add( "oncomplete", "checkNextStep" );
		param.Add( "oncompletetarget", gameObject );
		param.Add( "orienttopath", true );
		param.Add( "looktime", m_EffectStruct.m_ProjectileTime/2 );
	
	
		iTween.MoveTo( m_currentEffects.gameObject, param );
		iTween.MoveTo( m_currentEffects.gameObject, param );
	}
	
	/// <summary>
	/// Posts the step execution.
	/// </summary>
	protected override void postStepExecution ()
	{
		if( m_EffectStruct.callBackParams() != null && m_EffectStruct.targetObject() != null )
		{
			
		   // The first two entries are parsed as an int and a bool and passed to Damage, so both
		   // must be present and well formed or parsing throws.
		   string[] stringParams = m_EffectStruct.callBackParams();
		   int prevHp =  m_EffectStruct.targetObject().getHP();
		   	
			if( m_EffectStruct.targetObject().GetComponent<CardObjects>().Damage( System.Int32.Parse( stringParams[0]), System.Boolean.Parse( stringParams[1])   ) == true )
			{
				PlayerManager.getPlayer( m_EffectStruct.CasterId ).increaseEnemyKillCount();
			}
			
			// HP is compared before and after the hit, so the start unit's kill count rises only
			// when this hit takes the target from above zero to zero or below. This check is
			// independent of Damage's return value.
			if( prevHp > 0 && m_EffectStruct.targetObject().getHP() <= 0 )
			{
				m_EffectStruct.startObject().AddKillCount();
			}
		}
		

		if( m_EffectStruct.m_PostEffect == null )
		{
			checkNextStep();
		}
		else
		{
			
			m_currentEffects = Instantiate( m_EffectStruct.m_PostEffect ) as GameObject;
			m_currentEffects.transform.parent = gameObject.transform;
			m_currentEffects.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
				
			m_currentEffects.gameObject.transform.position = m_EffectStruct.targetObject().gameObject.transform.position;
			m_currentEffects.gameObject.transform.position += new Vector3( 0, m_EffectStruct.m_PostYAxis,0);		
			
			if( m_currentEffects.gameObject.GetComponent<ParticleSystem>() != null )
			{
				setWaiting( m_currentEffects.gameObject.GetComponent<ParticleSystem>().duration );
			}
			
			setWaiting( m_EffectStruct.m_PostTime );
			
		}
	}
	
	/// <summary>
	/// Finishs the effects execution.
	/// </summary>
	protected override void finishEffectsExecution ()
	{
		DestroyImmediate( gameObject );
	}
}
