/*
 * Spins the object about its Z axis at 1000 degrees per second.
 */
using UnityEngine;

public class RotationHelice : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		this.transform.Rotate(0,0,1000*Time.deltaTime);
	}
}
