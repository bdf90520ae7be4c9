/*
 * Destroys any object tagged Monster that collides with this one.
 */
using UnityEngine;

public class MonsterDestroyer : MonoBehaviour
{

    void OnCollisionEnter2D(Collision2D other)
    {
    if (other.gameObject.tag == "Monster")
        {
            Destroy(other.gameObject);
        }
    }
}
