/*
 * Moves this object to x 4.24 when Bob goes left of -4.25, and to -4.24 when he goes right of
 * 4.25. It copies Bob's y and z; otherwise it stays where it is.
 */
using UnityEngine;


public class OffScreenScript : MonoBehaviour
{
    public GameObject Bob;

    void Start()
    {

    }

   

    void Update()
    {
        if (Bob.transform.position.x < -4.25f)
        {
            transform.position = new Vector3(4.24f,Bob.transform.position.y,Bob.transform.position.z);
        }
        if(Bob.transform.position.x > 4.25f)
        {
            transform.position = new Vector3(-4.24f, Bob.transform.position.y, Bob.transform.position.z);
        }
    }
}
