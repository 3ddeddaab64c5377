/*
 * Scales the staying effect instead of fading it: scale = 0.2 + 0.8·|level|, capped at 1. Level 0
 * gives 0.2, and 0.5 gives 0.6.
 */
using UnityEngine;

public class VisualEffectStayOneTimeEffectGrow : VisualEffectStayOneTimeEffect {
	protected override void nameThisObject(){
		name = "OneTimeStayEffectGrow" + m_EffectStruct.startObject().getTileIndexForUnit() + "_" + m_EffectStruct.targetObject().getTileIndexForUnit();
	}
	public override void setLevel(float level){
		Debug.Log("level: "+level);
		float tmpLevel= 0.2f+0.8f*Mathf.Abs(level);
		if(tmpLevel>1.0f)
			tmpLevel = 1.0f;
		Vector3 scale = new Vector3(tmpLevel, tmpLevel, tmpLevel);
		iTween.ScaleTo(m_currentEffects, scale, 0.0f);
	}
}
