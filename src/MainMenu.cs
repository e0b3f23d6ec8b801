/*
 * Runs the main menu: a fixed Start Game button plus a carousel of five options whose selected
 * entry is held in menuCounter. Myo poses, arrow keys and on-screen buttons all feed the same
 * handlers. Wave Out or Right Arrow moves the carousel forward and Wave In or Left Arrow moves it
 * back, wrapping at both ends. Fist starts a new game and Fingers Spread opens the selected
 * option. Each scene change destroys the hub first, and Hard Reset wipes stored scores and player
 * progress before opening player selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Thalmic.Myo;

public class MainMenu : MonoBehaviour {

	public GameObject myo = null;
	public GUISkin skin;
	public Texture buttonPlay;
	public Texture buttonExit;
	public Texture buttonInstructions;
	public Texture buttonLevels;
	public Texture buttonHighScores;
	public Texture buttonCreateNewPlayer;
	public Texture gestureFist;
	public Texture gestureFingersSpread;
	public Texture gestureWaveRight;
	public Texture gestureWaveLeft;
	public Texture menuBackgroundTexture;

	/// <summary>
	/// Kept within 0 to 4 by the wrap logic in Update: 0 levels, 1 high scores, 2 instructions, 3
	/// choose player, 4 exit.
	/// </summary>
	private int menuCounter; // menu counter for the tomeleri menu. menuCounter shows which menu otion is selected 
	/// <summary>
	/// Last seen pose, so a pose acts only on the frame it first appears; holding a fist does not
	/// call NewGame again every frame.
	/// </summary>
	private Pose _lastPose = Pose.Unknown;


	void OnGUI()
	{
		GUI.skin = skin;
		GUI.color = new Color(1,1,1,0.5f);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), menuBackgroundTexture);
		GUI.color = Color.white;
		GUI.Label (new Rect (Screen.width / 2 - (500 / 2), Screen.height / 2 - 350, 500, 200), "The Game");	
		Rect playRect = new Rect (Screen.width / 2 - (100 / 2), Screen.height/2-120, 100, 100);
		Rect playText = new Rect (Screen.width / 2 +60, Screen.height/2-50, 100, 50);
		Rect playGesture = new Rect (Screen.width / 2 +70, Screen.height/2 - 110, 60, 60);
		Rect levelsRect = new Rect (Screen.width / 2 - (100 / 2), Screen.height / 2  , 100, 100);
		Rect levelsText = new Rect (Screen.width / 2 +60, Screen.height/2 + 70, 100, 50);
		Rect levelsGesture = new Rect (Screen.width / 2 + 70, Screen.height/2 + 10, 60, 60);
		// These side rectangles hold faded previews, not the items their names suggest. On the
		// left, highScoreGesture shows the option Wave Out would reach, next to the wave-right
		// icon in highScoreText. On the right, waveOutMenuText shows the option Wave In would
		// reach, next to the wave-left icon.
		Rect highScoreGesture = new Rect (Screen.width / 2 - 200, Screen.height/2 +20, 60, 60);
		Rect highScoreText = new Rect (Screen.width / 2 - 250, Screen.height/2 +30, 40, 40);
		Rect waveOutMenuText = new Rect (Screen.width / 2 +230, Screen.height/2 +20, 60, 60);
		Rect waveInMenuText = new Rect (Screen.width / 2 +300, Screen.height/2 +30, 40, 40);



		if (GUI.Button (playRect, buttonPlay)) 
			NewGame ();
		GUI.Label (playText, "Start Game", "MenuItems");


		// Only the selected option gets a clickable button in the centre slot; its neighbours are
		// drawn as plain textures. With menuCounter 0, the right preview is Exit (index 4, one
		// step back with wrap) and the left preview is High Scores (index 1).
		if (menuCounter == 0) 
		{
			if (GUI.Button (levelsRect, buttonLevels))
				LevelSelectionPage();
			GUI.Label(levelsText, "Levels","MenuItems");

			// Alpha 100 of 255 fades the previews, and full white must be restored before the next
			// draws.
			GUI.color = new Color32(255, 255, 255, 100 );
			GUI.DrawTexture (waveOutMenuText, buttonExit);
			GUI.DrawTexture (highScoreGesture, buttonHighScores);
			GUI.color = new Color32(255, 255, 255, 255 );
		}
		else if (menuCounter == 1) 
		{
			if (GUI.Button (levelsRect, buttonHighScores))
				HighScoresPage();
			GUI.Label(levelsText, "High Scores","MenuItems");
			GUI.color = new Color32(255, 255, 255, 100 );
			GUI.DrawTexture (waveOutMenuText, buttonLevels);
			GUI.DrawTexture (highScoreGesture, buttonInstructions);
			GUI.color = new Color32(255, 255, 255, 255 );
		}
		else if (menuCounter == 2) 
		{
			if (GUI.Button (levelsRect, buttonInstructions))
				InstructionsPage();
			GUI.Label(levelsText, "Instructions","MenuItems");
			GUI.color = new Color32(255, 255, 255, 100 );
			GUI.DrawTexture (waveOutMenuText, buttonHighScores);
			GUI.DrawTexture (highScoreGesture, buttonCreateNewPlayer);
			GUI.color = new Color32(255, 255, 255, 255 );
		}
		else if (menuCounter == 3) 
		{
			if (GUI.Button (levelsRect, buttonCreateNewPlayer))
				CreateNewPlayerPage();
			GUI.Label(levelsText, "Choose Player","MenuItems");
			GUI.color = new Color32(255, 255, 255, 100 );
			GUI.DrawTexture (waveOutMenuText, buttonInstructions);
			GUI.DrawTexture (highScoreGesture, buttonExit);
			GUI.color = new Color32(255, 255, 255, 255 );
		}
		else 
		{
			if (GUI.Button (levelsRect, buttonExit))
				ExitGame();
			GUI.Label(levelsText, "Exit","MenuItems");
			GUI.color = new Color32(255, 255, 255, 100 );
			GUI.DrawTexture (waveOutMenuText, buttonCreateNewPlayer);
			GUI.DrawTexture (highScoreGesture, buttonLevels);
			GUI.color = new Color32(255, 255, 255, 255 );
		}



		GUI.DrawTexture (playGesture, gestureFist);
		GUI.DrawTexture (levelsGesture, gestureFingersSpread);

		GUI.color = new Color32(255, 255, 255, 100 );
		GUI.DrawTexture (waveInMenuText, gestureWaveLeft);
		GUI.DrawTexture (highScoreText, gestureWaveRight);
		GUI.color = new Color32(255, 255, 255, 255 );
		GUI.Label(new Rect(Screen.width/2 - 100,Screen.height-100,200,50), "Current Player : Player "+ PlayerPrefs.GetInt("CurrentPlayer").ToString(),"MenuItems");


		if(GUI.Button(new Rect(Screen.width-250,Screen.height-40,200,40),"Hard Reset"))
		{
			HardReset();
		}
	}
	




	void Update()
	{
		ThalmicMyo thalmicMyo = myo.GetComponent<ThalmicMyo> ();

		if (thalmicMyo.pose != _lastPose) {
			_lastPose = thalmicMyo.pose;

				// if fist is performed then start a new game
			if (thalmicMyo.pose == Pose.Fist) {
				NewGame ();
			}
			if (thalmicMyo.pose == Pose.FingersSpread) 
			{  // if fingers spread clicked gives action depending on current menu position
				// The switch mirrors the button drawn in OnGUI for the same menuCounter value, so
				// the gesture and the click open the same page.
				switch (menuCounter) {
				case 0:
					LevelSelectionPage ();
					break;
				case 1:
					HighScoresPage ();
					break;
				case 2:
					InstructionsPage ();
					break;
				case 3:
					CreateNewPlayerPage ();
					break;
				case 4:
					ExitGame ();
					break;
				default:
					ExitGame ();
					break;
				}
			}

			if (thalmicMyo.pose == Pose.WaveOut) { // if wave right clicked=move the menu right
				// Wraps forward: from 4 (Exit), the next Wave Out returns to 0 (Levels).
				if (menuCounter < 4)
					menuCounter++;
				else
					menuCounter = 0;
			}
			if (thalmicMyo.pose == Pose.WaveIn) {
				if (menuCounter > 0)
					menuCounter--;
				else
					menuCounter = 4;
			}
		}

		// The arrow keys repeat the wave logic outside the pose-change check, so they work whether
		// or not a pose changed this frame.
		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			if (menuCounter < 4)
				menuCounter++;
			else
				menuCounter = 0;
		}
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			if (menuCounter > 0)
				menuCounter--;
			else
				menuCounter = 4;
		}
	}

	void NewGame()
	{
		Destroy (ThalmicHub.instance); // kill myo before changing the level
		// Build index 1 is the first level, and LevelManager resets the score and lives when that
		// index loads.
		SceneManager.LoadScene (1);
	}
	void LevelSelectionPage()
	{
		Destroy (ThalmicHub.instance); // kill myo before changing the level
		SceneManager.LoadScene ("LevelSelection");
	}
	void HighScoresPage()
	{
		Destroy (ThalmicHub.instance); // kill myo before changing the level
		SceneManager.LoadScene ("HighScores");
	}
	void ExitGame()
	{
		Application.Quit ();
	}
	void InstructionsPage()
	{
		Destroy (ThalmicHub.instance); // kill myo before changing the level
		SceneManager.LoadScene ("Instructions");
	}
	void CreateNewPlayerPage()
	{
		Destroy (ThalmicHub.instance); // kill myo before changing the level
		SceneManager.LoadScene ("PlayerSelection");
	}
	/// <summary>
	/// Clears the five high-score slots and their owners, the pending GameOverScore and the
	/// per-player level keys. It then sets CurrentPlayer to 1 and NumOfPlayers to 0 before loading
	/// player selection.
	/// </summary>
	void HardReset()
	{
		PlayerPrefs.SetInt ("HighScore1", 0);
		PlayerPrefs.SetInt ("HighScore2", 0);
		PlayerPrefs.SetInt ("HighScore3", 0);
		PlayerPrefs.SetInt ("HighScore4", 0);
		PlayerPrefs.SetInt ("HighScore5", 0);
		PlayerPrefs.SetString ("HighScore1Player", string.Empty);
		PlayerPrefs.SetString ("HighScore2Player", string.Empty);
		PlayerPrefs.SetString ("HighScore3Player", string.Empty);
		PlayerPrefs.SetString ("HighScore4Player", string.Empty);
		PlayerPrefs.SetString ("HighScore5Player", string.Empty);
		PlayerPrefs.SetInt ("GameOverScore", 0);

		// Must run before NumOfPlayers is zeroed below, because its loop bound reads that stored
		// count.
		for(int i=0;i<PlayerPrefs.GetInt("NumOfPlayers");i++)
			PlayerPrefs.SetInt ("Player"+i+"Level", 0);
		PlayerPrefs.SetInt ("CurrentPlayer", 1);
		PlayerPrefs.SetInt ("NumOfPlayers", 0);
		Destroy (ThalmicHub.instance); // kill myo before changing the level
		SceneManager.LoadScene ("PlayerSelection");
	}



}
