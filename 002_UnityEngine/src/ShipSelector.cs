using UnityEngine;

/// <summary>
/// The ship selection panel and each ship's power gauge, from 0 to MAX_POWER. Power raises the
/// damage the ship deals; a lost ship's power is kept aside until it comes back.
/// </summary>
public class ShipSelector : MonoBehaviour
{
	public const float MAX_POWER = 4f;

	public ShipIndicator[] indicators = new ShipIndicator[0];
	public GameObject lockCollider;
	public int currentSelected;

	private static ShipSelector _instance;

	public static ShipSelector Instance
	{
		get { return _instance; }
	}

	private float[] _power;
	private float[] _destroyed_power;
	private bool _enabled;

	private void Awake()
	{
		_instance = this;
		_power = new float[indicators.Length];
		_destroyed_power = new float[indicators.Length];
	}

	/// <summary>1 with no power, 2 at full power.</summary>
	public float powerMultiply
	{
		get { return 1f + _power[currentSelected] / MAX_POWER; }
	}

	/// <summary>The selected ship's gauge grows; reaching full power counts for the achievement.</summary>
	public void addPower(float amount)
	{
		float before = _power[currentSelected];
		setShipPower(currentSelected, before + amount);
		if (before < MAX_POWER && _power[currentSelected] >= MAX_POWER)
		{
			AchievementManager.maxPowerShip(currentSelected);
		}
	}

	/// <summary>Rounded to hundredths, so ten steps of 0.1 make exactly 1.</summary>
	public void setShipPower(int ship, float power)
	{
		_power[ship] = Mathf.Min(Mathf.Round(power * 100f) / 100f, MAX_POWER);
	}

	public float getShipPower(int ship)
	{
		return _power[ship];
	}

	public float getDestroyedShipPower(int ship)
	{
		return _destroyed_power[ship];
	}

	public void destroyShip(int ship)
	{
		_destroyed_power[ship] = _power[ship];
		_power[ship] = 0f;
		indicators[ship].GetComponent<UIWidget>().alpha = ShipIndicator.LOST_ALPHA;
	}

	public int releaseRandomShip(bool anim)
	{
		int ship = Random.Range(0, indicators.Length);
		indicators[ship].release(anim);
		return ship;
	}

	/// <summary>Whether a tap on the panel changes ship.</summary>
	public void setEnabled(bool enabled)
	{
		_enabled = enabled;
	}

	/// <summary>A tap on a ship's indicator, while the panel is enabled, makes that ship the one the player steers.</summary>
	public void select(ShipIndicator indicator)
	{
		int ship = System.Array.IndexOf(indicators, indicator);
		if (!_enabled || ship == currentSelected || !Squadron.Instance.Ships[ship].gameObject.activeSelf)
		{
			return;
		}
		Squadron.Instance.SetActiveShip(ship);
		Director.Instance.shipChanged();
	}

	public void setActive(bool active)
	{
		foreach (ShipIndicator indicator in indicators)
		{
			indicator.gameObject.SetActive(active);
		}
	}
}
