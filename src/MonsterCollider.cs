/*
 * Handles a monster entering this trigger, whose parent holds the player's Rigidbody2D. Without
 * the power-up, it pushes the parent up by 200 and moves the parent and this object to
 * GameOverLayer. It also shows Fear_Sprite on PlayerBOB and sets gameOver false, so BallControl
 * stops restoring the collider. With the power-up active, it plays the sound, spawns the destroy
 * particles at the monster and removes the monster.
 */
using UnityEngine;


public class MonsterCollider : MonoBehaviour
{
    public GameObject BOBPowerUp;
    public GameObject GameOverScreen;
    public GameObject PlayAgainButton;
    public GameObject HomeButton;
    public GameObject CurrentScore;
    public GameObject HighScore;
    public GameObject Score;
    public ScoreScript ScoreManager;
    public GameObject PlayerBOB;
    public GameObject ParticleMonsterDestroy;
    public Sprite Fear_Sprite;
    public SoundScript sound;


    void GAMEOVER_SCREEN_VISIBLE()
    {
        GameOverScreen.SetActive(true);
        PlayAgainButton.SetActive(true);
        HomeButton.SetActive(true);
        CurrentScore.SetActive(true);
        HighScore.SetActive(true);
        Score.SetActive(false);
        PlayerBOB.SetActive(false);
    }
    void PLAYER_PREF()
    {
        int score = (int)ScoreManager.Meter;
        PlayerPrefs.SetInt("Player Score", score);
        int high_score = PlayerPrefs.GetInt("HighScore", 0);
        // The comparison uses the float Meter, while the stored value is truncated; Meter 12.4
        // over a HighScore of 12 stores 12 again.
        if (high_score < ScoreManager.Meter)
        {
            Debug.Log("Temp " + high_score);
            PlayerPrefs.SetInt("HighScore", score);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Monster")
        {
            if(!BOBPowerUp.activeSelf)
            {
                // The parent is assumed to hold the Rigidbody2D; this object only senses the
                // trigger.
                transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 200));
                transform.parent.gameObject.layer = LayerMask.NameToLayer("GameOverLayer");
                gameObject.layer = LayerMask.NameToLayer("GameOverLayer");
                sound.SoundPlay(5);
                PlayerBOB.GetComponent<SpriteRenderer>().sprite = Fear_Sprite;
                PlayerBOB.GetComponent<BallControl>().gameOver = false;
            }
            else
            {
                if(sound!=null)
                sound.SoundPlay(5);
                Instantiate(ParticleMonsterDestroy, other.transform.position, Quaternion.identity);
                Destroy(other.gameObject);
            }
        }
    }
}
