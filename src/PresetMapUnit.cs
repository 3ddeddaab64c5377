/*
 * Four integer ids, all defaulting to 0, for one preset unit.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PresetMapUnit{
	public int unitId = 0;
	public int ownerId = 0;
	public int tileId = 0;
	public int objectType = 0;
}
