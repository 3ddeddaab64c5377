/*
 * When the attack count exceeds attackNum, heals by healAmount the nearest same-faction card in
 * attack range, or the card itself, whatever its HP, and plays the effect on the card. Unlike
 * AbilityHeal, it raises no healCt counter.
 */
using UnityEngine;

public class AbilityHealingHands : BaseAbilityController
{
    public int attackNum = 4;
    public int healAmount = 5;

    int atkCount = 0;

    public AbilityHealingHands() : base()
    {
    }
	
	protected override void abilityUpdate()
    {
        atkCount += GetCoCounterValInt("atkCt");
        // The test is strict and the surplus is kept: with attackNum 4 the fifth attack heals and
        // leaves 1, so each later heal takes 4 more attacks.
        if (atkCount > attackNum)
        {
            Trigger();
        }
    }

    void Trigger()
    {
        CardObjects w = null;
        int dist = -1;
        CardObjects[] wList = CardManager.GetCardsInRange(cardObject, cardObject.getAttackRange());
        foreach (CardObjects a in wList)
        {
            if (a != cardObject && cardObject.GetFaction() == a.GetFaction())
            {
                int range = CardManager.GetRangeBetweenCards(cardObject, a);
                if (dist == -1 || range < dist)
                {
                    w = a;
                    dist = range;
                }
            }
        }
        if (w == null)
        {
            w = cardObject;
        }

        m_targetEffectStruct.initEffects(cardObject, cardObject);
        EffectsManager.addEffects(m_targetEffectStruct);

        w.Heal(healAmount);
        atkCount -= attackNum;
        ++triggeredCount;
    }
}
