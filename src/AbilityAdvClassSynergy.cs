/*
 * Once per card, when the sameCardAsPrev counter has risen by at least numCards since the previous
 * read, adds time (by default -2) to the owning player's hand cooldown.
 */
using UnityEngine;

public class AbilityAdvClassSynergy : BaseAbilityController
{
    public float time = -2;
    public int numCards = 2;

    public AbilityAdvClassSynergy(): base()
    {
    }
	
	protected override void abilityUpdate()
    {
        if (triggeredCount == 0)
        {
            if (GetCoCounterValInt("sameCardAsPrev") >= numCards)
            {
                Trigger();
            }
        }
    }

    void Trigger()
    {
        Debug.Log("AbilityAdvClassSynergy triggered!");
        PlayerManager.getPlayer(cardObject.GetFaction()).getHand().AddHandCooldownTime(time);
        ++triggeredCount;
    }
}
