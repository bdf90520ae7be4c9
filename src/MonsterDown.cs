using UnityEngine;

public class MonsterDown : MonoBehaviour
{

    void Start()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The destroy request is repeated each frame; the monster disappears about 15 s after the
        // first frame.
        Destroy(gameObject, 15);
        transform.Translate(Vector3.down * Time.deltaTime * 2f);
    }
}
