/*
 * XmlSerializer classes for a <QuickPlayMapData> document: each <QuickPlayMap> under the root
 * becomes one QuickPlayType, which reuses differenceSelection, AISet, MissionObject and
 * GeneratorSet.
 */
using System.Xml.Serialization;

[XmlRoot("QuickPlayMapData")]
public class QuickPlayMapData{
	[XmlElement("QuickPlayMap")]
	public QuickPlayType[] m_types;
}

public class QuickPlayType{
	public int mapId;
	public string mapName;
	public string mapDescription;
	public string mapShownName;
	public string mapBgName;
    public string mapBGMName;
	public string mapPictureName;
	public float mapBestTime;
	public float mapBestTimeMultipler;
	public differenceSelection mapScoreStarBonus;
	public AISet[] mapAITypes;
	public MissionObject[] missionObjects;
	public GeneratorSet[] mapGeneratorSet;
}
