/*
 * Aura for friendly cards in range that gives each one two effects: a damage fraction bonus of
 * bonusDmgFrac and an attack speed bonus of bonusAtkSpd. Each effect has its own visual from this
 * card to the target, and addVirtualEffects does nothing here.
 */
using UnityEngine;

public class AuraLeadershipAura : BaseAuraController
{
    public float bonusDmgFrac = 0.15f;
    public int bonusAtkSpd = 15;
    public float deathStunDuration = 2.0f;

    public AuraLeadershipAura() : base()
    {
    }

    public void Awake()
    {
        targetFaction = TargetTypes.FRIENDLIES;
    }

    protected override BaseAuraEffectClass[] GenerateEffects()
    {
        BaseAuraEffectClass[] l = new BaseAuraEffectClass[2];
        l[0] = new AuraEftDmgPlusFrac(bonusDmgFrac);
        l[0].source = this;
        l[1] = new AuraEftAtkSpdPlus(bonusAtkSpd);
        l[1].source = this;
        return l;
    }

    protected override void showVirtualEffects(CardObjects target, BaseAuraEffectClass eft)
    {
        m_targetEffectStruct.initEffects(cardObject, target);
        eft.visualEffect = EffectsManager.addEffects(m_targetEffectStruct);
    }
    public override void addVirtualEffects(CardObjects fromObject, BaseAuraEffectClass eft)
    {
    }
}
