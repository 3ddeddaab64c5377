/*
 * Whenever the card's raw attack counter differs from the value saved at the last trigger, slows
 * every enemy unit on tiles within aoeRange of the attack target's tile. Each target's existing
 * Slow timers are refreshed, and it gets one more stack, up to maxStack.
 */
using UnityEngine;

public class AbilityFearAttack : BaseAbilityController
{
    public int aoeRange = 2;
    public float slowVal = 0.2f;
    public float slowDuration = 3;
    public int maxStack = 5;
    public float duration = 2;
    public float dmgReducFrac = 1.0f;

    int prevAtkCount = 0;
    
    public AbilityFearAttack(): base()
    {
    }
	
	protected override void abilityUpdate()
    {
        // Raw values are compared, so several attacks within one update give a single trigger;
        // prevAtkCount starts at 0, so a nonzero counter at start triggers at once.
        if (prevAtkCount != GetCoCounterValIntRaw("atkCt"))
        {
            Trigger();
        }
    }

    void Trigger()
    {
        CardObjects co = null;
        Tile t;
        foreach (int tileNum in Territory.GetTerritoriesInRange(new int[] { GetCoCounterValIntRaw("attackTargetTile") }, aoeRange))
        {
            t = HexGrid.GetTile(tileNum);
            if (t != null)
            {
                co = t.unitInTile;
                if (co != null && co.GetFaction() != cardObject.GetFaction())
                {
                    DoTrigger(co);
                }
            }
        }

        prevAtkCount = GetCoCounterValIntRaw("atkCt");
        ++triggeredCount;
    }

    void DoTrigger(CardObjects target)
    {
        EftSlow eft;
        BaseEffectClass[] effs = target.GetAbilityEffectsByName("Slow");

        VisualEffectBase ve = null;
        // A new visual is spawned only for a target with no Slow yet; otherwise the new stack
        // shares the visual of the last existing stack.
        if (effs.Length == 0)
        {
            m_targetEffectStruct.initEffects(cardObject, target);
            ve = EffectsManager.addEffects(m_targetEffectStruct);
        }
        int stacks = 0;
        foreach (BaseEffectClass e in effs)
        {
            eft = (EftSlow)e;
            eft.timer = slowDuration;
            ve = eft.visualEffect;
            ++stacks;
        }
        // For example, with maxStack 5 a target already holding 5 stacks only has its timers
        // refreshed.
        if (stacks < maxStack)
        {
            eft = new EftSlow(slowVal);
            eft.timer = slowDuration;
            eft.useTimer = true;
            eft.visualEffect = ve;
            target.AddEffect(eft);
        }
    }
}
