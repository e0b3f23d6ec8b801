using UnityEngine;
using UnityEngine.UI;
using Thalmic.Myo;
using UnityEngine.SceneManagement;

/// <summary>
/// Level select screen; the tick sits below a lock icon and moves between at most five levels,
/// indexed 0 to 4.
/// </summary>
public class LevelSelManager : MonoBehaviour {

	public GameObject myo = null;
	/// <summary>
	/// Must hold at least five entries, because Start reads indices 0 to 4.
	/// </summary>
	public GameObject[] locks; // they also work as the position of the tick
	public bool[] levelUnlocked;
	public int positionSelector;
	public GUISkin skin;
	public Texture gestureFistTexture;
    public Texture gestureFingersSpreadTexture;
	public Texture exitButtonTexture;


	private float moveSpeed =2f; // tick movement speed
	/// <summary>
	/// Vertical offset from a lock to the tick; the same offset is used everywhere the target
	/// position is worked out.
	/// </summary>
	private float distanceBelow=-0.74f; // distance below each lock
	private Thalmic.Myo.Pose _lastPose = Thalmic.Myo.Pose.Unknown;


	void Start()
	{
		for(int i =1;i<=5;i++) // first thing first lets see which levels are unlocked
		{
			// The stored level is the highest unlocked level, counted from 1. For example, a
			// stored 3 unlocks indices 0, 1 and 2.
			if(PlayerPrefs.GetInt("Player"+PlayerPrefs.GetInt("CurrentPlayer")+"Level")<i)
				levelUnlocked [i-1] = false;
			else
				levelUnlocked [i-1] = true;
			if (levelUnlocked[i-1]) // if level unlocked then take off the lock icon above the level choice
				locks[i-1].SetActive(false);
		}

		// Starts on the highest unlocked level. A stored value of 0 would give index -1, so the
		// stored level must be at least 1 by now.
		positionSelector = PlayerPrefs.GetInt ("Player" + PlayerPrefs.GetInt ("CurrentPlayer") + "Level") - 1;
		print (PlayerPrefs.GetInt ("Player" + PlayerPrefs.GetInt ("CurrentPlayer") + "Level"));
		// checks which is the latest reached level and puts the tick above the latest level the player is able to reach.
			
		transform.position = locks [positionSelector].transform.position + new Vector3(0,distanceBelow,0); // snap the tick to the said position

	}
	
	void Update () 
	{
		//thalmic stuff
		ThalmicMyo thalmicMyo = myo.GetComponent<ThalmicMyo> ();
		// Moves the tick towards the selected lock at moveSpeed units per second, so it glides
		// rather than jumps.
		transform.position = Vector3.MoveTowards( transform.position, locks[positionSelector].transform.position + new Vector3(0,distanceBelow,0), moveSpeed * Time.deltaTime );

		// Acts only when the pose changes, so a held wave moves the tick one step, not one step
		// per frame.
		if (thalmicMyo.pose != _lastPose) {
			_lastPose = thalmicMyo.pose;

			// when waved out go to the next level
			if (thalmicMyo.pose == Pose.WaveOut && positionSelector < 4 && levelUnlocked[positionSelector+1]) {
				positionSelector++;
			}
			// if waved in then go to the level below
			if (thalmicMyo.pose == Pose.WaveIn  && positionSelector > 0) {
				positionSelector--;
			}
		}

		// key commands can be ignored for the packaging
		if (Input.GetKeyDown(KeyCode.RightArrow) && positionSelector < 4 && levelUnlocked[positionSelector+1])
			positionSelector++;
		if(Input.GetKeyDown(KeyCode.LeftArrow) && positionSelector > 0)
			positionSelector--;

		// Exact vector equality holds only once MoveTowards has reached the target, so a level
		// can't be started while the tick is still moving.
		if(transform.position == locks [positionSelector].transform.position + new Vector3(0,distanceBelow,0))
		{
				// when fist or space is presed then level starts if that level is reachable
				// other wise nothing happens
				if (Input.GetKeyDown (KeyCode.Space) || thalmicMyo.pose == Pose.Fist) {
					if (levelUnlocked [positionSelector]) {
						Destroy (ThalmicHub.instance); // kill myo before changing the level
						// Build index is the selection plus one, so level scenes must sit at build
						// indices 1 to 5.
						SceneManager.LoadScene (positionSelector + 1);
					}
				}
		}
	}
	void OnGUI()
	{
		GUI.skin = skin;
        if(GUI.Button(new Rect(Screen.width - 150, 50, 75, 75), exitButtonTexture,"PauseButton"))
        {
              
              goToMainMenu();
        }
        GUI.DrawTexture(new Rect(Screen.width - 60, 60, 50, 50), gestureFingersSpreadTexture);
		Rect infoBox = new Rect(Screen.width/2-125,Screen.height/2-250,260,400);  // boxes in gui

			// The fist hint shows only when the tick has stopped on an unlocked level, the same
			// rule that allows starting.
			if (transform.position == locks [positionSelector].transform.position + new Vector3 (0, distanceBelow, 0) && levelUnlocked[positionSelector])
				GUI.DrawTexture (new Rect (Screen.width / 2 - 60, 150, 120, 120), gestureFistTexture);
	
	}
	void goToMainMenu()
	{
		Destroy (ThalmicHub.instance); // kill myo before changing the level
		SceneManager.LoadScene ("MainMenu");
	}






}
