/*
 * Keeps platforms coming. Each time the camera climbs past spawn_position, which starts at 8 and
 * rises by 8, MAKE_GROUND places a random GOSpawn prefab 8 units above the previous one, starting
 * at y 32. Platforms with any of the listed tags are destroyed when they enter this trigger.
 */
using UnityEngine;

public class GroundDestroyerScript : MonoBehaviour
{
    public GameObject[] GOSpawn;
    public GameObject main_camera;
    float pos;
    float spawn_position;
    int ground_index;
    
    // Use this for initialization
    void Start ()
    {
        pos = 24;
        spawn_position = 8;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // At most one platform is placed per frame; if the camera gains more than 8 units at once,
        // later frames catch up.
        if (main_camera.transform.position.y > spawn_position)
        {
            MAKE_GROUND();
            spawn_position += 8;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground" || other.gameObject.tag == "Blower" ||
            other.gameObject.tag == "GameOverGround" || other.gameObject.tag == "LeftConveyer" ||
            other.gameObject.tag == "Nest" || other.gameObject.tag == "RightConveyer" ||
            other.gameObject.tag == "Wood" || other.gameObject.tag == "PowerUp")
        {
            Destroy(other.gameObject);
        }
       
    }

    void MAKE_GROUND()
    {
        pos += 8;
        if (main_camera.transform.position.y > 50)
        {
            // Random.Range with ints excludes the upper bound, so 4–27 here and 0–27 below. Above
            // camera height 50 the first four prefabs are no longer picked, and GOSpawn must hold
            // at least 28 entries.
            ground_index = Random.Range(4, 28);
        }
        else
        {
            ground_index = Random.Range(0, 28);
        }
        Instantiate(GOSpawn[ground_index], new Vector3(0, pos, 0), transform.rotation);
    }
}
