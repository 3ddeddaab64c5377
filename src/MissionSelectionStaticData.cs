/*
 * Small records shared by mission and quick-play data; a CardSet's card ids are repeated
 * <CardType> elements.
 */
using System.Xml.Serialization;

public class CardSet{
	public string playerId;
	[XmlElement("CardType")]
	public int[] cards;
	public int legendaryId;
}

public class AISet{
	public string playerId;
	public string AiId;
}

public class GeneratorSet{
	public string playerId;
	public int GeneratorId;
}
