using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Reads the XML text assets under Resources into objects; callers cast the result to the type
/// they asked for.
/// </summary>
public static class XmlManager
{
	/// <summary>
	/// Deserialises the TextAsset at path (a Resources path without extension) into type. Returns
	/// null, with a log line, when there is no such asset or its text does not parse as type.
	/// </summary>
	public static object LoadInstanceAsXml(string path, System.Type type)
	{
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("XmlManager: no XML asset at " + path);
			return null;
		}

		try
		{
			XmlSerializer serializer = new XmlSerializer(type);
			using (StringReader reader = new StringReader(asset.text))
			{
				return serializer.Deserialize(reader);
			}
		}
		catch (System.Exception ex)
		{
			string reason = ex.Message;
			if (ex.InnerException != null)
			{
				reason += " " + ex.InnerException.Message;
			}
			Debug.LogError("XmlManager: " + path + " does not parse as " + type.Name + ": " + reason);
			return null;
		}
	}

	/// <summary>
	/// Serialises obj with its own type into the XML text asset at path (a Resources path without
	/// extension) in the Resources folder the game reads, so LoadInstanceAsXml finds it there.
	/// </summary>
	public static void SaveInstanceAsXml(string path, object obj)
	{
		XmlSerializer serializer = new XmlSerializer(obj.GetType());
		using (StreamWriter writer = new StreamWriter(Path.Combine(Application.dataPath, "Resources/" + path + ".xml")))
		{
			serializer.Serialize(writer, obj);
		}
	}
}
