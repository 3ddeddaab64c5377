/*
 * Builds a damage bonus on the card while it keeps attacking one target: each attackNum attacks
 * add bonusDmg, up to dmgCap, where -1 means no cap. Switching targets cuts the bonus by
 * changeTargetPenaltyFraction, and frenzyResetTime seconds without an unchanged target clears it.
 * Each change replaces the card's EftDmgMod with one carrying the new total.
 */
using UnityEngine;

public class AbilityFrenzy : BaseAbilityController {

    public int attackNum = 1;
    public int bonusDmg = 1;
    public int dmgCap = -1;

    private int atkCount=0;
    public float changeTargetPenaltyFraction = 0.5f;
    public float frenzyResetTime = 3;

    private CardObjects currTarget;
    private int currBonus;
    private float frenzyResetCD;
    private EftDmgMod effect;

    public AbilityFrenzy() : base()
    {
    }

    public void Awake()
    {
        currTarget = null;
        effect = null;
    }

    public void OnDestroy()
    {
        UnTrigger(1);
        cardObject = null;
    }

    protected override void abilityUpdate()
    {
        if (currTarget != null)
        {
            if (currTarget == cardObject.GetAttackTarget())
            {
                // The reset countdown is refilled on every update with the same target, so it only
                // runs out once the target has been changing or absent for frenzyResetTime.
                frenzyResetCD = frenzyResetTime;
                atkCount += GetCoCounterValInt("atkCt");
                if (atkCount >= attackNum)
                {
                    Trigger();
                }
            }
            else
            {
                UnTrigger(changeTargetPenaltyFraction);
            }
        }

        currTarget = cardObject.GetAttackTarget();
        frenzyResetCD -= Time.deltaTime;
        if (frenzyResetCD <= 0)
        {
            frenzyResetCD = frenzyResetTime;
            if (currBonus != 0)
            {
                UnTrigger(1f);
            }
        }
    }

    void Trigger()
    {
        // The cap is checked before adding, so with bonusDmg 2 and dmgCap 5 the bonus goes 2, 4, 6
        // and then stays.
        if (dmgCap == -1 || currBonus < dmgCap)
        {
            currBonus += bonusDmg;
            VisualEffectBase visE = null;
            if (effect != null)
            {
                visE = effect.visualEffect;
                cardObject.RemoveEffect(effect);
                visE = effect.visualEffect;
            }
            if (visE == null)
            {
                m_targetEffectStruct.initEffects(cardObject, cardObject);
                visE = EffectsManager.addEffects(m_targetEffectStruct);
            }

            effect = new EftDmgMod(currBonus);

            effect.visualEffect = visE;

            if (effect.visualEffect)
            {
                effect.visualEffect.setLevel((float)currBonus / (float)dmgCap);
            }

            cardObject.AddEffect(effect);
        }
        atkCount -= attackNum;
        ++triggeredCount;
    }
    void UnTrigger(float frac)
    {
        atkCount = 0;
        // The reduction is rounded up: a bonus of 3 with frac 0.5 loses 2 and keeps 1, and frac 1
        // clears it.
        int dmgReduc = Mathf.CeilToInt(currBonus * frac);
        currBonus -= dmgReduc;
        if (effect != null)
        {
            effect.removeVisualEffects();
            cardObject.RemoveEffect(effect);
        }
        // A remaining bonus gets a new effect and a newly spawned visual, with its level set to
        // currBonus over dmgCap.
        if (currBonus != 0)
        {
            effect = new EftDmgMod(currBonus);
            m_targetEffectStruct.initEffects(cardObject, cardObject);
            effect.visualEffect = EffectsManager.addEffects(m_targetEffectStruct);
            if (effect.visualEffect)
            {
                effect.visualEffect.setLevel((float)currBonus / (float)dmgCap);
            }
            cardObject.AddEffect(effect);
        }
    }
}
