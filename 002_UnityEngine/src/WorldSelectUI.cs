/// <summary>A menu stage of the Home scene; it starts hidden.</summary>
public class WorldSelectUI : MenuStage
{
	private static WorldSelectUI _instance;

	public static WorldSelectUI Instance
	{
		get { return _instance; }
	}

	public override void Awake()
	{
		_instance = this;
		base.Awake();
		gameObject.SetActive(false);
	}
}
