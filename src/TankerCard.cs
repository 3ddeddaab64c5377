using UnityEngine;

/// <summary>
/// Tanker card; -1 selects its default unit id 5.
/// </summary>
public class TankerCard : Card {
	// Use this for initialization
	void Awake () {
		init(-1);
	}
	
	public override void init(int cardId)
	{
		// -1 means use this card's default id; any other value is loaded as given.
		if(cardId == -1) id = 5;
		else id = cardId;
		
		unitData = UnitDataReader.GetUnit( id );
		
		if(unitData != null) {
			id = unitData.id;
			territoryRange = unitData.territoryRange; 								//set global
			attackRange = unitData.attackRange; 									//set global
			summonCD = unitData.summonCD; 											//set global
			cardParentCategory = (Enum.card)unitData.type; 							//set global
			gameObject.name = unitData.name;										//set global
			unlockCost = unitData.unlockCost;										//set global
			m_objectType = unitData.objectType;										//set global
		}
		
		// Applied whether or not unit data was found.
		cardGUITexture = gameObject.guiTexture;
		cardGUITexture.texture = cardTexture;
	}
}
