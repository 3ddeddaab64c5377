using UnityEngine;

/// <summary>
/// The HQ card always loads unit 0, whatever id is passed.
/// </summary>
public class CardHQ : Card {

	// Use this for initialization
	void Awake () {
		init(-1);
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public override void init(int cardId)
	{
		// cardId is ignored here; Awake passes -1 but the HQ is fixed to id 0.
		id = 0;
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
		
		// Runs even when unit data is missing, so the card texture is always applied.
		cardGUITexture = gameObject.guiTexture;
		cardGUITexture.texture = cardTexture;
	}
	
}
