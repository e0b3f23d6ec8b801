using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The first scripts run on the engine stand-in, in scenes made here.</summary>
public class EngineTests
{
	public EngineTests()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		File.Delete(prefs);
		EngineHost.Reset(prefs);
	}

	[Fact]
	public void MainMenuInsertsTheLastScoreIntoAFilledTable()
	{
		EngineHost.AddScene("MainMenu", () => new GameObject("MainMenu").AddComponent<MainMenuHighScoreSet>());
		EngineHost.Start("MainMenu");
		int[] table = { 10, 8, 6, 4, 2 };
		for (int rank = 1; rank <= 5; rank++)
		{
			PlayerPrefs.SetInt("HighScore" + rank, table[rank - 1]);
			PlayerPrefs.SetString("HighScore" + rank + "Player", "1");
		}
		PlayerPrefs.SetInt("CurrentPlayer", 2);
		PlayerPrefs.SetInt("GameOverScore", 7);

		EngineHost.Frame();

		Assert.Equal(new[] { 10, 8, 7, 6, 4 }, new[] { 1, 2, 3, 4, 5 }.Select(rank => PlayerPrefs.GetInt("HighScore" + rank)));
		Assert.Equal("2", PlayerPrefs.GetString("HighScore3Player"));
		Assert.Equal("1", PlayerPrefs.GetString("HighScore4Player"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameOverScore"));
	}

	[Fact]
	public void ABodyJumpingIntoACoinBoxFromBelowScores25()
	{
		EngineHost.AddScene("Box", () =>
		{
			var box = new GameObject("Box");
			box.transform.position = new Vector3(0, 3);
			box.AddComponent<BoxCollider2D>();
			var coins = box.AddComponent<SimpleItemBox>();
			coins.Coin = new GameObject("Coin");
			coins.Coin.SetActive(false);
			coins.SpawnLocation = box;
			coins.timesToTake = 1;
			var player = new GameObject("Player") { tag = "Player" };
			player.AddComponent<BoxCollider2D>();
			player.AddComponent<Rigidbody2D>().velocity = new Vector2(0, 8);
		});
		EngineHost.Start("Box");
		ScoreManager.score = 0;

		for (int frame = 0; frame < 30; frame++)
			EngineHost.Frame();

		Assert.Equal(25, ScoreManager.score);
		Assert.Contains(EngineHost.All<Transform>(), t => t.gameObject.name == "Coin(Clone)");
	}
}
