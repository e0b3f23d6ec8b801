/*
 * Holds the run's score in a static field that other scripts raise through AddPoints. Every frame,
 * the score is written to the Text on the object tagged Score.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

    public static int score;
    public GameObject textObject;
    Text text;



	// Use this for initialization
	void Start ()
    {
	    textObject = GameObject.FindGameObjectWithTag("Score");
	    text = textObject.GetComponent<Text>();

	    // Treats a missing or non-positive saved score as a fresh start at 0.
	    if (PlayerPrefs.GetInt ("PlayerScore") <= 0)
        {
	        score = 0;
	    }else
        {
	        score = PlayerPrefs.GetInt("PlayerScore");
	    }

	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (score <= 0)
        {
	        score = 0;
	    }

	    text.text = score.ToString();
	
	}

    public static void AddPoints(int points)
    {
        score += points;
    }
}
