/*
 * Each attackedNum hits received plays the self effect and deals damage to every enemy card in
 * territory range, crediting kills to this card and to its owner's enemy kill count.
 */
using UnityEngine;

public class AbilityRagingRoar : BaseAbilityController
{
    public int attackedNum = 5;
    public int damage = 10;

    private int attackedCounter;

    public AbilityRagingRoar() : base()
    {
    }

	public void Awake()
    {
        attackedCounter = 0;
    }

    protected override void abilityUpdate()
    {
        attackedCounter += GetCoCounterValInt("atkedCt");
        if (attackedCounter >= attackedNum)
        {
            Trigger();
        }
    }

    void Trigger()
    {
        CardObjects[] objs;
        Debug.Log("ragingroar trigger");

        m_EffectStruct.initEffects(cardObject, cardObject);
        EffectsManager.addEffects(m_EffectStruct);

        objs = CardManager.GetCardsInRange(cardObject, cardObject.getTerritoryRange());
        for (int i = 0, length = objs.Length; i < length; ++i)
        {
            if (objs[i].GetFaction() != cardObject.GetFaction())
            {
                // Damage returns whether the hit killed the target.
                bool kill = objs[i].Damage(damage);
                if (kill)
                {
                    cardObject.AddKillCount();
                    PlayerManager.getPlayer(cardObject.GetFaction()).increaseEnemyKillCount();
                }
            }
        }
        // The surplus carries over: with attackedNum 5, 12 hits in one update trigger once and
        // leave 7, which triggers again on the next update.
        attackedCounter -= attackedNum;
        ++triggeredCount;
    }
}
