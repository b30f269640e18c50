/*
 * Turns its object 0.05 degrees about Y each frame, so spin speed follows frame rate.
 */
using UnityEngine;

public class BossRotationTourelle : MonoBehaviour {
 
	void Start () {
	}
	
	void Update ()
    {
        transform.Rotate(new Vector3(0f, 0.05f, 0f));
    }
}
