/*
 * Moves the camera up with the player and runs the death sequence once the player drops below
 * Fear_Margin. FixedUpdate only raises the camera, keeping x at 0 and z at -10. dead_flag keeps
 * the death branch running every step: it removes BallControl, starts the spin, switches the
 * layer, shows the Fear sprite and scrolls the camera down. After 2 s, Die saves the score and
 * then shows the game-over screen. Start loads an interstitial ad and keeps the screen awake;
 * Escape returns to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SocialPlatforms;


public class FollowCamera : MonoBehaviour
{

    private bool gameover_flag = true;
    public float interpVelocity;
    public float minDistance;
    public float followDistance;
    public GameObject target;
    public Vector3 offset;
    public Sprite Fear;
    public GameObject Fear_Margin;
    bool dead_flag;
    public SoundScript sound;
    public GameObject BG_Sound;
    public GameObject Power_up_sound;
    public GameObject GameOverSound;
    public GameObject PlayAgainButton;
    public GameObject HomeButton;
    public GameObject CurrentScore;
    public GameObject HighScore;
    public GameObject Score;
    public GameObject GameOverScreen;
    public ScoreScript ScoreManager;
    public GameObject PlayerBOB;
    bool fear_sound;
    InterstitialAd interstitial;

    void Start()
    {
        interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("[MainMenu]");
        }
    }
    void FixedUpdate()
    {
        // The camera follows upward only, so a falling player leaves the view until the death
        // branch takes over.
        if (target.transform.position.y > transform.position.y)
        {
            transform.position = new Vector3(0f, target.transform.position.y, -10);
        }
        // dead_flag latches the death state, so this branch runs every physics step once the player
        // has fallen below the margin.
        if (target.transform.position.y < Fear_Margin.transform.position.y || dead_flag)
        {
            Destroy(target.GetComponent<BallControl>());
            target.GetComponent<RotateScript>().enabled = true;
            target.layer = LayerMask.NameToLayer("GameOverLayer");
            // A new Die coroutine starts on every step of this branch. gameover_flag lets only the
            // first to finish set up the screen and advance the ad counter, while each one still
            // runs PLAYER_PREF.
            StartCoroutine(Die());
            target.GetComponent<SpriteRenderer>().sprite = Fear;
            // Scrolls the camera down 25 units per second and stops after y passes 0.
            if( transform.position.y> 0)
            {
                transform.position += Vector3.down * Time.deltaTime * 25;
            }
            // fear_sound keeps the sound to a single play, even though the branch repeats.
            if (!fear_sound)
            {
                sound.SoundPlay(9);
                fear_sound = true;
            }
            dead_flag = true;
        }
    }
    void GAMEOVER_SCREEN_VISIBLE()
    {
        if (gameover_flag)
        {
            BG_Sound.SetActive(false);
            Power_up_sound.SetActive(false);
            GameOverSound.SetActive(true);
            GameOverScreen.SetActive(true);
            PlayAgainButton.SetActive(true);
            HomeButton.SetActive(true);
            CurrentScore.SetActive(true);
            HighScore.SetActive(true);
            Score.SetActive(false);
            PlayerBOB.SetActive(false);

            // Advances a counter 0→1→2→0; a missing key reads as 0 and becomes 1. An ad shows only
            // when the counter returns to 0, so on every third game over, and only if it has
            // finished loading.
            if (PlayerPrefs.GetInt("GameOver") == 0)
            {
                PlayerPrefs.SetInt("GameOver", 1);
            }
            else if (PlayerPrefs.GetInt("GameOver") == 1)
            {
                PlayerPrefs.SetInt("GameOver", 2);
            }
            else if (PlayerPrefs.GetInt("GameOver") == 2)
            {
                PlayerPrefs.SetInt("GameOver", 0);
            }
            if (PlayerPrefs.GetInt("GameOver") == 0 && interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            gameover_flag = false;
        }


    }
    void PLAYER_PREF()
    {
        PlayerPrefs.SetInt("Player Score", (int)ScoreManager.Meter);
        int score = (int)ScoreManager.Meter;
        int high_score = PlayerPrefs.GetInt("HighScore", 0);
        // The leaderboard is updated only on a new high score while the user is signed in. The
        // callback ignores the result.
        if (high_score < ScoreManager.Meter)
        {
            PlayerPrefs.SetInt("HighScore", score);
            if(Social.localUser.authenticated)
            Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) => {
            });
        }
    }


    IEnumerator Die()
    {
        yield return new WaitForSeconds(2);
        PLAYER_PREF();
        GAMEOVER_SCREEN_VISIBLE();
    }
}
