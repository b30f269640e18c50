using System.Collections.Generic;
using System.Linq;

/// <summary>A level file: the ship events the Director spawns on their beats.</summary>
public class LevelContainer
{
	public List<ShipEvent> Events = new List<ShipEvent>();

	/// <summary>Sorts the events by beat, finds each ship's prefab in the pool by its name, and records the last beat.</summary>
	public void Init()
	{
		Events = Events.OrderBy(e => e.Beats).ToList();
		foreach (ShipEvent shipEvent in Events)
		{
			shipEvent.ShipPrefab = Pool.Instance.GetBaseGameobject(shipEvent.ShipName);
		}
		GameManager.lastBeatsOfLevel = Events.Count > 0 ? Events[Events.Count - 1].Beats : 0;
	}
}
