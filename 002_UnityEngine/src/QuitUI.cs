/// <summary>A menu stage of the Home scene; it starts hidden.</summary>
public class QuitUI : MenuStage
{
	private static QuitUI _instance;

	public static QuitUI Instance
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
