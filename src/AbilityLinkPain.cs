/*
 * On each update in which the card was hit, passes a share of the damage taken since the previous
 * such update to every other card in territory range, through the target effect struct.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityLinkPain : BaseAbilityController
{
    public int type;
    public float splashFrac = 0.01f;
    public int targetFaction;

    private int damage = 0;

    public AbilityLinkPain() : base()
    {
    }

    public void Awake()
    {
        damage = 0;
    }

    protected override void abilityUpdate()
    {
        if (GetCoCounterValInt("atkedCt") > 0)
        {
            // For example, 120 damage with splashFrac 0.01 rounds to 1 per target.
            damage = GetCoCounterValInt("atkedAmt");
            Trigger();
        }
    }

    void Trigger()
    {
        List<CardObjects> list = new List<CardObjects>(CardManager.GetCardsInRange(cardObject, cardObject.getTerritoryRange()));
        
        list.Remove(cardObject);
        bool addDmg;

        for (int i = 0; i < list.Count; i++)
        {
            addDmg = true;
            // targetFaction 0 keeps only other factions, 1 keeps only the card's own faction, and
            // any other value keeps all.
            switch (targetFaction)
            {
                case 0:
                    addDmg = addDmg && list[i].GetFaction() != cardObject.GetFaction();
                    break;
                case 1:
                    addDmg = addDmg && list[i].GetFaction() == cardObject.GetFaction();
                    break;
            }
            // type 0 skips cards with the same card code as this one; other values apply no such
            // filter.
            switch (type)
            {
                case 0:
                    addDmg = addDmg && list[i].GetCardCode() != cardObject.GetCardCode();
                    break;
            }
            if(addDmg)
            {
                // The splashFrac share of the amount reaches the target as the effect's first parameter.
                m_targetEffectStruct.initEffects(cardObject, list[i], new string[] { Mathf.RoundToInt(damage * splashFrac).ToString(), "false" });
                EffectsManager.addEffects(m_targetEffectStruct);
            }
        }
        damage = 0;
        ++triggeredCount;
    }

}
