/*
 * Runs when the main menu loads. It makes sure the current player has level 1 unlocked, then
 * inserts the last GameOverScore into a five-slot high-score table stored in PlayerPrefs. Finally
 * it clears GameOverScore so the same result is not inserted again.
 */
using UnityEngine;

public class MainMenuHighScoreSet : MonoBehaviour {

	bool highScoreOrdered;
	void Start () 
	{
		if (PlayerPrefs.GetInt ("Player" + PlayerPrefs.GetInt ("CurrentPlayer") + "Level") == 0) // if system noy played yet, first level unlocked
			PlayerPrefs.SetInt ("Player" + PlayerPrefs.GetInt ("CurrentPlayer") + "Level", 1);

		int holderInt =PlayerPrefs.GetInt("GameOverScore");
		string holderPlayer = (PlayerPrefs.GetInt("CurrentPlayer")).ToString() ;

		// Slots are tested from 5 up to 1, and each hit shifts the slot's old entry down one
		// place, bubbling the new score into position. For example, scores 50,40,30,20,10 with a
		// new 35 become 50,40,35,30,20, and the old 10 is dropped. The comparison is strict, so a
		// tie does not displace an existing entry.
		if(holderInt > PlayerPrefs.GetInt("HighScore5"))
		{
			PlayerPrefs.SetInt("HighScore5", holderInt);
			PlayerPrefs.SetString("HighScore5Player",holderPlayer);
		}
		if(holderInt > PlayerPrefs.GetInt("HighScore4"))
		{
			PlayerPrefs.SetInt("HighScore5",PlayerPrefs.GetInt("HighScore4"));
			PlayerPrefs.SetInt("HighScore4", holderInt);

			PlayerPrefs.SetString("HighScore5Player",PlayerPrefs.GetString("HighScore4Player"));
			PlayerPrefs.SetString("HighScore4Player",holderPlayer);
		}
		if(holderInt > PlayerPrefs.GetInt("HighScore3"))
		{
			PlayerPrefs.SetInt("HighScore4",PlayerPrefs.GetInt("HighScore3"));
			PlayerPrefs.SetInt("HighScore3", holderInt);

			PlayerPrefs.SetString("HighScore4Player",PlayerPrefs.GetString("HighScore3Player"));
			PlayerPrefs.SetString("HighScore3Player",holderPlayer);
		}
		if(holderInt > PlayerPrefs.GetInt("HighScore2"))
		{
			PlayerPrefs.SetInt("HighScore3", PlayerPrefs.GetInt("HighScore2"));
			PlayerPrefs.SetInt("HighScore2", holderInt);
			PlayerPrefs.SetString("HighScore3Player",PlayerPrefs.GetString("HighScore2Player"));
			PlayerPrefs.SetString("HighScore2Player",holderPlayer);
		}
		if(holderInt > PlayerPrefs.GetInt("HighScore1"))
		{
			PlayerPrefs.SetInt("HighScore2", PlayerPrefs.GetInt("HighScore1"));
			PlayerPrefs.SetInt("HighScore1",holderInt);
			PlayerPrefs.SetString("HighScore2Player",PlayerPrefs.GetString("HighScore1Player"));
			PlayerPrefs.SetString("HighScore1Player",holderPlayer);
		}

		PlayerPrefs.SetInt ("GameOverScore", 0);
	}
}
