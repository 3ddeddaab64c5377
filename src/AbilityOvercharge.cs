/*
 * Counts increases in the triggerCounterName counter, healCt by default, and shows the progress as
 * the level of an aura visual on the card. Reaching triggerCount gives every same-faction card in
 * attack range a timed EftDmgModFrac of dmgReducFrac with a target visual. It also plays the self
 * effect if the card is in that list, then resets the count to 0.
 */
using UnityEngine;

public class AbilityOvercharge : BaseAbilityController
{
    public int triggerCount = 5;
    public string triggerCounterName = "healCt";
    public float duration = 2;
    public float dmgReducFrac = 1.0f;

    public EffectStruct m_auraStruct;

    private int healCount = 0;
    private VisualEffectBase auraVE;

    public AbilityOvercharge(): base()
    {
    }

    protected override void abilityUpdate()
    {
        healCount += GetCoCounterValInt(triggerCounterName);
        // For example, a count of 3 out of 5 gives level 0.6.
        auraVE.setLevel((float)healCount / (float)triggerCount);
        if (healCount >= triggerCount)
        {
            Trigger();
        }
    }

    protected override void init()
    {
        base.init();
        m_auraStruct.init(cardObject.gameObject);
    }

    void Trigger()
    {
        EftDmgModFrac eft;
        CardObjects w = null;
        int dist = -1;
        CardObjects[] wList = CardManager.GetCardsInRange(cardObject, cardObject.getAttackRange());
        foreach (CardObjects a in wList)
        {
            if (a.GetFaction() == cardObject.GetFaction())
            {
                eft = new EftDmgModFrac(dmgReducFrac);
                eft.useTimer = true;
                eft.timer = duration;
                a.AddEffect(eft);

                m_targetEffectStruct.initEffects(cardObject, a);
                EffectsManager.addEffects(m_targetEffectStruct);
            }

            if (a == cardObject)
            {
                m_EffectStruct.initEffects(cardObject, cardObject);
                EffectsManager.addEffects(m_EffectStruct);
            }
        }
        // The count is reset rather than reduced, so any count beyond triggerCount is dropped.
        healCount = 0;
        ++triggeredCount;
    }

    protected override void checkCardObjectInit()
    {
        // The aura visual is created here, before abilityUpdate is installed, because
        // abilityUpdate sets its level on every update.
        if (cardObject.HasInit())
        {
            updateDelegate = abilityUpdate;
            m_auraStruct.initEffects(cardObject, cardObject);
            auraVE = EffectsManager.addEffects(m_auraStruct);
            auraVE.setLevel((float)healCount / (float)triggerCount);
        }
    }
}
