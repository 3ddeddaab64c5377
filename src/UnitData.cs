/*
 * XmlSerializer classes for a <UnitData> document: each <Unit> under the root becomes one Unit
 * record of stats, with every field read from a child element of the same name.
 */
using System.Xml.Serialization;

[XmlRoot("UnitData")]
public class UnitData{

	[XmlElement("Unit")]
	public Unit[] units;
}

public class Unit{
	public string name;
	public string nameShown;
	public string description;
	public int territoryRange;
	public int sightRange;
	public int attackRange;
	public int id;
	public int attackDmg;
	public int HPMax;
	public float attackSpeed;
	public int territorySuperiority;
	public int summonCD;
	public float summonPrepareTime;
	public int nextTier;
	public int parentId;
	public int type;
	public int tier;
	public int unlockCost;
	public int objectType;
}
