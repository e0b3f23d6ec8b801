/*
 * Draws a fixed instructions screen over a translucent backdrop, pairing each gesture icon with a
 * line of text. It returns to the MainMenu scene either through the on-screen return button or
 * when the Myo reports a Wave Out pose. Both paths go through returnToMenu, which destroys the hub
 * before loading the scene.
 */
using UnityEngine;
using Thalmic.Myo;
using UnityEngine.SceneManagement;

public class InstructionsManager : MonoBehaviour {

	/// <summary>
	/// Must be assigned in the inspector and carry a ThalmicMyo component, because Update reads
	/// that component every frame.
	/// </summary>
	public GameObject myo = null;
	public GUISkin skin;
	public Texture buttonReturn;
	public Texture gestureWaveOut;
	public Texture gestureFingersSpread;
    public Texture gestureFist;
	public Texture gestureWaveIn;
	public Texture gesturePan;
	public Texture gestureRotate;
	public Texture menuBackgroundTexture;

	void OnGUI()
	{
		GUI.skin = skin;
		// Alpha 0.7 lets the scene show through the backdrop, and the colour is reset to white
		// right after so the text and icons draw fully opaque.
		GUI.color = new Color(1f,1f,1f,0.7f);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), menuBackgroundTexture);
		GUI.color = Color.white;
		Rect instructionLabel  = new Rect (Screen.width / 2 - 200, 100, 400, 150);
		// Every icon and label below is placed relative to this 800-wide column centred on screen;
		// on a 1920-pixel-wide screen its x is 560, so the icons sit at 810 and their labels at
		// 910.
		Rect instructionLabelTexts  = new Rect (Screen.width / 2 - 400, 100, 800, 800);
		GUI.Label (instructionLabel, "Instructions", "HighScores");
		GUI.Label (new Rect (instructionLabelTexts.x + 200, instructionLabelTexts.y + 150, 300, 30), "While in Game","MenuItems");
		GUI.DrawTexture(new Rect (instructionLabelTexts.x + 250, instructionLabelTexts.y + 200, 60, 60), gestureWaveIn);
		GUI.Label(new Rect (instructionLabelTexts.x + 350, instructionLabelTexts.y + 210, 150, 30), " Wave In to Pause Game.", "MenuItems");
		GUI.DrawTexture(new Rect (instructionLabelTexts.x + 250, instructionLabelTexts.y + 300, 60, 60), gestureRotate);
		GUI.Label(new Rect (instructionLabelTexts.x + 350, instructionLabelTexts.y + 310, 150, 30), "Rotate clockwise to jump." ,"MenuItems");
		GUI.DrawTexture(new Rect (instructionLabelTexts.x + 250, instructionLabelTexts.y + 400, 60, 60), gesturePan);
		GUI.Label(new Rect (instructionLabelTexts.x + 350, instructionLabelTexts.y + 410, 150, 30), "Pan Up and Down to move." , "MenuItems");
		GUI.DrawTexture(new Rect (instructionLabelTexts.x + 250, instructionLabelTexts.y + 500, 60, 60), gestureFingersSpread);
		GUI.Label(new Rect (instructionLabelTexts.x + 350, instructionLabelTexts.y + 510, 150, 30), "Spread Fingers to Interact with objects ", "MenuItems");

		if (GUI.Button (new Rect (instructionLabelTexts.x - 50, Screen.height - 150, 100, 100), buttonReturn))
			returnToMenu ();

		GUI.DrawTexture(new Rect (instructionLabelTexts.x + 70, Screen.height - 130, 60, 60), gestureWaveOut);
	}

	void Update()
	{
		ThalmicMyo thalmicMyo = myo.GetComponent<ThalmicMyo> ();
		// The pose is read every frame with no last-pose tracking, so a Wave Out that is already
		// held when this scene starts returns to the menu at once.
		if (thalmicMyo.pose == Pose.WaveOut)
			returnToMenu ();
	}

	private void returnToMenu()
	{
		Destroy (ThalmicHub.instance); // kill myo before changing the level
		SceneManager.LoadScene ("MainMenu");
	}





}
