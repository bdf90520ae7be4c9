/*
 * Scales the object to the screen's pixel size divided by 9, using integer division, so 1080
 * becomes 120.
 */
using UnityEngine;

public class SetBackground : MonoBehaviour
{
	void Start ()
    {
        transform.localScale = new Vector2(Screen.width / 9, Screen.height / 9);
    }
	
	void Update ()
    {
		
	}
}
