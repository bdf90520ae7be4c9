/*
 * Moves the object up two units per second and schedules its removal after 15 s.
 */
using UnityEngine;

public class MonsterUp : MonoBehaviour
{
    void Update ()
    {
        Destroy(gameObject, 15);
        transform.Translate(Vector3.up * Time.deltaTime * 2f);
    }
}
