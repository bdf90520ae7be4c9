/*
 * Spawns cloud prefabs as children of this object at its x and y, with z fixed at 12. The first
 * spawn comes 5 s after Start, then one every 20 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudSpawn : MonoBehaviour
{
    public GameObject cloud;
    public float spawnTime = 20.0f;
    IEnumerator WaitFor5Second()
    {
        yield return new WaitForSeconds(5.0f);
        Spawn();
    }
    void Start ()
    {
        StartCoroutine(WaitFor5Second());
    }

    void Spawn()
    {
        Vector3 spawnPoint = new Vector3(transform.position.x, transform.position.y, 12.0f);

        GameObject newCloud = Instantiate(cloud, spawnPoint, Quaternion.identity);
        newCloud.transform.parent = transform;
       
        // Spawn reschedules itself, so the chain has no end condition in this class.
        Invoke("Spawn", 20);
    }
}
