/*
 * While any tile around the card is neutral or owned by another faction, gives the card an attack
 * speed fraction of atkSpdMod/100 and a damage reduction of damageReduced. When all tiles are the
 * card's own, it removes both. Effects change only when that state flips, which isTriggered
 * tracks.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityProximityShy : BaseAbilityController {

    public int damageReduced = 2;
    public int atkSpdMod = 50;

    private bool isTriggered;
    private Tile[] tiles;

    protected EftAtkSpdFrac effect;
    protected EftDmgRedMod dmgRedEft;

    public AbilityProximityShy() : base()
    {
	}

    public void Awake()
    {
        tiles = null;
        isTriggered = false;
    }
	
	protected override void abilityUpdate()
    {
        // The tile set is built once, on the first update, from the card's tile at that time;
        // later moves do not change it.
        if(tiles == null)
        {
            getTiles();
        }
        bool newTriggerState = false;
        foreach (Tile t in tiles)
        {
            // One such tile is enough.
            if(t.tileState == (int)Enum.tileState.neutral || t.tileOwner != cardObject.GetFaction())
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
        Debug.Log("ProximityShy Triggered!! ");
        // Earlier effects are removed first so only one pair is ever on the card; for example,
        // atkSpdMod 50 gives a fraction of 0.5.
        if (effect != null)
        {
            cardObject.RemoveEffect(effect);
        }
        if (dmgRedEft != null)
        {
            cardObject.RemoveEffect(dmgRedEft);
        }
        effect = new EftAtkSpdFrac(atkSpdMod / 100f);
        cardObject.AddEffect(effect);
        dmgRedEft = new EftDmgRedMod(damageReduced);
        cardObject.AddEffect(dmgRedEft);
        isTriggered = true;
    }
    void UnTrigger()
    {
        Debug.Log("ProximityShy UnTriggered!! ");
        if (effect != null)
        {
            cardObject.RemoveEffect(effect);
        }
        if (dmgRedEft != null)
        {
            cardObject.RemoveEffect(dmgRedEft);
        }
        isTriggered = false;
    }
}
