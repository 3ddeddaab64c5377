/*
 * Plays up to three effect prefabs in turn at the target: pre, projectile, then post. Each one is
 * placed at the target's position, raised by the Y offset for its step. A step with no prefab goes
 * straight to checkNextStep. Otherwise the step calls setWaiting with its configured time, or with
 * the particle system's duration when the prefab has one. The finish step destroys the effect
 * object.
 */
using UnityEngine;

public class VisualEffectOneTimeEffect : VisualEffectBase {
	protected override void nameThisObject(){
		// The name joins the start and target tile indexes; tiles 3 and 7 give OneTimeEffect3_7.
		name = "OneTimeEffect" + m_EffectStruct.startObject().getTileIndexForUnit() + "_" + m_EffectStruct.targetObject().getTileIndexForUnit();
	}
	
	protected override void preStepExecution(){
		if(m_EffectStruct.m_PreEffect == null){
			checkNextStep();
			return;
		}
		m_currentEffects = Instantiate(m_EffectStruct.m_PreEffect) as GameObject;
		m_currentEffects.transform.parent = this.gameObject.transform;
		m_currentEffects.transform.localPosition = new Vector3(0, 0, 0);
		// The world position set here replaces the zeroed local position, so the effect sits at
		// the target and not at this object.
		m_currentEffects.gameObject.transform.position = m_EffectStruct.targetObject().gameObject.transform.position;
		m_currentEffects.gameObject.transform.position += new Vector3(0, m_EffectStruct.m_PreYAxis, 0);
		float tmpDuration = m_EffectStruct.m_PreTime;
		// A particle system's duration takes precedence over the configured time.
		if(m_currentEffects.gameObject.GetComponent<ParticleSystem>() != null){
			tmpDuration = m_currentEffects.gameObject.GetComponent<ParticleSystem>().duration;
		}
		setWaiting(tmpDuration);
	}
	protected override void middleStepExecution(){
		if(m_EffectStruct.m_ProjectileEffect == null){
			checkNextStep();
			return;
		}
		m_currentEffects = Instantiate(m_EffectStruct.m_ProjectileEffect) as GameObject;
		m_currentEffects.transform.parent = this.gameObject.transform;
		m_currentEffects.transform.localPosition = new Vector3(0, 0, 0);
		// The projectile step does not travel; like the others, it spawns at the target.
		m_currentEffects.gameObject.transform.position = m_EffectStruct.targetObject().gameObject.transform.position;
		m_currentEffects.gameObject.transform.position += new Vector3(0, m_EffectStruct.m_ProjectileYAxis, 0);
		float tmpDuration = m_EffectStruct.m_ProjectileTime;
		if(m_currentEffects.gameObject.GetComponent<ParticleSystem>() != null){
			tmpDuration = m_currentEffects.gameObject.GetComponent<ParticleSystem>().duration;
		}
		setWaiting(tmpDuration);
	}
	protected override void postStepExecution(){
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
	
	
	protected override void finishEffectsExecution(){
		// Destroying this object also removes the effects spawned under it.
		DestroyImmediate(gameObject);
	}
	

}
