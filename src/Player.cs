/*
 * Tracks the player's lives and a shared power state, applies that state's scale and tint every
 * frame, and handles hits. playerStatus is static, so other scripts read it without holding a
 * reference, and Start resets it to small. Lives start at maxPlayerLifes on build index 1 and are
 * read from PlayerPrefs on other levels. Each frame they are capped at the maximum, and a count of
 * 0 or less calls GameOver. State 2 lasts 10 seconds, with a warning sound at 9.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {

    public GameObject myo;

    public int currentPlayerLifes;
    public int maxPlayerLifes;
    
    private int currentLevel;

    private Rigidbody2D rb2D; //bouncing when jumping on top of enemy head
    public GameObject playerGraphics;

    private PlayerController2D playerController;

    public LevelManager levelManager;

    public int jumpVelocity; // multiplier for up vel when hitting head of enemy

    /// <summary>
    /// State 2 uses the same 0.7 scale as small and differs only in tint and timer.
    /// </summary>
    public static int playerStatus = 0; //0 = small, 1 = big, 2 = invincible
    public Color normalColor;
    public Color alcoholColor;

    private float invincibilityTimer;

    public AudioClip invincibilityEndsAudio;

    ThalmicMyo thalmicMyo;

	void Start () {
        playerStatus = 0; //starting as small
        thalmicMyo = myo.GetComponent<ThalmicMyo>();

        rb2D = GetComponent<Rigidbody2D>();

        currentLevel = SceneManager.GetActiveScene().buildIndex;

        levelManager = FindObjectOfType<LevelManager>();

        playerController = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController2D> ();

        // On later levels the lives continue from the count that PauseMenu saved when the previous
        // level was completed.
        if (currentLevel != 1)
        {
            currentPlayerLifes = PlayerPrefs.GetInt("PlayerLifes");
        } else
        {
            currentPlayerLifes = maxPlayerLifes;
        }
	}

    void Update()
    {
        //player lifes limit
        if (currentPlayerLifes > maxPlayerLifes)
        {
            currentPlayerLifes = maxPlayerLifes;
        }

        //when life reaches 0 to game over
        if (currentPlayerLifes <= 0)
        {
            // GameOver loads a scene, so this fires each frame only until that load takes over.
            GameOver();
        }

        Status();
    }

    void Status()
    {
        if (playerStatus == 0)
        {
            if (playerController.moveHorizontal == 1)
            {
                transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            } else if (playerController.moveHorizontal == -1)
            {
                transform.localScale = new Vector3(-0.7f, 0.7f, 0.7f);
            }
            playerGraphics.GetComponent<SpriteRenderer>().color = normalColor;
        }

        if (playerStatus == 1)
        {
            if (playerController.moveHorizontal == 1)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
            else if (playerController.moveHorizontal == -1)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            playerGraphics.GetComponent<SpriteRenderer>().color = normalColor;
        }
        if (playerStatus == 2)
        {
            // The timer runs only in state 2 and goes back to 0 when the state expires. Example: a
            // frame that takes the timer from 8.99 to 9.01 plays the warning once, and the first
            // frame at 10 or more drops the player to small.
            invincibilityTimer += Time.deltaTime;

            if (invincibilityTimer > 9 && invincibilityTimer - Time.deltaTime <= 9) // the warning starts once, as 9 s pass
            {
                AudioSource source = GetComponent<AudioSource>();
                source.clip = invincibilityEndsAudio;
                source.volume = 0.5f;
                source.Play();
            }
            if (invincibilityTimer >= 10)
            {
                invincibilityTimer = 0;
                playerStatus = 0;
            }
            if (playerController.moveHorizontal == 1)
            {
                transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            else if (playerController.moveHorizontal == -1)
            {
                transform.localScale = new Vector3(-0.7f, 0.7f, 0.7f);
            }
            playerGraphics.GetComponent<SpriteRenderer>().color = alcoholColor;
        }
    }

    public void Die()
    {
        if(thalmicMyo.isPaired)
        {
            thalmicMyo.Vibrate(Thalmic.Myo.VibrationType.Short);
        }

        // A small player loses a life and respawns, and a big player shrinks and gets a second of
        // hit immunity. State 2 matches neither branch, so the hit is ignored apart from the
        // vibration.
        if (playerStatus <= 0)
        {
            playerStatus = 0;
            levelManager.RespawnPlayer();
            currentPlayerLifes--;
        } else if (playerStatus == 1)
        {
            playerStatus = 0;
            StartCoroutine(PlayerHitWhileBigCo());
        }
    }

    /// <summary>
    /// Turns off both colliders while the damage animation plays, then turns them back on;
    /// WaitForSeconds uses scaled time, so a pause stretches the immunity.
    /// </summary>
    public IEnumerator PlayerHitWhileBigCo()
    {
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        playerGraphics.GetComponent<Animation>().Play("player_damaged");
        yield return new WaitForSeconds(1f);
        GetComponent<CircleCollider2D>().enabled = true;
        GetComponent<BoxCollider2D>().enabled = true;
    }

    public void AddLife()
    {
        currentPlayerLifes++;
    }

    public void GameOver() //just resets all settings and returns to main menu
    {
        PlayerPrefs.SetInt("GameOverScore", ScoreManager.score);
        PlayerPrefs.SetInt("PlayerScore", 0);
        PlayerPrefs.SetInt("PlayerLifes", 5);
        Destroy(ThalmicHub.instance);
        SceneManager.LoadScene("MainMenu");
    }

    public void BounceOnEnemyKilled()
    {
        // Keeps the horizontal speed and replaces the vertical speed with jumpVelocity, giving a
        // fixed bounce height whatever the fall speed.
        Vector2 vel = rb2D.velocity;
        vel.y = jumpVelocity;
        rb2D.velocity = vel;
    }
}
