using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// PLAY loads scene index 0, whatever scene that is in the build order.
/// </summary>
public class GameOverScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        
	}
    
    // Update is called once per frame
    void Update ()
    {
       
    }
    public void PLAY()
    {
        Application.LoadLevel(0);
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ball")
        {
        }
            
    }

}
