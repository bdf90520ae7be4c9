/*
 * Moves the object right one unit per second and schedules its removal after 15 s.
 */
using UnityEngine;

public class CloudScrollRight : MonoBehaviour
{
	void Update ()
    {
        Destroy(gameObject, 15);
        transform.Translate(Vector3.right * Time.deltaTime);	
	}
}
