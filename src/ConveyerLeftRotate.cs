/*
 * Spins the object 150 degrees per second about z, opposite to the right conveyor.
 */
using UnityEngine;

public class ConveyerLeftRotate : MonoBehaviour
{
    private float speed = -150f;

    void Start ()
    {
		
	}
	
	void Update ()
    {
        transform.Rotate(Vector3.back * Time.deltaTime * speed);
    }
}
