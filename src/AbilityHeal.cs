/*
 * Every cooldown seconds, heals by healAmount the nearest same-faction card in attack range, or
 * the card itself if there is none, when that card is below full HP, and adds one to this card's
 * healCt counter.
 */
using UnityEngine;

public class AbilityHeal : BaseAbilityController
{
    public int healAmount = 5;
    public float cooldown = 2;
    
    private float cdCounter;

    public AbilityHeal() : base()
    {
    }
	
	protected override void abilityUpdate()
    {
        cdCounter -= Time.deltaTime;
        if (cdCounter <= 0)
        {
            // cdCounter starts at 0, so the first heal happens on the first update; Trigger
            // restarts the cooldown even when nothing was healed.
            cdCounter = 0;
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
                // The strict less-than keeps the first card found at the shortest range.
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
        if (w.getHP() < w.GetHPMax())
        {
            m_targetEffectStruct.initEffects(cardObject, cardObject);
            EffectsManager.addEffects(m_targetEffectStruct);
            w.Heal(healAmount);
            cardObject.AddCounterValue("healCt", 1);
        }
        cdCounter = cooldown;
        ++triggeredCount;
    }
}
