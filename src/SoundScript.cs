using UnityEngine;

/// <summary>
/// Plays one clip of the Sound list through this object's AudioSource, which BallControl mutes
/// when the "Sound" setting is off.
/// </summary>
public class SoundScript : MonoBehaviour
{
    public AudioClip[] Sound;

    public void SoundPlay(int i)
    {
        GetComponent<AudioSource>().PlayOneShot(Sound[i]);
    }
}
