/*
 * Tracks who controls a relic's tile and pays evolution points to that player. Awake marks the
 * object as OBJECT_RELIC and installs UpdateRelic, which Update runs each frame. CheckTileOwner
 * reads the tile's state and owner. While the tile is uncontested and owned, the owner gets
 * evoPoint points every evoPointInterval seconds.
 */
using UnityEngine;
//Should be inside PMan, but updates are handled by the card itself
public class RelicObject : CardObjects {
	protected Player currOwner;
	protected bool contested;
	protected float timeCounter;
	protected Tile tile;
	public int evoPoint = 1;
	public float evoPointInterval = 10f;
	protected int ownerFaction = -1;

	public void Awake () {
		territoryRange = -1;
		HPMax = 0;
		faction = -1;
		ownerFaction = -1;
		contested = false;
		m_objectType = (int)Enum.objectType.OBJECT_RELIC;
		updateDelegate = new UpdateDelegate(UpdateRelic);
	}

	public int GetCurrOwner()
	{
		return ownerFaction;
	}

	public bool GetContested()
	{
		return contested;
	}

	public bool isNeutral()
	{
		return ownerFaction == -1;
	}
	
	public bool IsAttackable()
	{
		return false;
	}

	public void Update()
	{
		if(updateDelegate != null)
			updateDelegate();
	}

	private void CheckTileOwner()
	{
		// The tile is looked up on the first update, after setTileIndexForUnit, and marked as
		// occupied.
		if(tile == null)
		{
			tile = HexGrid.GetTile(unitBelongedToTileIndex);
			tile.tileOccupied = true;
		}
		if(tile.tileState == (int)Enum.tileState.contested)
		{
			contested = true;
		}else{
			contested = false;
			if(ownerFaction != tile.GetOwner())
			{
				ownerFaction = tile.GetOwner();
				
				if(ownerFaction != -1)
				{
					currOwner = PlayerManager.getPlayer(ownerFaction);
					if(m_EffectStruct.m_Type != -1){
						m_EffectStruct.initEffects(this, this, null);
						EffectsManager.addEffects(m_EffectStruct);
					}
				}else{
					currOwner = null;
				}
				
				// A change of owner restarts the interval, so a new owner waits a full
				// evoPointInterval.
				timeCounter = 0f;
			}
		}
	}
	
	public override void StartAllActions()
	{
		updateDelegate = new UpdateDelegate(UpdateRelic);
	}
	public override void StopAllActions()
	{
		updateDelegate = null;
	}
	
	private void UpdateRelic()
	{
		CheckTileOwner();
		if(contested || ownerFaction == -1)
			return;

		timeCounter += Time.deltaTime;
		if(timeCounter >= evoPointInterval)
		{
			// Subtracting keeps the overshoot: 10.3 s against a 10 s interval leaves 0.3 s.
			timeCounter -= evoPointInterval;
			currOwner.AddEvoPoints(evoPoint);
		}
	}

	public void changeTexture() {
	}
}
