using UnityEngine;

/// <summary>Part of a laser beam, coloured from start to end through its material.</summary>
public class LaserRay : MonoBehaviour
{
	public float LaserWidth
	{
		get { return transform.localScale.x; }
		set { transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z); }
	}

	public void setColors(Vector4 start, Vector4 end)
	{
		Material material = GetComponent<Renderer>().material;
		material.SetColor("_ColorStart", start);
		material.SetColor("_ColorEnd", end);
	}
}
