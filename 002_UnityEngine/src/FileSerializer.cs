using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>Reads data shipped with the build: an XML file under Resources/.</summary>
public static class FileSerializer
{
	public static T LoadFromBuild<T>(string p_path)
	{
		TextAsset asset = Resources.Load<TextAsset>(p_path);
		if (asset == null)
		{
			throw new FileNotFoundException("No file in the build at " + p_path);
		}
		using (StringReader reader = new StringReader(asset.text))
		{
			return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}
	}
}
