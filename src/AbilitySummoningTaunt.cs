/*
 * On the first update after the card is ready, plays its self effect and makes every enemy card
 * that has attack damage above 0 and this card within its attack range target it, with a visual on
 * each.
 */
using UnityEngine;

public class AbilitySummoningTaunt : BaseAbilityController
{
    private bool triggerMe;
    
    public AbilitySummoningTaunt() : base()
    {
    }

    public void Awake()
    {
        triggerMe = true;
    }
	
    protected override void abilityUpdate()
    {
        if (triggerMe)
        {
            Trigger();
        }
    }

    void Trigger()
    {
        // The flag is cleared first so the taunt runs only once per card.
        triggerMe = false;
        CardObjects[] units = CardManager.GetCardsNotOfFaction(cardObject.GetFaction());

        m_EffectStruct.initEffects(cardObject, cardObject);
        EffectsManager.addEffects(m_EffectStruct);

        int dist;
        foreach (CardObjects co in units)
        {
            if (co.GetAttackDmg() > 0)
            {
                dist = CardManager.GetRangeBetweenCards(co, cardObject);
                if (dist <= co.getAttackRange())
                {
                    co.SetAttackTarget(cardObject);
                    m_targetEffectStruct.initEffects(cardObject, co);
                    EffectsManager.addEffects(m_targetEffectStruct);
                }
            }
        }
    }
}
