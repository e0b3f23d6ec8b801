using UnityEngine;
using Thalmic.Myo;
using UnityEngine.SceneManagement;

/// <summary>
/// Player select screen; the options are the players 0 to NumOfPlayers-1, as HardReset counts
/// them, and last a new player. Choosing one makes it the current player.
/// </summary>
public class PlayerSelManager : MonoBehaviour {

	public GameObject myo = null;
	public GUISkin skin;
	public Texture gestureFist;
	public Texture gestureWaveRight;
	public Texture gestureWaveLeft;
	public Texture menuBackgroundTexture;

	private int optionCounter; // the player under the selector; NumOfPlayers means a new player
	private Pose _lastPose = Pose.Unknown;

	void Start()
	{
		// starts on the current player if there is one, else on the new player
		optionCounter = Mathf.Min (PlayerPrefs.GetInt ("CurrentPlayer"), PlayerPrefs.GetInt ("NumOfPlayers"));
	}

	void OnGUI()
	{
		GUI.skin = skin;
		GUI.color = new Color(1,1,1,0.5f);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), menuBackgroundTexture);
		GUI.color = Color.white;
		GUI.Label (new Rect (Screen.width / 2 - 200, 100, 400, 150), "Choose Player", "HighScores");

		string option = optionCounter < PlayerPrefs.GetInt ("NumOfPlayers") ? "Player " + optionCounter : "New Player";
		if (GUI.Button (new Rect (Screen.width / 2 - 100, Screen.height / 2 - 25, 200, 50), option))
			ChoosePlayer ();
		GUI.DrawTexture (new Rect (Screen.width / 2 - 170, Screen.height / 2 - 30, 60, 60), gestureWaveLeft); // previous
		GUI.DrawTexture (new Rect (Screen.width / 2 + 110, Screen.height / 2 - 30, 60, 60), gestureWaveRight); // next
		GUI.DrawTexture (new Rect (Screen.width / 2 - 30, Screen.height / 2 + 40, 60, 60), gestureFist); // choose
	}

	void Update()
	{
		ThalmicMyo thalmicMyo = myo.GetComponent<ThalmicMyo> ();

		// Poses act only on change, so holding one pose fires its action once.
		if (thalmicMyo.pose != _lastPose) {
			_lastPose = thalmicMyo.pose;

			if (thalmicMyo.pose == Pose.Fist)
				ChoosePlayer ();
			if (thalmicMyo.pose == Pose.WaveOut)
				MoveSelector (1);
			if (thalmicMyo.pose == Pose.WaveIn)
				MoveSelector (-1);
		}

		if (Input.GetKeyDown (KeyCode.Space))
			ChoosePlayer ();
		if (Input.GetKeyDown (KeyCode.RightArrow))
			MoveSelector (1);
		if (Input.GetKeyDown (KeyCode.LeftArrow))
			MoveSelector (-1);
	}

	/// <summary>
	/// Steps through the players and the new player, wrapping at both ends.
	/// </summary>
	void MoveSelector(int step)
	{
		int options = PlayerPrefs.GetInt ("NumOfPlayers") + 1;
		optionCounter = (optionCounter + step + options) % options;
	}

	void ChoosePlayer()
	{
		if (optionCounter == PlayerPrefs.GetInt ("NumOfPlayers")) // a new player takes the next number
			PlayerPrefs.SetInt ("NumOfPlayers", optionCounter + 1);
		PlayerPrefs.SetInt ("CurrentPlayer", optionCounter);
		Destroy (ThalmicHub.instance); // kill myo before changing the level
		SceneManager.LoadScene ("MainMenu");
	}
}
