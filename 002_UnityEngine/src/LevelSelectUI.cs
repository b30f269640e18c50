/// <summary>A menu stage of the Home scene; it starts hidden.</summary>
public class LevelSelectUI : MenuStage
{
	private static LevelSelectUI _instance;

	public static LevelSelectUI Instance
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
