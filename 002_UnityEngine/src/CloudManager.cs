using System.IO;
using UnityEngine;

/// <summary>Saves the progress (best score and stars of every zone) to the signed-in player's saved game.</summary>
public class CloudManager : MonoBehaviour
{
	private const string SAVE_NAME = "progress";

	private static CloudManager _instance;

	public static CloudManager Instance
	{
		get { return _instance; }
	}

	private void Awake()
	{
		_instance = this;
	}

	public void commitCloud()
	{
		if (!PluginScript.Instance.isSignedIn())
		{
			return;
		}
		MemoryStream data = new MemoryStream();
		using (BinaryWriter writer = new BinaryWriter(data))
		{
			for (int hardness = 0; hardness < GameManager.HARDNESS.Length; hardness++)
				for (int planet = 1; planet <= GameManager.PLANETS; planet++)
					for (int zone = 0; zone < GameManager.ZONES; zone++)
					{
						writer.Write(PrefManager.getZoneScore(planet, zone, hardness));
						writer.Write(PrefManager.getZoneStars(planet, zone, hardness));
					}
		}
		AndroidPlugin.GameServices.Snapshots.open(SAVE_NAME);
		AndroidPlugin.GameServices.Snapshots.commitAndClose((long)(Time.realtimeSinceStartup * 1000f), "Progress", null, data.ToArray());
	}

	/// <summary>The iOS build saves to iCloud; this Android build has no iCloud, so there is nothing to do.</summary>
	public void commitCloudIOS()
	{
	}
}
