/*
 * Base for auras. At Start it records the tiles within range of the card's tile, and once the card
 * is ready it plays the self effect. On every update it gives each initialised unit on those tiles
 * that passes the faction filter a fresh set of effects from GenerateEffects, once per unit.
 * EffectRemoved drops a unit and an effect from the records, and destroying the aura removes every
 * effect it gave.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseAuraController : BaseAbilityController {

    public enum TargetTypes
    {
        ALL,
        FRIENDLIES,
        HOSTILES
    }

    public int range;
    public TargetTypes targetFaction = TargetTypes.ALL;

    protected List<Tile> tiles;
    protected List<CardObjects> affected;
    protected List<BaseAuraEffectClass> effects;

    /// <summary>
    /// Forgets the unit and the effect so that, while the unit is still on a covered tile, it is
    /// given a new set on a later update.
    /// </summary>
    public virtual void EffectRemoved(BaseAuraEffectClass eft, CardObjects co)
    {
        affected.Remove(co);
        effects.Remove(eft);
    }

    // Use this for initialization
    public new void Start () {
        base.Start();
        affected = new List<CardObjects>();
        tiles = new List<Tile>();
        effects = new List<BaseAuraEffectClass>();

        // The tile list is computed once here, so the aura covers the same tiles even if the card
        // moves.
        int[] terrs = new int[] { cardObject.getTileIndexForUnit() };
        terrs = Territory.GetTerritoriesInRange(terrs, range);
        foreach (int newTile in terrs)
        {
            tiles.Add(HexGrid.GetTile(newTile));
        }
    }
	
	// Update is called once per frame
	override protected void abilityUpdate () {
        foreach (Tile t in tiles)
        {
            CardObjects co = t.unitInTile;
            if (co != null && co.HasInit() && ValidFaction(co))
            {
                // Units already in affected are skipped, so effects are not stacked again on every
                // update.
                if (!affected.Contains(t.unitInTile))
                {
                    BaseAuraEffectClass[] l = GenerateEffects();
                    foreach (BaseAuraEffectClass eft in l)
                    {
                        Debug.Log("adding effect " + eft);
                        co.AddEffect(eft);
                        effects.Add(eft);
                        showVirtualEffects(co, eft);
                    }
                    affected.Add(t.unitInTile);
                }
            }
        }
    }

    virtual protected void showVirtualEffects(CardObjects target, BaseAuraEffectClass eft)
    {
        m_targetEffectStruct.initEffects(cardObject, target);
        eft.visualEffect = EffectsManager.addEffects(m_targetEffectStruct);
    }
    virtual public void addVirtualEffects(CardObjects fromObject, BaseAuraEffectClass eft)
    {
        if (fromObject != null)
        {
            m_targetEffectStruct.initEffects(fromObject, cardObject);
            eft.visualEffect = EffectsManager.addEffects(m_targetEffectStruct);
        }
    }

    virtual protected BaseAuraEffectClass[] GenerateEffects()
    {
        BaseAuraEffectClass[] ref1 = new BaseAuraEffectClass[1];
        ref1[0] = new BaseAuraEffectClass();
        ref1[0].source = this;
        return ref1;
    }

    private bool ValidFaction(CardObjects target)
    {
        switch (targetFaction)
        {
            case TargetTypes.FRIENDLIES:
                return target.GetFaction() == cardObject.GetFaction();
            case TargetTypes.HOSTILES:
                return target.GetFaction() != cardObject.GetFaction();
            // ALL and any other value accept every card.
            default:
                return true;
        }
    }
    
    override protected void checkCardObjectInit()
    {
        if (cardObject.HasInit())
        {
            updateDelegate = abilityUpdate;
            m_EffectStruct.initEffects(cardObject, cardObject);
            EffectsManager.addEffects(m_EffectStruct);
        }
    }

    void OnDestroy()
    {
        // The effects this aura gave go with it.
        foreach (BaseAuraEffectClass eft in effects.ToArray())
        {
            // The loop runs over a copy so the list can change while effects are being removed.
            eft.co.RemoveEffect(eft);
        }
    }
}
