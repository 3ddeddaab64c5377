/*
 * Runs the same straight-line attack, named AttackLineStay_, but when it finishes, the object
 * stays in the scene instead of being destroyed.
 */
using UnityEngine;
public class VisualEffectStraightLineAttackStay : VisualEffectStraightLineAttack {
	protected override void nameThisObject(){
		name = "AttackLineStay_" + m_EffectStruct.startObject().getTileIndexForUnit() + "_" + m_EffectStruct.targetObject().getTileIndexForUnit();
	}
	
	protected override void finishEffectsExecution(){
	}
}
