using UnityEngine;
using Thalmic.Myo;
using UnityEngine.SceneManagement;

public class HighScores : MonoBehaviour {

    public GameObject myo;                                  //the myo

    public GUISkin skin;                                    //our skin
    public Texture buttonReturn;                            //our return button texture
    public Texture buttonExit;                              //our exit button texture
    public Texture gestureFist;                             //our gesture fist texture
    public Texture gestureFingersSpread;                            //our gesture fingers spread texture
    public Texture gestureWaveOut;                          //our gesture wave out texture
    public Texture menuBackgroundTexture;                   //our menu background


    void OnGUI() {
        GUI.skin = skin;                                                                //set our skin
        GUI.color = new Color(1, 1, 1, 0.5f);                                           //set alpha channel
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), menuBackgroundTexture);                   //draw background
        GUI.color = Color.white;                                                          //reset alpha channel

        Rect labelRect = new Rect(Screen.width / 2 - 200, 100, 400, 150);       //our label Rectangle
        // Rows are placed from this box: x + 300 and y + 200 upward in steps of 50, e.g. rank 1 at
        // y 300, rank 5 at y 500.
        Rect templateRect = new Rect(Screen.width / 2 - 400, 100, 800, 800);    //our label template Rectangle

        
        GUI.Label(labelRect, "High Scores", "HighScores");                      //our label title    

        // Scores are shown as a chain: a zero score hides that rank and every rank below it, so a
        // gap at rank 2 hides ranks 3 to 5 even if they are set. Zero is the "empty" marker that
        // ResetScores writes.
        if (PlayerPrefs.GetInt("HighScore1") != 0)                  //if first high score is not 0
        {
            GUI.Label(new Rect(templateRect.x + 300, templateRect.y + 200, 150, 30), "1 :   " + PlayerPrefs.GetInt("HighScore1") 
                + " by  Player " + PlayerPrefs.GetString("HighScore1Player"), "MenuItems");        //our first high score

            if (PlayerPrefs.GetInt("HighScore2") != 0)                  //if second high score is not 0
            {
                GUI.Label(new Rect(templateRect.x + 300, templateRect.y + 250, 150, 30), "2 :   " + PlayerPrefs.GetInt("HighScore2")
                    + " by Player " + PlayerPrefs.GetString("HighScore2Player"), "MenuItems");    //our second high score

                if (PlayerPrefs.GetInt("HighScore3") != 0)                  //if third high score is not 0
                {
                    GUI.Label(new Rect(templateRect.x + 300, templateRect.y + 300, 150, 30), "3 :   " + PlayerPrefs.GetInt("HighScore3")
                        + " by Player " + PlayerPrefs.GetString("HighScore3Player"), "MenuItems");    //our third high score

                    if (PlayerPrefs.GetInt("HighScore4") != 0)                  //if fourth high score is not 0
                    {
                        GUI.Label(new Rect(templateRect.x + 300, templateRect.y + 350, 150, 30), "4 :   " + PlayerPrefs.GetInt("HighScore4")
                            + " by Player " + PlayerPrefs.GetString("HighScore4Player"), "MenuItems");    //our fourth high score

                        if (PlayerPrefs.GetInt("HighScore5") != 0)                  //if fifth high score is not 0
                        {
                            GUI.Label(new Rect(templateRect.x + 300, templateRect.y + 400, 150, 30), "5 :   " + PlayerPrefs.GetInt("HighScore5")
                                + " by Player " + PlayerPrefs.GetString("HighScore5Player"), "MenuItems");    //our fifth high score
                        }
                    }
                }
            }

        }
        // IMGUI buttons report a click only during the OnGUI pass that handles the event, so the
        // action runs inside this call.
        if (GUI.Button(new Rect(templateRect.x - 50, Screen.height - 150, 100, 100), buttonReturn))             //our return button
            {
                returnToMenu();
            }
        GUI.DrawTexture(new Rect(templateRect.x + 70, Screen.height - 130, 60, 60), gestureFist);   //gesture fist texture
            if (GUI.Button(new Rect(Screen.width - 300, Screen.height - 40, 250, 40), "Reset HighScores")) {        //our reset button
            ResetScores();
        }

        

    }

    void Update() {
        // Read every frame, so the gesture acts while the fist is held; assumes myo is assigned
        // and has a ThalmicMyo.
        ThalmicMyo thalmicMyo = myo.GetComponent<ThalmicMyo>();                 //our classic update, which also checks the myo
        // A fist returns to the menu like the return button, matching the fist icon drawn beside
        // it.
        if (thalmicMyo.pose == Pose.Fist)
        {
            returnToMenu();
        }
    }

    // On return we destroy the ThalmicHub instance and return back to the main menu, which will create another ThalmicHub instance
    // We need to recreate the ThalmicHub instance so the Myo Armband's will connect again.
    void returnToMenu()                             
    {
        // The hub is destroyed before loading so the main menu creates a fresh one and the
        // armbands reconnect.
        Destroy(ThalmicHub.instance);
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Each rank's score and player name are cleared together so no name is left on an empty rank.
    /// </summary>
    void ResetScores() {
        PlayerPrefs.SetInt("HighScore1", 0);
        PlayerPrefs.SetInt("HighScore2", 0);
        PlayerPrefs.SetInt("HighScore3", 0);
        PlayerPrefs.SetInt("HighScore4", 0);
        PlayerPrefs.SetInt("HighScore5", 0);
        PlayerPrefs.SetString("HighScore1Player", string.Empty);
        PlayerPrefs.SetString("HighScore2Player", string.Empty);
        PlayerPrefs.SetString("HighScore3Player", string.Empty);
        PlayerPrefs.SetString("HighScore4Player", string.Empty);
        PlayerPrefs.SetString("HighScore5Player", string.Empty);
        // The last game's score is cleared too, so it cannot be shown again after a reset.
        PlayerPrefs.SetInt("GameOverScore", 0);
    }
}
