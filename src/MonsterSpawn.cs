/*
 * Places a monster at a random x from -2.95 to 2.95, at this object's height. The first comes 30 s
 * after Start; after that, each spawn schedules the next 10 to 29 whole seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterSpawn : MonoBehaviour
{
    public GameObject monster;
    public float spawnTime = 10.0f;
    IEnumerator WaitFor30Second()
    {
        yield return new WaitForSeconds(30.0f);
        Spawn();
    }
    void Start()
    {
        StartCoroutine(WaitFor30Second());
    }

    void Spawn()
    {
        Vector3 spawnPoint = new Vector3(Random.Range(-2.95f, 2.95f), transform.position.y, -1.43f);

        Instantiate(monster, spawnPoint, Quaternion.identity);

        Invoke("Spawn",Random.Range(10,30));
    }

}
