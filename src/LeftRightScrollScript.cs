/*
 * Moves the object back and forth at one unit per second, reversing once x reaches 2 or -2. The
 * bound is checked before the move, so the object can pass it by one frame's step.
 */
using UnityEngine;

public class LeftRightScrollScript : MonoBehaviour
{
    private int direction;

    void Start ()
    {
        direction = 1; 
    }
	
	void Update ()
    {
        if (direction == 1)
        {
            MOVE_RIGHT();
        }
        else
        {
            MOVE_LEFT();
        }
    }
    void MOVE_RIGHT()
    {
        if (transform.position.x >= 2)
        {
            direction = -1;
        }
        transform.Translate(Vector3.right * Time.deltaTime);
    }
    void MOVE_LEFT()
    {
        if (transform.position.x <= -2)
        {
            direction = 1;
        }
        transform.Translate(Vector3.left * Time.deltaTime);
    }
}
