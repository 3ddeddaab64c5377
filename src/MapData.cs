/*
 * XmlSerializer classes for a <MapData> document. Each <map> carries its size and two generator
 * locations as attributes, its tiles as repeated <tile> elements and its large props as repeated
 * <prop> elements.
 */
using System.Xml.Serialization;

[XmlRoot("MapData")]
public class MapData{
	[XmlElement("map")]
	public Maps[] maps;
}
public class Maps{
	[XmlAttribute]
	public string name;
	[XmlAttribute]
	public int row;
	[XmlAttribute]
	public int col;
	[XmlAttribute]
	public int ai_generator_location;
	[XmlAttribute]
	public int player_generator_location;
	[XmlElement("tile")]
	public Tile_xml[] tiles;
	[XmlElement("prop")]
	public Props_xml[] bigProps;
}
public class Tile_xml{
	[XmlAttribute]
	public int index;
	
	public bool visible;
	public bool isObstacle;
	public int rotation;
	public int prvPoint;
	public string relicName;
	public string tileName;
	public string propName;
	public int unitOwner;
	/// <summary>
	/// Starts at -1 and keeps that value whenever a &lt;tile&gt; has no unitId element.
	/// </summary>
	public int unitId = -1;
}

public class Props_xml{
	[XmlAttribute]
	public int index;
	public string propName;
	public float xPos;
	public float yPos;
	public float zPos;
	public float scaleX;
	public float scaleY;
	public float scaleZ;
	public float rotX;
	public float rotY;
	public float rotZ;
}
