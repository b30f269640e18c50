/*
 * Switches a ship's weapon objects so that only the one at PreferredWeapon is active, or turns
 * them all off.
 */
using UnityEngine;

/// <summary>A ship's weapons; only the preferred one fires.</summary>
public class ShipMode : MonoBehaviour
{
	public GameObject[] Weapons = new GameObject[0];
	public int PreferredWeapon;

	public void EnablePreferredWeapon()
	{
		for (int i = 0; i < Weapons.Length; i++)
		{
			// An index outside the array leaves all weapons off.
			Weapons[i].SetActive(i == PreferredWeapon);
		}
	}

	public void DisableWeapons()
	{
		foreach (GameObject weapon in Weapons)
		{
			weapon.SetActive(false);
		}
	}
}
