/*
 * Runs the same pre, projectile and post steps as the one-time effect, but the post effect stays.
 * Once postStepExecution spawns the post prefab, it calls neither setWaiting nor checkNextStep,
 * and finishEffectsExecution destroys nothing. The spawned effect is left in place under this
 * object. setLevel then controls that effect's opacity.
 */
using UnityEngine;

public class VisualEffectStayOneTimeEffect : VisualEffectBase {
	protected override void nameThisObject(){
		name = "OneTimeStayEffect" + m_EffectStruct.startObject().getTileIndexForUnit() + "_" + m_EffectStruct.targetObject().getTileIndexForUnit();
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
	
	protected override void middleStepExecution(){
		if(m_EffectStruct.m_ProjectileEffect == null){
			checkNextStep();
			return;
		}
		m_currentEffects = Instantiate(m_EffectStruct.m_ProjectileEffect) as GameObject;
		m_currentEffects.transform.parent = this.gameObject.transform;
		m_currentEffects.transform.localPosition = new Vector3(0, 0, 0);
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
		// There is no wait or step advance here, so the post effect stays.
		m_currentEffects.gameObject.transform.position += new Vector3(0, m_EffectStruct.m_PostYAxis, 0);

	}
	
	
	/// <summary>
	/// This does nothing, so the object and its effect remain in the scene.
	/// </summary>
	protected override void finishEffectsExecution(){
	}
	/// <summary>
	/// The level's absolute value, capped at 1, becomes the alpha, faded in zero time. For example,
	/// -0.4 gives 0.4 and 2.5 gives 1. Nothing happens if no effect has been spawned.
	/// </summary>
	public override void setLevel(float level){
		if(m_currentEffects){
			float tmpLevel=1*Mathf.Abs(level);
			if(tmpLevel>1.0f)
				tmpLevel = 1.0f;
			iTween.FadeTo(m_currentEffects, tmpLevel, 0.0f);
		}
	}
}
