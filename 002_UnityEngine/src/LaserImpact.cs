using UnityEngine;

/// <summary>Part of a laser beam, coloured from start to end through its material.</summary>
public class LaserImpact : MonoBehaviour
{
	public void setColors(Vector4 start, Vector4 end)
	{
		Material material = GetComponent<Renderer>().material;
		material.SetColor("_ColorStart", start);
		material.SetColor("_ColorEnd", end);
	}
}
