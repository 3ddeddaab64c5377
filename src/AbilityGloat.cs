/*
 * Each killNum kills add bonusDmg to a running damage bonus, replacing the card's EftDmgMod with
 * one for the new total and playing the self effect; dmgCap -1 means no cap.
 */
using UnityEngine;

public class AbilityGloat : BaseAbilityController
{
    public int killNum = 1;
    public int bonusDmg = 3;
    public int dmgCap = -1;

    private int killCount;
    private int currBonus = 0;
    private EftDmgMod effect;

    public AbilityGloat() : base()
    {
    }

    public void Awake()
    {
        effect = null;
    }

	protected override void abilityUpdate()
    {
        killCount += GetCoCounterValInt("killCt");
        if (killCount >= killNum)
        {
            Trigger();
        }
    }

    void Trigger()
    {
        // The cap is checked before adding, so bonusDmg 3 and dmgCap 5 give 3, then 6, then no
        // more.
        if (dmgCap == -1 || currBonus < dmgCap)
        {
            Debug.LogWarning("Gloat is triggered!");
            currBonus += bonusDmg;

            if (effect != null)
            {
                cardObject.RemoveEffect(effect);
            }
            effect = new EftDmgMod(currBonus);
            cardObject.AddEffect(effect);

            m_EffectStruct.initEffects(cardObject, cardObject);
            EffectsManager.addEffects(m_EffectStruct);
        }
        killCount -= killNum;
        ++triggeredCount;
    }
}
