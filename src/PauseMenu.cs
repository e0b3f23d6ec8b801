/*
 * Runs the in-game pause screen and the level-complete screen. Both can be driven by Escape or by
 * Myo poses read from a ThalmicMyo component. Update turns the player controller off while
 * showMenu is set, acts on a pose only in the frame it changes, and pauses the game by setting
 * Time.timeScale to 0. OnGUI draws the overlay and its buttons, and the win layout replaces the
 * pause layout when showWinScreen is true. Every way out of the menu restores timeScale to 1, and
 * every one that loads a scene destroys ThalmicHub.instance first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour {


    public GameObject myo;
    public GameObject inGameUI;
    public bool showMenu = false;
    public bool showWinScreen = false;
    /// <summary>
    /// Separates the pause screen from the win screen, since both share showMenu; Escape and
    /// WaveOut act only while this is set.
    /// </summary>
    private bool showPauseScreen = false;

    /// <summary>
    /// Starts at Unknown, so the first pose detected counts as a change.
    /// </summary>
    private Thalmic.Myo.Pose _lastPose = Thalmic.Myo.Pose.Unknown;

    private int currentLevel;
    private int currentScore;

    private GameObject camera;
    private GameObject player;


    public GUISkin skin;
    public Texture menuBackgroundTexture;

    public Texture muteTexture;
    public Texture unmuteTexture;
    private Texture currentAudioTexture;

    public Texture gestureWaveOutTexture;
    public Texture gestureFistTexture;
    public Texture gestureFingersSpreadTexture;
    public Texture gestureWaveInTexture;

	// Use this for initialization
	void Start () {

        inGameUI.SetActive(true);

        currentLevel = SceneManager.GetActiveScene().buildIndex;

        player = GameObject.FindGameObjectWithTag("Player");
        camera = GameObject.FindGameObjectWithTag("MainCamera");

        // The button icon shows the action a press will take: the mute icon while audio is on, the
        // unmute icon while it is off.
        if (camera.GetComponent<AudioListener>().enabled == true)
        {
            currentAudioTexture = muteTexture;
        } else
        {
            currentAudioTexture = unmuteTexture;
        }
	}
	
	// Update is called once per frame
	void Update () {

        // Copied every frame so the win screen label shows the current score.
        currentScore = ScoreManager.score;

        ThalmicMyo thalmicMyo = myo.GetComponent<ThalmicMyo>();


        //Freezes the player if game paused
        if (showMenu)
        {
            // Because this is written every frame, the controller is forced back on in any frame
            // that has no menu.
            player.GetComponent<PlayerController2D>().enabled = false;
        } else
        {
            player.GetComponent<PlayerController2D>().enabled = true;
        }


        // Check if the pose has changed since last update.
        // The ThalmicMyo component of a Myo GameObject has a pose property that is set to the
        // currently detected pose (e.g. Pose.Fist for the user making a fist). If no pose is currently
        // detected, pose will be set to Pose.Rest. If pose detection is unavailable, e.g. because Myo
        // is not on a user's arm, pose will be set to Pose.Unknown.
        if (thalmicMyo.pose != _lastPose)
        {
            // Stored before acting, so a held pose fires only once; a pose must change before the
            // same action can fire again.
            _lastPose = thalmicMyo.pose;

            if (showMenu)
            {
                //Button handeling 
                if (thalmicMyo.pose == Thalmic.Myo.Pose.Fist)
                {
                    // Fist means Continue on the win screen and Resume on the pause screen,
                    // matching the icons drawn next to those buttons.
                    if (showWinScreen)
                    {
                        LoadNextLevel();
                    } else
                    {
                        resumeGame();
                    }
                }
                if (thalmicMyo.pose == Thalmic.Myo.Pose.WaveIn)
                {
                    goToMainMenu();
                }
                if (thalmicMyo.pose == Thalmic.Myo.Pose.WaveOut)
                {
                    // Try Again exists only on the pause screen, so WaveOut does nothing on the
                    // win screen.
                    if (showPauseScreen)
                    {
                        tryAgain();
                    }
                }
                if (thalmicMyo.pose == Thalmic.Myo.Pose.FingersSpread)
                {
                    changeAudioState();
                }

            }
            else
            {
                // WaveIn is the only pose that opens the menu during play. Quitting needs a later,
                // separate WaveIn, because the pose must change again before the menu branch runs.
                if(thalmicMyo.pose == Thalmic.Myo.Pose.WaveIn)
                {
                    Time.timeScale = 0;
                    showMenu = true;
                    showPauseScreen = true;
                }
            }
        }

        if (showMenu)
        {
            if (showPauseScreen)
            {
                // Escape resumes only from the pause screen; the win screen ignores it.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    resumeGame();
                }  
            }
        } else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Time.timeScale = 0;
                showMenu = true;
                showPauseScreen = true;
            }
        }
    }


    private void OnGUI()
    {
        if (showMenu)
        {

            GUI.skin = skin;

            GUI.color = new Color(1f, 1f, 1f, 0.7f);
            // The 0.7 alpha lets the game show through the backdrop; the colour goes back to fully
            // opaque below so the controls draw solid.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), menuBackgroundTexture);

            GUI.color = new Color(1f, 1f, 1f, 1f);


            //Game win screen
            if (showWinScreen)
            {
                GUI.Label(new Rect(Screen.width / 2 - 150, 150, 300, 50), "Level Completed!", "InGameMenuTitles");

                GUI.Label(new Rect(Screen.width / 2 - 130, 300, 300, 30), "Score Achieved : " + currentScore.ToString(), "MenuItems");
                GUI.Label(new Rect(Screen.width / 2 - 130, 250, 300, 30), "Completed Level : " + currentLevel, "MenuItems");

                // Positions are offsets from the screen centre; at a width of 1280, Continue
                // starts at x 690 with the fist icon at x 640 just to its left.
                if(GUI.Button(new Rect(Screen.width / 2 + 50, 400, 150, 40), "Continue"))
                {
                    LoadNextLevel();
                }
                GUI.DrawTexture(new Rect(Screen.width / 2, 400, 50, 50), gestureFistTexture);


                if (GUI.Button(new Rect(Screen.width / 2 - 200, 400, 100, 50), "Quit"))
                {
                    goToMainMenu();
                }
                GUI.DrawTexture(new Rect(Screen.width / 2 - 100, 400, 50, 50), gestureWaveInTexture);

                

            }
            else //menu in game
            {

                GUI.Label(new Rect(Screen.width / 2 - 150, 150, 300, 50), "Game Paused", "InGameMenuTitles");
                

                if (GUI.Button(new Rect(Screen.width / 2 - 20, 250, 150, 50), "Resume"))
                {
                    resumeGame();
                }
                GUI.DrawTexture(new Rect(Screen.width / 2 - 70, 250, 50, 50), gestureFistTexture);


                if (GUI.Button(new Rect(Screen.width / 2 - 20, 350, 150, 50), "Try Again"))
                {
                    tryAgain();
                }
                GUI.DrawTexture(new Rect(Screen.width / 2 - 70, 350, 50, 50), gestureWaveOutTexture);


                if (GUI.Button(new Rect(Screen.width / 2 - 20, 450, 150, 50), "Quit"))
                {
                    goToMainMenu();
                }
                GUI.DrawTexture(new Rect(Screen.width / 2 - 70, 450, 50, 50), gestureWaveInTexture);
            }

            

            //options
            if (GUI.Button(new Rect(Screen.width - 150, 100, 100, 100), currentAudioTexture))
            {
                changeAudioState();
            }
            GUI.DrawTexture(new Rect(Screen.width - 230, 115, 70, 70), gestureFingersSpreadTexture);
            
        }
    }

    private void LoadNextLevel()
    {
        Time.timeScale = 1;

        //Goes to main menu when last level is completed
        Destroy(ThalmicHub.instance);
        // Saves the score and lives to PlayerPrefs; ScoreManager and Player read these back in the
        // next scene.
        PlayerPrefs.SetInt("PlayerScore", ScoreManager.score);
        PlayerPrefs.SetInt("PlayerLifes", player.GetComponent<Player>().currentPlayerLifes);
        // Build index 5 is treated as the last level, so Player.GameOver saves the score and loads
        // MainMenu instead of index 6.
        if (currentLevel == 5)
        {
            player.GetComponent<Player>().GameOver();
        } else
        {
            SceneManager.LoadScene(currentLevel + 1);
        }
    }

    private void tryAgain()
    {
        Time.timeScale = 1;

        // Reloads the same build index without writing PlayerPrefs, so the score goes back to the
        // value saved when this level began.
        Destroy(ThalmicHub.instance);
        SceneManager.LoadScene(currentLevel);
    }

    private void changeAudioState()
    {
        // Flips the listener's state and swaps the icon, so the icon always shows the next action.
        if (camera.GetComponent<AudioListener>().enabled == true)
        {
            camera.GetComponent<AudioListener>().enabled = false;
            currentAudioTexture = unmuteTexture;
        }
        else
        {
            camera.GetComponent<AudioListener>().enabled = true;
            currentAudioTexture = muteTexture;
        }
    }

    private void goToMainMenu()
    {
        Time.timeScale = 1;
        Destroy(ThalmicHub.instance);

        //Reset player vars
        PlayerPrefs.SetInt("PlayerScore", 0);
        // Uses the same reset values as Player.GameOver, so a new run starts at score 0 with 5
        // lives.
        PlayerPrefs.SetInt("PlayerLifes", 5);

        SceneManager.LoadScene("MainMenu");
    }

    private void resumeGame()
    {
        Time.timeScale = 1;
        // Clearing both flags lets the next Update turn the player controller back on.
        showPauseScreen = false;
        showMenu = false;
    }
}
