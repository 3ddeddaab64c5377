/*
 * Moves an effect a short distance from the start unit toward the target, applies the callback
 * damage, then moves a second effect from a point offset toward the start back onto the target.
 * Both moves are iTween paths whose oncomplete calls checkNextStep, and the middle stage advances
 * immediately. The sequence is therefore the pre move, then damage plus the post move, then
 * self-destruction. Missing pre or post prefabs fall back to the DefaultAttack resource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Visual effect for attack for jumping on top.
/// </summary>
public class VisualEffectAttackTeleport : VisualEffectBase {

	/// <summary>
	/// Names this object.
	/// </summary>
	protected override void nameThisObject()
	{
		name = "AttackTeleport_"+ m_EffectStruct.startObject().getTileIndexForUnit() +"_"+ m_EffectStruct.targetObject().getTileIndexForUnit();
	}
	
	/// <summary>
	/// Pres the step execution.
	/// </summary>
	protected override void preStepExecution ()
	{
				
		GameObject tempObj;
		// A zero m_PreTravelDistance falls back to 0.01, which keeps the path tiny but non-zero.
		float travelDistance = 0.01f;
		
		if( m_EffectStruct.m_PreTravelDistance != 0.0f )
		{
			travelDistance = m_EffectStruct.m_PreTravelDistance;
		}
		
		
		if( m_EffectStruct.m_PreEffect == null )
		{
			tempObj =  Resources.Load("Particles/Prefab/DefaultAttack") as GameObject;
		}
		else
		{
			tempObj = m_EffectStruct.m_PreEffect;
		}
		
		m_currentEffects = Instantiate( tempObj ) as GameObject;
		
		m_currentEffects.transform.parent = gameObject.transform;	
		m_currentEffects.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

		// The unit vector from start to target is the difference divided by its length. For
		// example, start (0,0,0) and target (3,0,4) give a distance of 5 and a direction of
		// (0.6,0,0.8).
		Vector3 dirVector3 = ( m_EffectStruct.targetObject().gameObject.transform.position - m_EffectStruct.startObject().gameObject.transform.position ) / Vector3.Distance( m_EffectStruct.targetObject().gameObject.transform.position , m_EffectStruct.startObject().gameObject.transform.position );
		
		Vector3 tempStart = m_EffectStruct.startObject().gameObject.transform.position;
		// With a travel distance of 2, the example ends at (1.2,0,1.6) with a midpoint of
		// (0.6,0,0.8), so the effect covers only part of the way to the target.
		Vector3 tempEnd = tempStart + ( (dirVector3 ) * travelDistance );

		Vector3 tempMidle = tempStart + ((tempEnd - tempStart) /2) ;
		

		// All three points get the same height offset, so the path stays level at m_PreYAxis above
		// the start.
		tempStart.y += m_EffectStruct.m_PreYAxis;
		tempEnd.y += m_EffectStruct.m_PreYAxis;
		tempMidle.y += m_EffectStruct.m_PreYAxis;
		
	
		m_currentEffects.gameObject.transform.position = tempStart;
		
		List<Vector3> waypoint = new List<Vector3>();
		waypoint.Add( tempStart );
		waypoint.Add( tempMidle );
		waypoint.Add( tempEnd );
		
		Hashtable param = new Hashtable();
		param.Add( "position", tempEnd );
		param.Add( "path", waypoint.ToArray() );
		param.Add( "easetype", iTween.EaseType.easeInOutCirc );
		param.Add( "time", m_EffectStruct.m_PreTime );
		param.Add( "oncomplete", "checkNextStep" );
		param.Add( "oncompletetarget", gameObject );
		// looktarget makes the effect face the end point while it moves.
		param.Add( "looktarget", tempEnd );
		
		iTween.MoveTo( m_currentEffects.gameObject, param );
		
	}
	
	/// <summary>
	/// Middles the step execution.
	/// </summary>
	protected override void middleStepExecution ()
	{
		// Nothing happens between the two moves, so the state passes straight on to the post
		// stage.
		checkNextStep();
	}
	
	/// <summary>
	/// Posts the step execution.
	/// </summary>
	protected override void postStepExecution ()
	{
		if( m_EffectStruct.callBackParams() != null && m_EffectStruct.targetObject() != null )
		{
			
		   string[] stringParams = m_EffectStruct.callBackParams();
		   int prevHp =  m_EffectStruct.targetObject().getHP();
		   	
			if( m_EffectStruct.targetObject().GetComponent<CardObjects>().Damage( System.Int32.Parse( stringParams[0]), System.Boolean.Parse( stringParams[1])   ) == true )
			{
				PlayerManager.getPlayer( m_EffectStruct.CasterId ).increaseEnemyKillCount();
			}
			
			if( prevHp > 0 && m_EffectStruct.targetObject().getHP() <= 0 )
			{
				m_EffectStruct.startObject().AddKillCount();
			}
		}
		
		// // // // // // // // // //
		// Post Step!!!
		// // // // // // // // // //
		
		GameObject tempObj;
		float travelDistance = 0.01f;
		
		if( m_EffectStruct.m_PostTravelDistance != 0.0f )
		{
			travelDistance = m_EffectStruct.m_PostTravelDistance;
		}
		
		
		if( m_EffectStruct.m_PostEffect == null )
		{
			tempObj =  Resources.Load("Particles/Prefab/DefaultAttack") as GameObject;
		}
		else
		{
			tempObj = m_EffectStruct.m_PostEffect;
		}
		
		m_currentEffects = Instantiate( tempObj ) as GameObject;
		
		m_currentEffects.transform.parent = gameObject.transform;	
		m_currentEffects.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		

		// The direction now points from the target back toward the start, so tempEnd lies on the
		// attacker's side. With target (3,0,4), start (0,0,0) and a distance of 2, tempEnd is
		// (1.8,0,2.4).
		Vector3 dirVector3 = (m_EffectStruct.startObject().gameObject.transform.position - m_EffectStruct.targetObject().gameObject.transform.position ) / Vector3.Distance( m_EffectStruct.startObject().gameObject.transform.position , m_EffectStruct.targetObject().gameObject.transform.position );
		
		Vector3 tempStart = m_EffectStruct.targetObject().gameObject.transform.position;
		Vector3 tempEnd = tempStart + ( (dirVector3 ) * travelDistance );
		
		Vector3 tempMidle = tempEnd + ((tempStart - tempEnd) /2) ;
		

		tempStart.y += m_EffectStruct.m_PostYAxis;
		tempEnd.y += m_EffectStruct.m_PostYAxis;
		tempMidle.y += m_EffectStruct.m_PostYAxis;
		
	
		// The post effect starts at that offset point and travels back onto the target, the
		// reverse of the pre move.
		m_currentEffects.gameObject.transform.position = tempEnd;
		
		List<Vector3> waypoint = new List<Vector3>();
		waypoint.Add( tempEnd );
		waypoint.Add( tempMidle );
		waypoint.Add( tempStart );
		
		Hashtable param = new Hashtable();
		param.Add( "position", tempStart );
		param.Add( "path", waypoint.ToArray() );
		param.Add( "easetype", iTween.EaseType.easeInOutCirc );
		param.Add( "time", m_EffectStruct.m_PostTime );
		param.Add( "oncomplete", "checkNextStep" );
		param.Add( "oncompletetarget", gameObject );
		param.Add( "looktarget", tempStart );
		
		iTween.MoveTo( m_currentEffects.gameObject, param );
		
	}
	
	/// <summary>
	/// Finishs the effects execution.
	/// </summary>
	protected override void finishEffectsExecution ()
	{
		DestroyImmediate( gameObject );
	}
}
