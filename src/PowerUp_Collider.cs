/*
 * Any object entering this trigger is destroyed and turns PowerUp on. The power-up sound replaces
 * the background sound until StopPowerUp reverts both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PowerUp_Collider : MonoBehaviour
{
    public GameObject PowerUp;  
    public GameObject PowerUp_Sound;
    public GameObject BackGroundSound;

    /// <summary>
    /// The power-up lasts 20 s; collecting another one starts the 20 s again.
    /// </summary>
    IEnumerator StopPowerUp()
    {
        yield return new WaitForSeconds(20);
        PLAY_BACKGROUND_SOUND();
        PowerUp.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        PLAY_POWERUP_SOUND();
        Destroy(other.gameObject);
        PowerUp.SetActive(true);
        // Clearing the pending timer keeps an earlier pickup from switching off the new power-up
        // before its own 20 s are up.
        StopAllCoroutines();
        StartCoroutine(StopPowerUp());
    }
    void PLAY_BACKGROUND_SOUND()
    {
        BackGroundSound.SetActive(true);
        PowerUp_Sound.SetActive(false);
    }
    void PLAY_POWERUP_SOUND()
    {
        BackGroundSound.SetActive(false);
        PowerUp_Sound.SetActive(true);
    }
}
