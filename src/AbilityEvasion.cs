/*
 * Each time the hits received since the last trigger exceed attackNum, plays the self effect and
 * adds dodgeCount to the card's dodges, keeping the surplus.
 */
using UnityEngine;

public class AbilityEvasion : BaseAbilityController
{
    public int attackNum = 3;
    public int dodgeCount = 1;

    private int atkCount = 0;

    public AbilityEvasion() : base()
    {
    }
	
	protected override void abilityUpdate()
    {
        atkCount += GetCoCounterValInt("atkedCt");
        // The test is strict: with attackNum 3 the fourth hit triggers and leaves 1, so later
        // triggers come every 3 hits.
        if (atkCount > attackNum)
        {
            Trigger();
        }
    }

    void Trigger()
    {
        m_EffectStruct.initEffects(cardObject, cardObject);
        EffectsManager.addEffects(m_EffectStruct);

        cardObject.dodgeCount += dodgeCount;
        atkCount -= attackNum;
        ++triggeredCount;
    }
}
