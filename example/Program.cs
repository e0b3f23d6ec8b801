using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Thalmic.Myo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity host from the terminal: one command a line, each running at least one frame.
/// It wears the armband for the player, handing its state to every ThalmicMyo each frame.
/// </summary>
public class Terminal
{
	Pose pose = Pose.Unknown, handed = Pose.Unknown;
	float pitch;
	Vector3 accelerometer;
	string scene;

	public Terminal(string prefsFile)
	{
		EngineHost.Reset(prefsFile);
		Scenes.Register();
		EngineHost.Start("MainMenu");
		scene = SceneManager.GetActiveScene().name;
	}

	public bool Ended => EngineHost.quit;

	/// <summary>Runs one command and returns what it prints.</summary>
	public string Run(string line)
	{
		var words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		int frames = 1;
		var printed = new StringBuilder();
		void Step()
		{
			Frame();
			if (SceneManager.GetActiveScene().name != scene)
				printed.AppendLine(scene = SceneManager.GetActiveScene().name);
		}
		switch (words[0])
		{
			case "key": EngineHost.Press(Enum.Parse<KeyCode>(argument, true)); break;
			case "hold": EngineHost.Hold(Enum.Parse<KeyCode>(argument, true)); break;
			case "release": EngineHost.Release(Enum.Parse<KeyCode>(argument, true)); break;
			case "pose":
				var gesture = Enum.Parse<Pose>(argument, true);
				if (handed != Pose.Rest && handed != Pose.Unknown)
					Step(); // the arm rests between two gestures
				pose = gesture;
				break;
			case "tilt": pitch = float.Parse(argument, CultureInfo.InvariantCulture); break;
			case "accel": accelerometer.x = float.Parse(argument, CultureInfo.InvariantCulture); break;
			case "click":
				if (!EngineHost.Click(argument))
					return "no button \"" + argument + "\" on the screen\n";
				break;
			case "wait": frames = int.Parse(argument); break;
			case "show": break;
			default: return "commands: key, hold, release NAME; pose NAME; tilt DEGREES; accel X; click TEXT; wait N; show; quit\n";
		}
		for (int i = 0; i < frames && !Ended; i++)
			Step();
		if (words[0] == "show")
			Show(printed);
		return printed.ToString();
	}

	void Frame()
	{
		foreach (var myo in EngineHost.All<ThalmicMyo>())
		{
			myo.isPaired = true;
			myo.pose = pose;
			myo.accelerometer = accelerometer;
			myo.transform.rotation = Quaternion.Euler(pitch, 0, 0);
		}
		EngineHost.Frame();
		handed = pose;
		if (pose != Pose.Unknown)
			pose = Pose.Rest;
	}

	void Show(StringBuilder screen)
	{
		foreach (var drawn in EngineHost.drawn)
			screen.AppendLine($"{drawn.kind} {drawn.text}{(drawn.alpha < 1 ? " (dim)" : "")}");
		foreach (var text in EngineHost.All<Text>())
			screen.AppendLine("text " + text.text);
		foreach (var sprite in EngineHost.All<SpriteRenderer>().Where(s => s.transform.parent == null))
			screen.AppendLine($"sprite {sprite.gameObject.name} at {sprite.transform.position}");
		var player = UnityEngine.Object.FindObjectOfType<Player>();
		if (player)
			screen.AppendLine($"player at {player.transform.position}, lives {player.currentPlayerLifes}, status {Player.playerStatus}");
		var vibration = EngineHost.All<ThalmicMyo>().Select(m => m.lastVibration).FirstOrDefault(v => v != null);
		if (vibration != null)
			screen.AppendLine("vibration " + vibration);
	}

	static void Main()
	{
		var terminal = new Terminal(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Console.WriteLine(SceneManager.GetActiveScene().name);
		string line;
		while (!terminal.Ended && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			try
			{
				Console.Write(terminal.Run(line));
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException)
			{
				Console.WriteLine(e.Message);
			}
	}
}
