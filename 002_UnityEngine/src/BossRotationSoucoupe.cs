using UnityEngine;

public class BossRotationSoucoupe : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Only z is forced to 150 at start; x and y keep their scene values.
        transform.position = new Vector3(transform.position.x,transform.position.y,150);
	}
	
	// Update is called once per frame
	void Update () {
        // A fixed angle per frame, so the spin speed depends on the frame rate.
        transform.Rotate(new Vector3(0f, -0.1f, 0f));
	}
}
