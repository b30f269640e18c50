using System.Collections.Generic;
using UnityEngine;

/// <summary>Cycles the hue of copies of the materials it lists; sprites drawn with one of them share its copy.</summary>
public class MaterialColorCycle : MonoBehaviour
{
	public List<Material> Materials = new List<Material>();
	public float HuePerSecond = 0.1f;

	private static MaterialColorCycle _instance;

	public static MaterialColorCycle Instance
	{
		get { return _instance; }
	}

	private readonly Dictionary<Material, Material> _copies = new Dictionary<Material, Material>();
	private float _hue;

	private void Awake()
	{
		_instance = this;
	}

	private void Update()
	{
		_hue = (_hue + HuePerSecond * Time.deltaTime) % 1f;
		foreach (Material copy in _copies.Values)
		{
			copy.color = ColorHSV.FromHsv(_hue, 1f, 1f);
		}
	}

	/// <summary>The cycling copy of a listed material, or null for any other.</summary>
	public Material GetMaterial(Material source)
	{
		if (source == null || !Materials.Contains(source))
		{
			return null;
		}
		if (!_copies.ContainsKey(source))
		{
			_copies[source] = new Material(source);
		}
		return _copies[source];
	}
}
