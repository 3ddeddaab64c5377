/*
 * Aura for friendly cards in range that gives each an AuraEftChannelPainFrac of 1 minus
 * damageFractionAbsorbed, which is 0.2 with the default 0.8. No visual is shown when the effect is
 * applied; addVirtualEffects instead draws one from the given card to this one, and skips it when
 * either card is null.
 */
using UnityEngine;

public class AuraChannelPain : BaseAuraController
{
    public float damageFractionAbsorbed = 0.8f;

    public AuraChannelPain() : base()
    {
    }

    public void Awake()
    {
        targetFaction = TargetTypes.FRIENDLIES;
    }

    protected override BaseAuraEffectClass[] GenerateEffects()
    {
        BaseAuraEffectClass[] l = new BaseAuraEffectClass[1];
        l[0] = new AuraEftChannelPainFrac(1.0f-damageFractionAbsorbed);
        l[0].source = this;
        return l;
    }

    protected override void showVirtualEffects(CardObjects target, BaseAuraEffectClass eft)
    {
    }
    public override void addVirtualEffects(CardObjects fromObject, BaseAuraEffectClass eft)
    {
        if (fromObject != null && cardObject != null)
        {
            m_targetEffectStruct.initEffects(fromObject, cardObject);
            eft.visualEffect = EffectsManager.addEffects(m_targetEffectStruct);
        }
    }
}
