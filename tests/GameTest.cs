using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as a player does, through the example's terminal and scenes, from an empty
/// PlayerPrefs store on the main menu.
/// </summary>
public abstract class GameTest
{
	readonly Terminal terminal;

	protected GameTest()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		File.Delete(prefs);
		terminal = new Terminal(prefs);
	}

	/// <summary>Runs the commands; returns what the last one printed (show: the screen).</summary>
	protected string Run(params string[] commands)
	{
		string printed = null;
		foreach (string command in commands)
			printed = terminal.Run(command);
		return printed;
	}
	protected string Screen => Run("show");
	protected static string Scene => SceneManager.GetActiveScene().name;
	protected static bool Ended => EngineHost.quit;
	protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
	protected static Player Player => Find<Player>();

	/// <summary>Walks with the arrow keys until the player passes x.</summary>
	protected void WalkTo(float x)
	{
		string key = Player.transform.position.x < x ? "RightArrow" : "LeftArrow";
		Run("hold " + key);
		for (int frame = 0; frame < 600 && (Player.transform.position.x < x) == (key == "RightArrow"); frame++)
			Run("wait 1");
		Run("release " + key);
	}

	protected void Jump() => Run("key Space", "wait 60");
}
