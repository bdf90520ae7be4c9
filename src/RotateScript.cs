using UnityEngine;

/// <summary>
/// Enabled only on death, to spin the player as it falls.
/// </summary>
public class RotateScript : MonoBehaviour
{
    private float speed = -150f;
	// Use this for initialization
	void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Spins clockwise at 150 degrees per second.
        transform.Rotate(Vector3.forward * Time.deltaTime * speed);
    }
}
