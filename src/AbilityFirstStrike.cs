/*
 * Once, when the previous tile's owner is another faction and its state is not neutral, adds an
 * EftDmgModFrac of dmgFrac to the card and plays a self visual. After atkNum attacks have been
 * counted, it removes the effect again.
 */
using UnityEngine;

public class AbilityFirstStrike : BaseAbilityController
{
    public float dmgFrac = 0.5f;
    public int atkNum = 1;

    private int atkCount = 0;
    private EftDmgModFrac effect;
    private int lastTriggerCt;

    public AbilityFirstStrike() : base()
    {
    }

    public void Awake()
    {
        effect = null;
        lastTriggerCt = 0;
    }
    public void OnDestroy()
    {
        if (effect != null)
        {
            cardObject.RemoveEffect(effect);
        }
        effect = null;
    }

    protected override void abilityUpdate()
    {
        // This requires triggeredCount 0, so it can fire only once per card.
        if (triggeredCount == 0
            && GetCoCounterValIntRaw("prevTileOwner") != cardObject.GetFaction() 
            && GetCoCounterValIntRaw("prevTileState") != (int)Enum.tileState.neutral)
        {
            Trigger();
        }
        else if(triggeredCount != lastTriggerCt)
        {
            atkCount += GetCoCounterValInt("atkCt");
            if (atkCount >= atkNum)
            {
                UnTrigger();
            }
        }
    }

    void Trigger()
    {
        Debug.Log("FirstStrike Triggered!! ");
        atkCount = 0;
        if (effect != null)
        {
            cardObject.RemoveEffect(effect);
        }
        effect = new EftDmgModFrac(dmgFrac);
        cardObject.AddEffect(effect);

        m_targetEffectStruct.initEffects(cardObject, cardObject);
        EffectsManager.addEffects(m_targetEffectStruct);

        ++triggeredCount;
    }

    void UnTrigger()
    {
        if (effect != null)
        {
            cardObject.RemoveEffect(effect);
        }
        lastTriggerCt = triggeredCount;
        Debug.Log("FirstStrike untrigger ");
    }
}
