/*
 * Sets up a Berserker card: Awake calls init(-1), which falls back to unit id 3, copies ranges,
 * cooldown, category, name, unlock cost and object type from the unit data, then shows
 * cardTexture.
 */
using UnityEngine;

public class BerserkerCard : Card {

	// Use this for initialization
	void Awake () {
		init(-1);
	}
	
	public override void init(int cardId)
	{
		if(cardId == -1)
		{
			id = 3;
		}else{
			id = cardId;
		}
		
		unitData = UnitDataReader.GetUnit(id);
		if(unitData != null)
		{
			id = unitData.id;
			territoryRange = unitData.territoryRange;
			attackRange = unitData.attackRange;
			summonCD = unitData.summonCD;
			cardParentCategory = (Enum.card)unitData.type;
			this.gameObject.name = unitData.name;
			unlockCost = unitData.unlockCost;
			m_objectType = unitData.objectType;
		}
		
		//card properties
		cardGUITexture = gameObject.guiTexture;
		cardGUITexture.texture = cardTexture;
	}
}
