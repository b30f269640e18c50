/*
 * Scene singleton holding the plane model prefab that 3D enemies instantiate in Awake.
 */
using UnityEngine;

public class LevelPrefabs : MonoBehaviour
{
	private static LevelPrefabs _instance = null;

	public GameObject PrefabPlaneModel;

	public static LevelPrefabs Instance
	{
		get
		{
			return LevelPrefabs._instance;
		}
	}

	private void Awake()
	{
		LevelPrefabs._instance = this;
	}
}
