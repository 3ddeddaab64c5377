/*
 * Plain XmlSerializer classes for an <AIData> document: each <AIType> child becomes one AITypes
 * entry, whose fields are numbers, intervals, differenceSelection groups of intervals and
 * UnitSelection blocks of sixteen ints. The classes hold data only and do no checking. Public
 * fields with no attribute map to child elements named exactly as the field. An element that is
 * missing leaves its field at the default of 0 or null.
 */
using System.Xml.Serialization;

[XmlRoot("AIData")]
public class AIData{
	/// <summary>
	/// Because the array carries XmlElement, the &lt;AIType&gt; elements sit directly under
	/// &lt;AIData&gt; with no wrapping element.
	/// </summary>
	[XmlElement("AIType")]
	public AITypes[] m_types;
}
public class AITypes
{
	/// <summary>
	/// Read from an attribute of &lt;AIType&gt;, not from a child element, so it is written as
	/// type_name="..." on the element itself.
	/// </summary>
	[XmlAttribute]
	public string type_name;
	public int		owIsImprover;
	public int		eyIsImprover;
	public int		owIsGenerator;
	public int		eyIsGenerator;
	public differenceSelection eyCheckOwGeneratorDist;
	public differenceSelection eyCheckEyGeneratorDist;
	public differenceSelection eyCheckOwGeneratorDistGenPoint;
	public differenceSelection owCheckOwGeneratorDist;
	public differenceSelection owCheckEyGeneratorDist;
	public differenceSelection owCheckOwGeneratorDistGenPoint;
	public differenceSelection eylorehubDist;
	public differenceSelection owlorehubDist;
	public interval		owLowHp;
	public interval		eyLowHp;
	public differenceSelection eyNearestTerriDist;
	public differenceSelection owNearestTerriDist;
	public int		owHasRelic;
	public int		eyHasRelic;
	public int		relicContested;
	public int		relicNeutral;
	public differenceSelection owHasRelicEyTerriDist;
	public differenceSelection owHasRelicOwUnitDist;
	public differenceSelection eyHasRelicOwTerriDist;
	public differenceSelection eyHasRelicEyUnitDist;
	public differenceSelection relicContestedOwUnitDist;
	public differenceSelection relicContestedEyUnitDist;
	public differenceSelection relicNeutralOwTerriDist;
	public differenceSelection relicNeutralEyTerriDist;
	public differenceSelection owCheckOwOrContestedRelicDist;
	public differenceSelection owCheckEyOrNeutralRelicDist;
	public differenceSelection eyCheckOwOrContestedRelicDist;
	public differenceSelection eyCheckEyOrNeutralRelicDist;
	public int		owTargetEnemyPrv;
	public int		owHasLoreHub;
	public int		eyHasLoreHub;
	public int		owCheckOwUnitIsAttacked;
	public int			owUnitAttacking;
	public int		eyCheckOwUnitIsAttacked;
	public int			eyUnitAttacking;
	public int		eyTilePRV;
	public differenceSelection
					waitTime;
	public float	waitTimeVariation;
	public UnitSelection noUnitTileModifier;
	public UnitSelection owGenPModifier;
	public UnitSelection owGenDModifier;
	
	public UnitSelection eyGenUAModifier;
	public UnitSelection eyGenNUAModifier;
	public UnitSelection eyUnitNAModifier;
	public UnitSelection eyUnitAModifier;
	
	public UnitSelection owUnitNUAModifier;
	public UnitSelection owUnitUAModifier;
	
	
	public UnitSelection LoreHubNOModifier;
	public UnitSelection LoreHubOModifier;
	
	public UnitSelection RelicNOModifier;
	public UnitSelection RelicOModifier;

}

public class UnitSelection
{
	//Ru=RuleUnitModifier, Ha=NoUnitTileModifier, Tu=Enemy Tower Modifier, Te=Anylonic Surrounding Enemy Tile
	public int RuC;
	public int RuD;
	public int RuS;
	public int RuI;
	
	public int HaC;
	public int HaD;
	public int HaS;
	public int HaI;
	
	public int TuC;
	public int TuD;
	public int TuS;
	public int TuI;
	
	public int TeC;
	public int TeD;
	public int TeS;
	public int TeI;
}

/// <summary>
/// Three intervals, each its own child element (shortest, middle, longest), plus defaultValue;
/// nothing here orders them or checks that they do not overlap.
/// </summary>
public class differenceSelection
{
	public interval shortest;
	public interval middle;
	public interval longest;
	public float defaultValue;
}
/// <summary>
/// Nothing here checks that minInterval is at most maxInterval; both bounds and givenValue are
/// taken as written in the XML.
/// </summary>
public class interval
{
	public int minInterval;
	public int maxInterval;
	public float givenValue;
}
