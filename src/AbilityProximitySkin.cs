/*
 * While any tile around the card is neutral or held by another faction, gives the card an
 * EftDmgRedMod of damageReduced with a visual, and removes it when every tile is the card's own.
 * It acts only when that state flips, which isTriggered tracks.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityProximitySkin : BaseAbilityController {

    public int damageReduced = 2;

    private bool isTriggered;
    private Tile[] tiles;

    protected EftDmgRedMod effect;

    public AbilityProximitySkin() : base()
    {
	}

    public void Awake()
    {
        tiles = null;
        isTriggered = false;
    }
	
	protected override void abilityUpdate()
    {
        // Tiles are gathered once, on the first update, from the card's tile at that time, and are
        // not refreshed if the card moves.
        if(tiles == null)
        {
            getTiles();
        }
        bool newTriggerState = false;
        foreach (Tile t in tiles)
        {
            // A single neutral or foreign tile is enough.
            if (t.tileState == (int)Enum.tileState.neutral || t.tileOwner != cardObject.GetFaction())
            {
                newTriggerState = true;
            }
        }

        if (newTriggerState && !isTriggered)
        {
            Trigger();
        }
        else if (!newTriggerState && isTriggered)
        {
            UnTrigger();
        }
    }

    void getTiles()
    {
        List<Tile> l = new List<Tile>();
        foreach (int tileNum in Territory.GetTerritoriesInRange(new int[] { cardObject.getTileIndexForUnit() }, cardObject.getTerritoryRange()))
        {
            l.Add(HexGrid.GetTile(tileNum));
        }
        tiles = l.ToArray();
    }

    void Trigger()
    {
        Debug.Log("ProximitySkin Triggered!! ");
        VisualEffectBase visE = null;
        // The previous effect is removed before a new one is added, and its visual is reused if it
        // still has one; otherwise a new one is spawned.
        if (effect != null)
        {
            cardObject.RemoveEffect(effect);
            visE = effect.visualEffect;
        }
        if (visE == null)
        {
            m_targetEffectStruct.initEffects(cardObject, cardObject);
            visE = EffectsManager.addEffects(m_targetEffectStruct);
        }
        effect = new EftDmgRedMod(damageReduced);
        effect.visualEffect = visE;
        cardObject.AddEffect(effect);
        isTriggered = true;
    }
    void UnTrigger()
    {
        Debug.Log("ProximitySkin UnTriggered!! ");
        if (effect != null)
        {
            cardObject.RemoveEffect(effect);
            effect.removeVisualEffects();
        }
        isTriggered = false;
    }
}
