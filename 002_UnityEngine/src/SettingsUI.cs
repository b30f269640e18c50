/// <summary>A menu stage of the Home scene; it starts hidden.</summary>
public class SettingsUI : MenuStage
{
	private static SettingsUI _instance;

	public static SettingsUI Instance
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
