/*
 * Plays an attack from a start unit to a target. An optional pre effect plays at the target, then
 * a projectile is flown by iTween from the start to the target. Damage is then applied, and an
 * optional impact effect plays before the object destroys itself. The projectile step ends when
 * iTween's oncomplete calls checkNextStep on this object, not through setWaiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VisualEffectStraightLineAttack : VisualEffectBase {
	protected override void nameThisObject(){
		name = "AttackLine_" + m_EffectStruct.startObject().getTileIndexForUnit() + "_" + m_EffectStruct.targetObject().getTileIndexForUnit();
	}
	
	protected override void preStepExecution(){
		if(m_EffectStruct.m_PreEffect == null){
			checkNextStep();
			return;
		}
		m_currentEffects = Instantiate(m_EffectStruct.m_PreEffect) as GameObject;
		m_currentEffects.transform.parent = this.gameObject.transform;
		m_currentEffects.transform.localPosition = new Vector3(0, 0, 0);
		m_currentEffects.gameObject.transform.position = m_EffectStruct.targetObject().gameObject.transform.position;
		m_currentEffects.gameObject.transform.position += new Vector3(0, m_EffectStruct.m_PreYAxis, 0);
		float tmpDuration = m_EffectStruct.m_PreTime;
		if(m_currentEffects.gameObject.GetComponent<ParticleSystem>() != null){
			tmpDuration = m_currentEffects.gameObject.GetComponent<ParticleSystem>().duration;
		}
		setWaiting(tmpDuration);
	}
	protected override void middleStepExecution()
	{
		GameObject tmpSourceGameObject;
		// When no projectile is set, a default prefab is loaded from Resources, so unlike the
		// other steps this one never skips.
		if(m_EffectStruct.m_ProjectileEffect == null){
			tmpSourceGameObject = Resources.Load("Particles/Prefab/DefaultAttack") as GameObject;
		}
		else{
			tmpSourceGameObject = m_EffectStruct.m_ProjectileEffect;
		}
		m_currentEffects = Instantiate(tmpSourceGameObject) as GameObject;
		m_currentEffects.transform.parent = this.gameObject.transform;
		m_currentEffects.transform.localPosition = new Vector3(0, 0, 0);
		Vector3 startPosition = m_EffectStruct.startObject().gameObject.transform.position;
		Vector3 endPosition = m_EffectStruct.targetObject().gameObject.transform.position;
		// The path is start, midpoint, end: three points on one straight line.
		Vector3 middlePosition = startPosition + (endPosition-startPosition)/2;
		Vector3 fromMeToTarget = (endPosition-startPosition);
		fromMeToTarget/=Vector3.Distance(endPosition, startPosition);
		// The Y offset is added after the midpoint is computed and to all three points, so the
		// whole line is lifted evenly.
		startPosition.y += m_EffectStruct.m_ProjectileYAxis;
		endPosition.y += m_EffectStruct.m_ProjectileYAxis;
		middlePosition.y += m_EffectStruct.m_ProjectileYAxis;

		m_currentEffects.gameObject.transform.position = startPosition;
		List<Vector3> path = new List<Vector3>();
		path.Add(startPosition);
		path.Add(middlePosition);
		path.Add(endPosition);
		// easeInCirc speeds up toward the end. The time is the projectile time, and looktarget
		// turns the projectile to face the end point.
		Hashtable _arg = new Hashtable();
		_arg.Add("position", endPosition);
		_arg.Add("path", path.ToArray());
		_arg.Add("easetype", iTween.EaseType.easeInCirc);
		_arg.Add("time", m_EffectStruct.m_ProjectileTime);
		_arg.Add("oncomplete", "checkNextStep");
		_arg.Add("oncompletetarget", this.gameObject);
		_arg.Add("looktarget", endPosition);
		iTween.MoveTo(m_currentEffects.gameObject, _arg);
	}
	
	protected override void postStepExecution(){
		// Callback parameter 0 is parsed as an int damage and parameter 1 as a bool. int.Parse and
		// bool.Parse throw if the text is not in those forms.
		if( (m_EffectStruct.callBackParams()!=null)  && (m_EffectStruct.targetObject() != null)){
			string[] tmpCallBackParams = m_EffectStruct.callBackParams();
			int oldHp = m_EffectStruct.targetObject().getHP();
			
			//check if it killed the enemy.
			if(m_EffectStruct.targetObject().GetComponent<CardObjects>().Damage(int.Parse(tmpCallBackParams[0]), bool.Parse(tmpCallBackParams[1]))){
				// When Damage returns true, the caster's player gets an enemy kill.
				PlayerManager.getPlayer(m_EffectStruct.CasterId).increaseEnemyKillCount();
			}
			int newHp = m_EffectStruct.targetObject().getHP();
			// Separately, if HP goes from positive to zero or below (for example 5 to -3), the
			// start unit gets a kill.
			if(oldHp>0 && newHp<=0){
				m_EffectStruct.startObject().AddKillCount();
			}
		}
		// The impact uses the post-step prefab, Y offset and time.
		if(m_EffectStruct.m_PostEffect == null){
			checkNextStep();
			return;
		}
		m_currentEffects = Instantiate(m_EffectStruct.m_PostEffect) as GameObject;
		m_currentEffects.transform.parent = this.gameObject.transform;
		m_currentEffects.transform.localPosition = new Vector3(0, 0, 0);
		m_currentEffects.gameObject.transform.position = m_EffectStruct.targetObject().gameObject.transform.position;
		m_currentEffects.gameObject.transform.position += new Vector3(0, m_EffectStruct.m_PostYAxis, 0);
		float tmpDuration = m_EffectStruct.m_PostTime;
		if(m_currentEffects.gameObject.GetComponent<ParticleSystem>() != null){
			tmpDuration = m_currentEffects.gameObject.GetComponent<ParticleSystem>().duration;
		}
		setWaiting(tmpDuration);

	}

	/// <summary>
	/// This removes the attack object and every effect spawned under it.
	/// </summary>
	protected override void finishEffectsExecution(){
		DestroyImmediate(gameObject);
	}
}
