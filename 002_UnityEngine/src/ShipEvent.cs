using System.Xml.Serialization;
using UnityEngine;

/// <summary>One ship of a level: which, on what beat, where, and its heading offset in half-turns.</summary>
public class ShipEvent
{
	public int Beats;
	public string ShipName;
	public Vector3 StartPosition;
	public float AngleOffset;

	[XmlIgnore]
	public GameObject ShipPrefab;
}
