using UnityEngine;

public class CloudScrollLeft : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
    {
        // Calling this every frame keeps rescheduling the destroy; the object still goes about 15
        // s after the first call.
        Destroy(gameObject, 15);
        transform.Translate(Vector3.left * Time.deltaTime);	
	}
}
