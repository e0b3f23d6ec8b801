/*
 * Drives the main menu carousel and the HighScores, Instructions, LevelSelection and
 * PlayerSelection scenes from the terminal. Tests seed PlayerPrefs before the first wait, so that
 * the menu reads those values when it loads. Results are read from the active scene's name, from
 * the stored prefs, and from the labels and buttons that show prints. Keys that were never set
 * read as 0 through GetInt.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu, the score table, high scores, instructions and level select.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void TheCarouselTurnsBothWaysAndOpensTheOptionShown()
	{
		// The carousel opens on Levels. LeftArrow turns it to Exit and WaveOut turns it back,
		// RightArrow turns it to High Scores, and FingersSpread opens the option shown.
		Assert.Contains("label Levels", Run("wait 1", "show"));
		Assert.Contains("label Exit", Run("key LeftArrow", "show"));
		Assert.Contains("label Levels", Run("pose WaveOut", "show"));
		Assert.Contains("label High Scores", Run("key RightArrow", "show"));
		Assert.Contains("label Current Player : Player 0", Screen);
		Run("pose FingersSpread");
		Assert.Equal("HighScores", Scene);
	}

	[Fact]
	public void AnArrowPressedAsThePoseChangesTurnsTheCarouselOnce()
	{
		// The pose and the arrow in the same step are expected to cancel out, each turning the
		// carousel once, so Levels shows again.
		Run("wait 1", "pose WaveIn", "key RightArrow");
		Assert.Contains("label Levels", Screen);
	}

	[Fact]
	public void FistStartsLevelOneAndExitQuits()
	{
		// Fist starts Level1, and Quit returns to the menu. There LeftArrow shows Exit, and
		// FingersSpread sets EngineHost.quit.
		Run("wait 1", "pose Fist");
		Assert.Equal("Level1", Scene);
		Run("key Escape", "click Quit", "wait 1", "key LeftArrow", "pose FingersSpread");
		Assert.True(Ended);
	}

	[Fact]
	public void TheLastScoreBubblesIntoTheTableOnMenuLoad()
	{
		// Ranks 1 to 5 hold 10, 8, 6, 4 and 2 for player 1. Player 2's game-over score of 7 is
		// expected to enter at rank 3, moving 6 and 4 down one rank and dropping 2. The score is
		// then cleared to 0 and player 2's level is set to 1.
		int[] table = { 10, 8, 6, 4, 2 };
		for (int rank = 1; rank <= 5; rank++)
		{
			PlayerPrefs.SetInt("HighScore" + rank, table[rank - 1]);
			PlayerPrefs.SetString("HighScore" + rank + "Player", "1");
		}
		PlayerPrefs.SetInt("CurrentPlayer", 2);
		PlayerPrefs.SetInt("GameOverScore", 7);

		Run("wait 1");

		Assert.Equal(new[] { 10, 8, 7, 6, 4 }, Enumerable.Range(1, 5).Select(rank => PlayerPrefs.GetInt("HighScore" + rank)));
		Assert.Equal(new[] { "1", "1", "2", "1", "1" }, Enumerable.Range(1, 5).Select(rank => PlayerPrefs.GetString("HighScore" + rank + "Player")));
		Assert.Equal(0, PlayerPrefs.GetInt("GameOverScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player2Level"));
	}

	[Fact]
	public void HardResetClearsTheTableAndProgressThenAsksForAPlayer()
	{
		// Clicking Hard Reset on the menu clears the table, the player count and the levels, then
		// opens PlayerSelection with CurrentPlayer set to 1.
		PlayerPrefs.SetInt("HighScore1", 10);
		PlayerPrefs.SetString("HighScore1Player", "1");
		PlayerPrefs.SetInt("NumOfPlayers", 2);
		PlayerPrefs.SetInt("Player1Level", 4);

		Run("wait 1", "click Hard Reset");

		Assert.Equal("PlayerSelection", Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("HighScore1"));
		Assert.Equal("", PlayerPrefs.GetString("HighScore1Player"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Level"));
		Assert.Equal(0, PlayerPrefs.GetInt("NumOfPlayers"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentPlayer"));
	}

	[Fact]
	public void HighScoresShowTheRanksAsAChainAndReset()
	{
		// Rank 1 has a score and a player, and rank 3 has only a score. Rank 2 is empty, so rank 3
		// is expected to stay hidden. Reset HighScores empties the table, and Fist returns to the
		// menu.
		PlayerPrefs.SetInt("HighScore1", 30);
		PlayerPrefs.SetString("HighScore1Player", "2");
		PlayerPrefs.SetInt("HighScore3", 10);

		string screen = Run("wait 1", "key RightArrow", "pose FingersSpread", "show");

		Assert.Contains("label 1 :   30 by  Player 2", screen);
		Assert.DoesNotContain("label 3 :", screen);
		Run("click Reset HighScores");
		Assert.Equal(0, PlayerPrefs.GetInt("HighScore1"));
		Assert.DoesNotContain("label 1 :", Screen);
		Run("pose Fist");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void InstructionsReturnToTheMenuByButtonOrWaveOut()
	{
		// Three left turns and two right turns from Levels both reach Instructions, so the
		// carousel holds five options. Both buttonReturn and WaveOut lead back to the menu.
		Run("wait 1", "key LeftArrow", "key LeftArrow", "key LeftArrow", "pose FingersSpread");
		Assert.Equal("Instructions", Scene);
		Run("wait 1", "click buttonReturn");
		Assert.Equal("MainMenu", Scene);
		Run("wait 1", "key RightArrow", "key RightArrow", "pose FingersSpread", "pose WaveOut");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LevelSelectGlidesAmongUnlockedLevelsAndStartsOneOnceStopped()
	{
		// Player0Level 3 leaves levels 1 to 3 open, so only the last two locks are active.
		// RightArrow does not move the tick. WaveIn starts a glide; Space during it is ignored and
		// the fist hint is hidden. Once the glide has stopped, Space starts Level2.
		PlayerPrefs.SetInt("Player0Level", 3);
		Run("wait 1", "pose FingersSpread", "wait 1");
		var tick = Find<LevelSelManager>();
		Assert.Equal(new[] { false, false, false, true, true }, tick.locks.Select(l => l.activeSelf));
		Assert.Equal(new Vector3(0, -0.74f), tick.transform.position);

		Run("key RightArrow", "wait 60");
		Assert.Equal(new Vector3(0, -0.74f), tick.transform.position);
		Run("pose WaveIn", "key Space");
		Assert.Equal("LevelSelection", Scene);
		Assert.DoesNotContain("gestureFistTexture", Screen);
		Run("wait 60", "key Space");
		Assert.Equal("Level2", Scene);
	}

	[Fact]
	public void LevelSelectExitButtonReturnsToTheMenu()
	{
		Run("wait 1", "pose FingersSpread", "wait 1", "click exitButtonTexture");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void ChoosePlayerCreatesAndPicksPlayersAndHardResetStartsTheCountAgain()
	{
		// Two left turns open PlayerSelection, which offers New Player while no player exists;
		// Fist creates Player 0. RightArrow and Space there create Player 1 and raise NumOfPlayers
		// to 2. Clicking Player 0 picks it again, with its level at 1. Hard Reset empties the
		// list, so Space creates Player 0 again with a count of 1.
		Run("wait 1", "key LeftArrow", "key LeftArrow", "pose FingersSpread");
		Assert.Equal("PlayerSelection", Scene);
		Assert.Contains("button New Player", Run("wait 1", "key LeftArrow", "show"));
		Run("pose Fist", "wait 1");
		Assert.Contains("label Current Player : Player 0", Screen);

		Run("key LeftArrow", "key LeftArrow", "pose FingersSpread", "wait 1", "key RightArrow", "key Space", "wait 1");
		Assert.Contains("label Current Player : Player 1", Screen);
		Assert.Equal(2, PlayerPrefs.GetInt("NumOfPlayers"));
		Run("key LeftArrow", "key LeftArrow", "pose FingersSpread");
		Assert.Contains("button Player 1", Run("wait 1", "show"));
		Run("pose WaveIn", "click Player 0", "wait 1");
		Assert.Contains("label Current Player : Player 0", Screen);
		Assert.Equal(1, PlayerPrefs.GetInt("Player0Level"));

		Run("click Hard Reset", "wait 1");
		Assert.Contains("button New Player", Screen);
		Run("key Space", "wait 1");
		Assert.Contains("label Current Player : Player 0", Screen);
		Assert.Equal(1, PlayerPrefs.GetInt("NumOfPlayers"));
	}
}
