/*
 * Controls the player ball: it moves sideways from device tilt and arrow or A/D keys, and reacts
 * when it hits a tagged platform. Start caches the rigidbody, collider and renderer, and mutes or
 * unmutes the four audio sources from a saved setting. Each bounce disables the collider and shows
 * the Up sprite. Update turns the collider back on and shows Down once the ball falls, but only
 * while gameOver is still true, so the ball has no collider while rising and lands only on the way
 * down. Bounces squash the sprite vertically, and DefaultSize restores it 0.1 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallControl : MonoBehaviour
{
    /// <summary>
    /// Ball sprites for each bounce state; Broken is the one exception and goes on the platform
    /// that was hit.
    /// </summary>
    public Sprite Broken;
    public Sprite Up;
    public Sprite Down;
    public Sprite Power_Up;
    public Sprite Die;
    public Sprite Fear;
    public GameObject PlayerBOB;
    public GameObject PlayAgainButton;
    public GameObject HomeButton;
    public GameObject CurrentScore;
    public GameObject HighScore;
    public GameObject Score;
    /// <summary>
    /// Set in Start; Update and OnCollisionEnter2D read these without null checks, so they rely on
    /// Start having run.
    /// </summary>
    Rigidbody2D ball_rigidbody;
    CircleCollider2D ball_collider;
    SpriteRenderer sprite_renderer;
    /// <summary>
    /// Upward force for ordinary bounces; Blower_Force replaces it on Blower platforms. Each is
    /// applied once per hit through AddForce.
    /// </summary>
    public float Normal_Force;
    public float Blower_Force;
    public SoundScript sound;
    public GameObject Leaves;
    public GameObject BOBPowerUp;
    public GameObject GameOverScreen;
    public ScoreScript ScoreManager;
    /// <summary>
    /// Keyboard movement speed in units per second; tilt uses its own fixed factor of 13.
    /// </summary>
    public float speed = 10.0f;
    /// <summary>
    /// Stays true during play. It is set false on a fatal hit, here or in MonsterCollider, which
    /// stops Update from re-enabling the collider, so the ball falls through everything.
    /// </summary>
    public bool gameOver = true;
    public AudioSource audio;
    public AudioSource BG_Sound;
    public AudioSource Power_up_sound;
    public AudioSource GameOverSound;

    IEnumerator DefaultSize()
    {
        // Resets only y, so squashes of 0.8 and 0.6 both return to 1 after 0.1 s.
        yield return new WaitForSeconds(.1f);
        Vector3 scale = transform.localScale;
        scale.y = 1;
        transform.localScale = scale;
    }
    // Use this for initialization
    void Start ()
    {
        ball_rigidbody = gameObject.GetComponent<Rigidbody2D>();
        ball_collider = gameObject.GetComponent<CircleCollider2D>();
        sprite_renderer = gameObject.GetComponent<SpriteRenderer>();

        // GetInt returns 0 when "Sound" has never been stored, so sound starts muted until a
        // nonzero value is saved.
        if(PlayerPrefs.GetInt("Sound")==0)//SOUND_OFF
        {
            audio.mute = true;
            BG_Sound.mute = true;
            Power_up_sound.mute = true;
            GameOverSound.mute = true;
        }
        else//SOUND_ON
        {
            audio.mute = false;
            BG_Sound.mute = false;
            Power_up_sound.mute = false;
            GameOverSound.mute = false;
        }
    }

    void FixedUpdate()
    {
        // Runs each physics step, where Time.deltaTime is the fixed step. A tilt of 0.5 moves the
        // ball about 6.5 units per second, and keyboard input adds to this.
        transform.Translate(Input.acceleration.x * Time.deltaTime * 13, 0, 0);

        // Left wins when keys for both sides are held.
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            gameObject.transform.Translate(Vector3.left * Time.deltaTime * speed);
        }
        else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            gameObject.transform.Translate(Vector3.right * Time.deltaTime * speed);
        }
    }

    private void Update()
    {
        // Falling is negative y velocity. The check repeats every frame of the fall and sets the
        // same state each time.
        if (ball_rigidbody.velocity.y < 0 && gameOver)
        {
            ball_collider.enabled = true;
            sprite_renderer.sprite = Down;
        }
    }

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
        // Meter is truncated, but the comparison below uses the float. With Meter 57.9 and
        // HighScore 57, 57 < 57.9 holds and 57 is written again.
        int score = (int)ScoreManager.Meter;
        PlayerPrefs.SetInt("Player Score",score);
        int high_score = PlayerPrefs.GetInt("HighScore", 0);
        if (high_score < ScoreManager.Meter)
        {
            PlayerPrefs.SetInt("HighScore", score);
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        // Tags are tested in order, and only the first match responds to a contact.
        if (other.gameObject.tag == "Ground")
        {
            sound.SoundPlay(0);
            ball_rigidbody.AddForce(new Vector2(0, Normal_Force));
            ball_collider.enabled = false;
            sprite_renderer.sprite = Up;
            Vector3 scale = transform.localScale;
            // Ground squashes to 0.8; the other bouncing platforms use 0.6.
            scale.y = 0.8f;
            transform.localScale = scale;
            StartCoroutine(DefaultSize());
            
            // Leaves appear 0.2 units above the platform's origin.
            Instantiate(Leaves, new Vector3(other.transform.position.x,other.transform.position.y+0.2f,other.transform.position.z), Quaternion.identity);
        }
        else if (other.gameObject.tag == "LeftConveyer")
        {
            sound.SoundPlay(4);
            // The conveyor adds a sideways push of 75 units in its direction along with the normal
            // bounce.
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-75, Normal_Force));
            ball_collider.enabled = false;
            sprite_renderer.sprite = Up;
            Vector3 scale = transform.localScale;
            scale.y = 0.6f;
            transform.localScale = scale;
            StartCoroutine(DefaultSize());
        }
        else if (other.gameObject.tag == "RightConveyer")
        {
            sound.SoundPlay(4);
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(75, Normal_Force));
            ball_collider.enabled = false;
            sprite_renderer.sprite = Up;
            Vector3 scale = transform.localScale;
            scale.y = 0.6f;
            transform.localScale = scale;
            StartCoroutine(DefaultSize());
        }
        else if (other.gameObject.tag == "Blower")
        {
            sound.SoundPlay(1);
            ball_rigidbody.AddForce(new Vector2(0, Blower_Force));
            ball_collider.enabled = false;
            sprite_renderer.sprite = Power_Up;
            Vector3 scale = transform.localScale;
            scale.y = 0.6f;
            transform.localScale = scale;
            StartCoroutine(DefaultSize());
        }
        else if (other.gameObject.tag == "Broken Ground")
        {
            // A weak fixed push of 150. The collider stays enabled and the ball sprite is
            // unchanged; only the platform's sprite switches to Broken.
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 150));
            other.gameObject.GetComponent<SpriteRenderer>().sprite = Broken;
        }
        else if (other.gameObject.tag == "GameOverGround")
        {
            // With the power-up object active, this platform acts as a plain bounce. That bounce
            // neither disables the collider nor changes the sprite.
            if(!BOBPowerUp.activeSelf)
            {
                sprite_renderer.sprite = Fear;
                gameOver = false;
                sound.SoundPlay(9);
                ball_rigidbody.AddForce(new Vector2(0, 350));
                // Switching layers together with gameOver set false ends the ball's platform
                // interaction; RotateScript then makes it spin.
                gameObject.layer = LayerMask.NameToLayer("GameOverLayer");
                GetComponent<RotateScript>().enabled = true;
            }
            else
            {
                sound.SoundPlay(0);
                ball_rigidbody.AddForce(new Vector2(0, Normal_Force));
            }
        }
        else if (other.gameObject.tag == "Nest")
        {
            sound.SoundPlay(7);
            ball_rigidbody.AddForce(new Vector2(0, Normal_Force));
            ball_collider.enabled = false;
            sprite_renderer.sprite = Up;
            Vector3 scale = transform.localScale;
            scale.y = 0.6f;
            transform.localScale = scale;
            StartCoroutine(DefaultSize());
            // Makes the nest's child rigidbody dynamic, so physics takes it over.
            other.gameObject.GetComponentInChildren<Rigidbody2D>().isKinematic = false;
        }
        else if (other.gameObject.tag == "Wood")
        {
            sound.SoundPlay(10);
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, Normal_Force));
            other.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
            // Removing the box collider lets the wood fall freely as a dynamic body. The wood is
            // destroyed 3 s later.
            Destroy(other.gameObject.GetComponent<BoxCollider2D>());
            ball_collider.enabled = false;
            sprite_renderer.sprite = Up;
            Vector3 scale = transform.localScale;
            scale.y = 0.6f;
            transform.localScale = scale;
            StartCoroutine(DefaultSize());
            Destroy(other.gameObject,3);
        }
        else if(other.gameObject.tag == "Monster" && BOBPowerUp.activeSelf)
        {
            sound.SoundPlay(5);
            Destroy(other.gameObject);
        }
    }
}
