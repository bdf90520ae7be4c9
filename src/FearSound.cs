using UnityEngine;

public class FearSound : MonoBehaviour
{
    /// <summary>
    /// Only holds references; it has no behaviour of its own.
    /// </summary>
    public AudioClip[] Sound;
    public GameObject BOB;
    public SoundScript sound1;
	
	// Update is called once per frame
	void Update () {
		}
}
