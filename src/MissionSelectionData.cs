/*
 * XmlSerializer classes for a <MissionSelectionData> document, with one MissionType per
 * <MissionType> element directly under the root.
 */
using System.Xml.Serialization;

[XmlRoot("MissionSelectionData")]
public class MissionSelectionData{
	[XmlElement("MissionType")]
	public MissionType[] m_types;
}

public class MissionType{
	public int missionID;
	public bool missionAIOn;
	public string missionName;
	public string missionDescription;
	public string missionMapName;
	public string missionMapBgName;
    public string missionBGMName;
	public int missionTierUnlock;
	public bool missionLegendUnlock;
	public string missionPictureName;
	public float missionBestTime;
	public float missionBestTimeMultipler;
	public differenceSelection missionScoreStarBonus;
	/// <summary>
	/// Arrays without XmlElement, such as this one, are read from a wrapper element named after the
	/// field, holding one element per item named after its type, e.g. &lt;AISet&gt;.
	/// </summary>
	public AISet[] missionAITypes;
	public CardSet[] missionCards;
	public string dialogPath;
    public string dialogStart;
    public string dialogWin;
    public string dialogLose;
	public MissionObject[] missionObjects;
	public GeneratorSet[] missionGeneratorSet;
}
