/*
 * Aura effect that adds spdMod to the card's attack speed modifier when applied and subtracts it
 * on removal, so the two cancel.
 */
using UnityEngine;

public class AuraEftAtkSpdPlus : BaseAuraEffectClass
{
    public int spdMod;

    public AuraEftAtkSpdPlus(int power)
    {
        spdMod = power;
        rating = power;
        eftName = "AuraAtkSpdPlus";
    }

    protected override void AddEffects()
    {
        co.TweakAtkSpdMod(spdMod);
    }

    protected override void RemoveEffects()
    {
        co.TweakAtkSpdMod(-spdMod);
    }
}
