using UnityEngine;
using Xunit;

/// <summary>Level 1, started from the main menu with a fist.</summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// The first wait lets the main menu start before the Fist pose is read. The second wait lets
	/// Level1 load, so Find and Player see that level's objects.
	/// </summary>
	public LevelTests() => Run("wait 1", "pose Fist", "wait 1");

	/// <summary>
	/// Reads the current Player on every call, because a death or a reload replaces the object and
	/// a stored reference would point at the old one.
	/// </summary>
	static Vector3 PlayerAt => Player.transform.position;

	[Fact]
	public void ArrowsWalkAndFlipThePlayerAndSpaceJumpsOnlyFromTheGround()
	{
		// WalkTo holds RightArrow here, which is expected to leave the player facing right at
		// scale 0.7. Holding LeftArrow is expected to set the Animator's isMoving flag and flip
		// the scale to -0.7.
		WalkTo(2);
		Assert.Equal(0.7f, Player.transform.localScale.x);
		Run("hold LeftArrow", "wait 5");
		Assert.True(Player.playerGraphics.GetComponent<Animator>().GetBool("isMoving"));
		Run("release LeftArrow");
		Assert.True(PlayerAt.x < 2);
		Assert.Equal(-0.7f, Player.transform.localScale.x);

		Run("key Space", "wait 10");
		Assert.True(PlayerAt.y > 1);
		Run("key Space");
		Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y < 8);
		Run("wait 120");
		Assert.Equal(0.49f, PlayerAt.y, 0.01f);
	}

	[Fact]
	public void TheArmbandWalksByPitchAndJumpsWhenTheAccelerometerDrops()
	{
		// Tilt drives the armband: 45 is expected to walk the player right, and 300 to turn it
		// left, which shows as a negative x scale.
		Run("tilt 45", "wait 30");
		Assert.True(PlayerAt.x > 1);
		Run("tilt 300", "wait 10", "tilt 0");
		Assert.Equal(-0.7f, Player.transform.localScale.x);

		Run("wait 10");
		Assert.Equal(0.49f, PlayerAt.y, 0.01f);
		// A reading of 1 followed by 0 is a drop, which is expected to jump the player; the shown
		// accel x label then reads 0 again.
		Run("accel 1", "accel 0", "wait 10");
		Assert.True(PlayerAt.y > 1);
		Assert.Contains("label accel x : 0", Screen);
	}

	[Fact]
	public void TheCameraFollowsAndTheWallStopsTheWayBack()
	{
		WalkTo(12);
		var wall = Find<NotBackMovingCollider>().transform;
		Assert.Equal(PlayerAt.x - 5, wall.position.x, 0.1f);
		Run("wait 60");
		var camera = Find<CameraFollow>().transform.position;
		// After 60 more waits the camera should sit between the player and 3 units ahead of it, at
		// a height of 1.
		Assert.InRange(camera.x, PlayerAt.x, PlayerAt.x + 3);
		Assert.Equal(1, camera.y, 0.01f);

		Run("hold LeftArrow", "wait 120", "release LeftArrow");
		Assert.Equal(wall.position.x + 0.85f, PlayerAt.x, 0.01f);
	}

	[Fact]
	public void ACoinBoxHitFromBelowGives25PointsUpToItsLimit()
	{
		// Jumping from x 3.8 is expected to hit the coin box from below. Five hits give only three
		// payouts of 25 (75 in all), and after them no SimpleItemBox is left.
		WalkTo(3.8f);
		Jump();
		Assert.Equal(25, ScoreManager.score);
		Assert.Contains("sprite Coin(Clone) at (4.00, 4.00, 0.00)", Screen);
		Assert.Contains("text 25", Screen);

		Jump();
		Jump();
		Jump();
		Jump();
		Assert.Equal(75, ScoreManager.score);
		Assert.Null(Find<SimpleItemBox>());
	}

	[Fact]
	public void ThePowerBoxGivesMilkWhenSmallAlcoholWhenBigAndThePizzaBoxOnePizza()
	{
		// A small player gets Milk from the power box, and a second hit gives no Alcohol. Try
		// Again reloads the level, and playerStatus is then set to 1 by hand so that the same box
		// gives Alcohol.
		WalkTo(7.8f);
		Jump();
		Assert.Contains("sprite Milk(Clone)", Screen);
		Jump();
		Assert.DoesNotContain("Alcohol", Screen);

		Run("key Escape", "click Try Again", "wait 1");
		Player.playerStatus = 1;
		WalkTo(7.8f);
		Jump();
		Assert.Contains("sprite Alcohol(Clone)", Screen);

		WalkTo(11.8f);
		Jump();
		Jump();
		// Two hits on the pizza box must leave exactly one Pizza(Clone) in the scene.
		Assert.Single(EngineHost.All<Transform>(), t => t.gameObject.name == "Pizza(Clone)");
	}

	[Fact]
	public void DyingSmallLeavesParticlesAndRespawnsAtTheCheckpointWithALifeLess()
	{
		// Die on a small player removes it, triggers a short vibration and leaves
		// DestroyParticles. After 60 waits the particles are gone and the player is back at x 0
		// with 4 of its 5 lives.
		WalkTo(3);
		Player.Die();
		Run("wait 1");
		Assert.Contains("vibration Short", Screen);
		Assert.Null(Player);
		Assert.NotNull(Find<DestroyParticles>());

		Run("wait 60");
		Assert.Equal(0, PlayerAt.x, 0.01f);
		Assert.Equal(4, Player.currentPlayerLifes);
		Assert.Null(Find<DestroyParticles>());
	}

	[Fact]
	public void DyingBigShrinksWithASecondWithoutCollidersAndInvincibleIgnoresIt()
	{
		// A big player (status 1) that dies shrinks to 0, loses its box collider and plays
		// player_damaged. After 61 waits its circle collider is on again and no life has been
		// taken. At status 2, Die changes nothing.
		Player.playerStatus = 1;
		Player.Die();
		Assert.Equal(0, Player.playerStatus);
		Assert.False(Player.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal("player_damaged", Player.playerGraphics.GetComponent<Animation>().lastPlayed);
		Run("wait 61");
		Assert.True(Player.GetComponent<CircleCollider2D>().enabled);
		Assert.Equal(5, Player.currentPlayerLifes);

		Player.playerStatus = 2;
		Player.Die();
		Assert.Equal(2, Player.playerStatus);
		Assert.Equal(5, Player.currentPlayerLifes);
	}

	[Fact]
	public void InvincibilityEndsAfterTenSecondsWithItsSound()
	{
		// After 545 waits status 2 still holds: the ending clip has been started once and the
		// graphics are tinted alcoholColor. 60 more waits end it and the status returns to 0.
		Player.playerStatus = 2;
		Run("wait 545");
		Assert.Equal(2, Player.playerStatus);
		var sound = Player.GetComponent<AudioSource>();
		Assert.Equal("invincibilityEndsAudio", sound.clip.name);
		Assert.Equal(1, sound.timesPlayed);
		Assert.Equal(Player.alcoholColor, Player.playerGraphics.GetComponent<SpriteRenderer>().color);
		Run("wait 60");
		Assert.Equal(0, Player.playerStatus);
	}

	[Fact]
	public void LivesStopAtTheMaximumAndABounceSetsTheJumpVelocity()
	{
		// AddLife at the maximum of 5 leaves 5, and from 3 it gives 4. A bounce is expected to set
		// the upward velocity to jumpVelocity exactly.
		Player.AddLife();
		Run("wait 1");
		Assert.Equal(5, Player.currentPlayerLifes);
		Player.currentPlayerLifes = 3;
		Player.AddLife();
		Assert.Equal(4, Player.currentPlayerLifes);

		Player.BounceOnEnemyKilled();
		Assert.Equal((float)Player.jumpVelocity, Player.GetComponent<Rigidbody2D>().velocity.y);
	}

	[Fact]
	public void TheLastLifeLostEndsTheGameWithTheScoreInTheTable()
	{
		// Earns one coin of 25 and then loses the last life. After 63 waits the game is on
		// MainMenu, where the score has entered rank 1 under player "0".
		WalkTo(3.8f);
		Jump();
		Player.currentPlayerLifes = 1;
		Player.Die();
		Run("wait 63");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(25, PlayerPrefs.GetInt("HighScore1"));
		Assert.Equal("0", PlayerPrefs.GetString("HighScore1Player"));
	}

	[Fact]
	public void TheStairsTakeThePlayerUpOnlyFromInside()
	{
		// LeftControl at x 10 is outside the stairs, so the player stays near 10 and no travel
		// prompt shows. At 15.8 the prompt shows, and LeftControl moves the player to (22, 3.49)
		// and plays the stairs' sound once.
		WalkTo(10);
		Run("key LeftControl");
		Assert.Equal(10, PlayerAt.x, 0.3f);
		Assert.DoesNotContain("to travel", Screen);

		WalkTo(15.8f);
		Assert.Contains("label to travel", Screen);
		Run("key LeftControl", "wait 30");
		Assert.Equal(22, PlayerAt.x, 0.01f);
		Assert.Equal(3.49f, PlayerAt.y, 0.01f);
		Assert.Equal(1, Find<Stairs>().GetComponent<AudioSource>().timesPlayed);
	}

	[Fact]
	public void TheStairsAnswerFingersSpread()
	{
		// FingersSpread is expected to use the stairs just as LeftControl does.
		WalkTo(15.8f);
		Run("pose FingersSpread", "wait 30");
		Assert.Equal(22, PlayerAt.x, 0.01f);
	}

	[Fact]
	public void TheSpikePipeReplaysEveryDelayButNotWhilePaused()
	{
		// The pipe's animation starts once on load and once more after 120 waits. Escape pauses
		// the game, and 240 waits while paused add no play.
		var animation = Find<Spike_Pipe_Up_Down>().GetComponent<Animation>();
		Assert.Equal(1, animation.timesPlayed);
		Run("wait 120");
		Assert.Equal(2, animation.timesPlayed);
		Run("key Escape", "wait 240");
		Assert.Equal(2, animation.timesPlayed);
	}

	[Fact]
	public void EscapePausesAndResumesAndTryAgainReloads()
	{
		// The jump earns 25 first, so that the reload's reset to 0 can be seen. While paused, a
		// held RightArrow moves nothing: timeScale is 0 and the controller is disabled. Resuming
		// with the key still held walks the player past 4.
		WalkTo(3.8f);
		Jump();
		Run("key Escape", "hold RightArrow", "wait 10");
		Assert.Contains("label Game Paused", Screen);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Player.GetComponent<PlayerController2D>().enabled);
		Assert.True(PlayerAt.x < 4);

		Run("key Escape", "wait 10", "release RightArrow");
		Assert.True(PlayerAt.x > 4);
		Assert.DoesNotContain("Game Paused", Screen);

		Run("key Escape", "click Try Again", "wait 1");
		Assert.Equal("Level1", Scene);
		Assert.Equal(0, PlayerAt.x, 0.01f);
		Assert.Equal(0, ScoreManager.score);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PosesPauseResumeRetryAndQuit()
	{
		// WaveIn pauses and Fist resumes. While paused, WaveOut retries and puts the player back
		// at x 0, and two WaveIns quit to MainMenu with PlayerLifes stored as 5.
		Run("pose WaveIn");
		Assert.Equal(0, Time.timeScale);
		Run("pose Fist");
		Assert.Equal(1, Time.timeScale);

		WalkTo(2);
		Run("pose WaveIn", "pose WaveOut", "wait 1");
		Assert.Equal(0, PlayerAt.x, 0.01f);

		Run("pose WaveIn", "pose WaveIn");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerLifes"));
	}

	[Fact]
	public void TheLastLevelCompletedEndsTheGameIntoTheTable()
	{
		// Player0Level 5 unlocks level 5, and from level select Space is expected to start Level5.
		// The win overlay is turned on by setting the PauseMenu fields directly. Escape must not
		// hide it, and Continue after the last level goes to MainMenu, where the score enters the
		// table.
		PlayerPrefs.SetInt("Player0Level", 5);
		Run("key Escape", "click Quit", "wait 1", "pose FingersSpread", "wait 1", "key Space", "wait 1");
		Assert.Equal("Level5", Scene);
		WalkTo(3.8f);
		Jump();

		var overlay = Find<PauseMenu>();
		overlay.showMenu = overlay.showWinScreen = true;
		string screen = Screen;
		Assert.Contains("label Level Completed!", screen);
		Assert.Contains("label Completed Level : 5", screen);
		Assert.Contains("label Score Achieved : 25", screen);
		Run("key Escape");
		Assert.Contains("label Level Completed!", Screen);

		Run("click Continue");
		Assert.Equal("MainMenu", Scene);
		Run("wait 1");
		Assert.Equal(25, PlayerPrefs.GetInt("HighScore1"));
	}

	[Fact]
	public void WaveInOnTheLevelCompleteOverlayQuitsToTheMenu()
	{
		// On the win overlay WaveOut is expected to do nothing, while WaveIn quits to MainMenu.
		var overlay = Find<PauseMenu>();
		overlay.showMenu = overlay.showWinScreen = true;
		Run("pose WaveOut");
		Assert.Equal("Level1", Scene);
		Run("pose WaveIn");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void TheAudioButtonMutesAndItsIconFollows()
	{
		// A texture button records its texture's name as its text, so "click muteTexture" presses
		// it. Muting disables the camera's AudioListener and swaps the icon, and FingersSpread
		// turns the sound back on.
		var listener = Find<CameraFollow>().GetComponent<AudioListener>();
		Assert.Contains("button muteTexture", Run("key Escape", "show"));
		Run("click muteTexture");
		Assert.False(listener.enabled);
		Assert.Contains("button unmuteTexture", Screen);
		Run("pose FingersSpread");
		Assert.True(listener.enabled);
		Assert.Contains("button muteTexture", Screen);
	}

	[Fact]
	public void ContinueCarriesScoreAndLivesAndUnlocksTheNextLevel()
	{
		// After one coin and one death, Fist on the win overlay continues to Level2 with score 25
		// and 4 lives. In level select afterwards, the arrows and Space are expected to start
		// Level2, which is now unlocked.
		WalkTo(3.8f);
		Jump();
		Player.Die();
		Run("wait 61");
		var overlay = Find<PauseMenu>();
		overlay.showMenu = overlay.showWinScreen = true;
		Run("pose Fist", "wait 1");
		Assert.Equal("Level2", Scene);
		Assert.Equal(25, ScoreManager.score);
		Assert.Equal(4, Player.currentPlayerLifes);

		Run("key Escape", "click Quit", "wait 1", "pose FingersSpread", "wait 1", "key LeftArrow", "wait 60", "key RightArrow", "wait 60", "key Space");
		Assert.Equal("Level2", Scene);
	}
}
