using UnityEngine;

/// <summary>Tints the level's light sprite with the selected planet's colour.</summary>
public class LightManager : MonoBehaviour
{
	public Color[] PlanetColors = new Color[0];

	private static LightManager _instance;

	public static LightManager Instance
	{
		get { return _instance; }
	}

	private void Awake()
	{
		_instance = this;
	}

	public void UpdateLight()
	{
		if (GameManager.selectedPlanet <= PlanetColors.Length)
		{
			GetComponent<SpriteRenderer>().color = PlanetColors[GameManager.selectedPlanet - 1];
		}
	}
}
