/*
 * Tracks the card's attack target from one update to the next. While the target stays the same,
 * new attacks are summed, and each full attackNum of them calls Trigger. Trigger swaps the
 * target's EftDmgMod for one with a lower value and a fresh duration timer, and keeps the old
 * visual. A target change calls UnTrigger, which clears the count and the running penalty and
 * removes the visuals, so the next target starts from zero.
 */
using UnityEngine;

/// <summary>
/// Weakens the current attack target after every attackNum hits on it. The penalty stacks down to
/// dmgCap until the target changes.
/// </summary>
public class AbilityCripple : BaseAbilityController
{
    public int attackNum = 1;
    /// <summary>
    /// Attacks counted on the current target; Trigger subtracts attackNum, so any surplus carries
    /// over.
    /// </summary>
    private int atkCount = 0;
    public int dmgPenalty = -1;
    public int dmgCap = -30;
    public float duration = 2;

    private CardObjects currTarget;
    private int currPenalty;
    private EftDmgMod effect;

    public AbilityCripple()
        : base()
    {
    }

    public void Awake()
    {
        currTarget = null;
        effect = null;
    }

    public void OnDestroy()
    {
        cardObject = null;
        effect = null;
    }
    // Update is called once per frame
    protected override void abilityUpdate()
    {
        if (currTarget != null)
        {
            if (currTarget == cardObject.GetAttackTarget())
            {
                // This is read only while the target is unchanged, so attacks made on an update
                // where the target switched are counted at the next read.
                atkCount += GetCoCounterValInt("atkCt");
                if (atkCount >= attackNum)
                {
                    Trigger();
                }
            }
            else
            {
                UnTrigger();
            }
        }

        currTarget = cardObject.GetAttackTarget();
    }

    void Trigger()
    {
        if (dmgPenalty < 0 || currPenalty < dmgCap)
        {
            // For example, with dmgPenalty -1 and dmgCap -30 the penalty goes 0, -1, -2 and stops
            // at -30.
            currPenalty = Mathf.Max(dmgCap, currPenalty + dmgPenalty);

            VisualEffectBase visE = null;
            if (effect != null)
            {
                if (currTarget.RemoveEffect(effect))
                {
                    // Rebuilds the penalty from the stored effect, down to dmgCap. For example, an
                    // effect at -2 with dmgPenalty -1 gives -3.
                    currPenalty = Mathf.Max(dmgCap, effect.dmgMod + dmgPenalty);
                }

                if (effect.visualEffect != null)
                {
                    visE = effect.visualEffect;
                }
            }
            if (visE == null)
            {
                m_targetEffectStruct.initEffects(cardObject, currTarget);
                visE = EffectsManager.addEffects(m_targetEffectStruct);
            }

            effect = new EftDmgMod(currPenalty);
            effect.useTimer = true;
            effect.timer = duration;
            effect.visualEffect = visE;
            currTarget.AddEffect(effect);
        }
        Debug.Log("crippletrigger " + currPenalty);
        atkCount -= attackNum;
        ++triggeredCount;
    }

    void UnTrigger()
    {
        if (effect != null)
        {
            effect.removeVisualEffects();
        }
        atkCount = 0;
        currPenalty = 0;
    }
}
