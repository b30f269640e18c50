using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's ships: the one the player steers (the main ship) and the others flying in formation.
/// Each ship is a life: a lost ship hands the lead to another, and losing the last one ends the run
/// on the continue screen while a continue is left, else on the game-over screen.
/// </summary>
public class Squadron : MonoBehaviour
{
	public delegate void Formation();

	private const int MAX_CONTINUES = 1;
	private const float FORMATION_SPACING = 1.5f;

	public List<ShipController> Ships = new List<ShipController>();
	public ShipRespawn Respawn;

	private static Squadron _instance;

	public static Squadron Instance
	{
		get { return _instance; }
	}

	public ShipController MainShipController { get; private set; }

	public ShipMode MainShip
	{
		get { return MainShipController.ActiveMode; }
	}

	private Vector3[] _formation_targets;
	private float _formation_time_left;

	private void Awake()
	{
		_instance = this;
		MainShipController = Ships[0];
	}

	/// <summary>Moves the ships to their formation places, arriving when the formation's time is up.</summary>
	private void Update()
	{
		if (_formation_targets == null)
		{
			return;
		}
		float part = _formation_time_left <= Time.deltaTime ? 1f : Time.deltaTime / _formation_time_left;
		_formation_time_left -= Time.deltaTime;
		for (int i = 0; i < Ships.Count; i++)
		{
			Transform ship = Ships[i].transform;
			ship.localPosition = ship.localPosition + (_formation_targets[i] - ship.localPosition) * part;
		}
		if (part >= 1f)
		{
			_formation_targets = null;
		}
	}

	public void SetActiveShip(int index)
	{
		SetActiveShip(index, false);
	}

	/// <summary>A lost ship takes the lead only when forced, as after a continue.</summary>
	public void SetActiveShip(int index, bool p_force)
	{
		if (!p_force && !Ships[index].gameObject.activeSelf)
		{
			return;
		}
		Ships[index].gameObject.SetActive(true);
		MainShip.DisableWeapons();
		MainShipController = Ships[index];
		ShipSelector.Instance.currentSelected = index;
	}

	public void resetAllShips()
	{
		for (int i = 0; i < Ships.Count; i++)
		{
			Ships[i].gameObject.SetActive(true);
			ShipSelector.Instance.setShipPower(i, 0f);
		}
		SetActiveShip(0);
		updateShipPower();
	}

	/// <summary>Each ship's lasers take the level of its power, firing or not.</summary>
	public void updateShipPower()
	{
		for (int i = 0; i < Ships.Count; i++)
		{
			foreach (Laser laser in Ships[i].GetComponentsInChildren<Laser>(true))
			{
				laser.setLevel((int)ShipSelector.Instance.getShipPower(i));
			}
		}
	}

	public void clearScreen()
	{
		clearScreen(true);
	}

	/// <summary>Takes the enemy bullets off the screen, and the enemy ships too unless p_all is false.</summary>
	public void clearScreen(bool p_all)
	{
		foreach (PooledGameobject pooled in FindObjectsOfType<PooledGameobject>())
		{
			if (pooled.CompareTag("EnemyBullet") || (p_all && pooled.CompareTag("EnemyShip")))
			{
				pooled.Dispose();
			}
		}
	}

	public void ExecuteFormation(Squadron.Formation p_formation, float? p_duration)
	{
		p_formation();
		_formation_time_left = p_duration ?? 0f;
	}

	/// <summary>The ships side by side, the main ship's row centred.</summary>
	public void FormationDisperse()
	{
		_formation_targets = new Vector3[Ships.Count];
		for (int i = 0; i < Ships.Count; i++)
		{
			_formation_targets[i] = new Vector3((i - (Ships.Count - 1) / 2f) * FORMATION_SPACING, 0f, 0f);
		}
	}

	/// <summary>Brings back the first lost ship.</summary>
	public void addExtraLife()
	{
		int lost = Ships.FindIndex(ship => !ship.gameObject.activeSelf);
		if (lost < 0)
		{
			return;
		}
		Ships[lost].gameObject.SetActive(true);
		ShipSelector.Instance.setShipPower(lost, ShipSelector.Instance.getDestroyedShipPower(lost));
		ShipSelector.Instance.indicators[lost].release(true);
	}

	/// <summary>A ship was hit.</summary>
	public void destroyShip(ShipController ship)
	{
		int index = Ships.IndexOf(ship);
		ship.gameObject.SetActive(false);
		ShipSelector.Instance.destroyShip(index);
		Director.Instance.looseShip();
		int next = Ships.FindIndex(s => s.gameObject.activeSelf);
		if (next >= 0)
		{
			if (ship == MainShipController)
			{
				SetActiveShip(next);
				Respawn.respawn();
			}
			return;
		}
		SoundMaestro.Instance.StopSoundAmbience();
		if (UnityAdsManager.unityAdsRetrys < MAX_CONTINUES)
		{
			ContinueAdsUI.Instance.showContinue();
		}
		else
		{
			GameOverUI.Instance.showGameOver();
		}
	}
}
