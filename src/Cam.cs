using UnityEngine;

public class Cam : MonoBehaviour {

	public Transform endMarker; 

	// Update is called once per frame
	void Update () {

		// Lerp factor Time.deltaTime closes only about deltaTime of the gap each frame (about 1/60
		// at 60 fps), so the camera eases toward the marker.
		transform.position = Vector3.Lerp (transform.position, endMarker.position, Time.deltaTime);

	}
}
