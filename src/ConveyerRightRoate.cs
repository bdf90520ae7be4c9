/*
 * Spins the object 150 degrees per second about z, the opposite way to the left conveyor.
 */
using UnityEngine;

public class ConveyerRightRoate : MonoBehaviour
{
    private float speed = -150f;

    void Start ()
    {
		
	}
	
	void Update ()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * speed);
    }
}
