/*
 * Sets up per-level progress when a level scene starts. It handles player death by spawning
 * particles, hiding the player for respawnDelay seconds, then moving it back to the current
 * checkpoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelManager : MonoBehaviour {

	private Player player;
	public GameObject currentCheckpoint;
	private PlayerController2D playerController;
	public GameObject playerObject;

	public GameObject deathParticles;

	public float respawnDelay;
	private int currentLevel;

	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController2D>();
			
		currentLevel = SceneManager.GetActiveScene().buildIndex;
		// Build index 1 is the first level, so starting there begins a fresh run with score 0 and
		// 5 lives.
		if (currentLevel == 1) 
		{
			PlayerPrefs.SetInt("PlayerScore",0);
			PlayerPrefs.SetInt("PlayerLifes",5);
		}
		// the level just loaded is reached, so level select unlocks it
		string reached = "Player" + PlayerPrefs.GetInt("CurrentPlayer") + "Level";
		if (currentLevel > PlayerPrefs.GetInt(reached))
			PlayerPrefs.SetInt(reached, currentLevel);
	}
		
	public void RespawnPlayer()
	{
		// The coroutine is started by name, so this string must match the method name exactly.
		StartCoroutine ("RespawnPlayerDelayCo");
	}
	public IEnumerator RespawnPlayerDelayCo()
	{
		Instantiate (deathParticles, player.transform.position, player.transform.rotation);
		playerObject.SetActive (false);
		// WaitForSeconds counts scaled time, so the respawn takes longer while Time.timeScale is
		// lowered.
		yield return new WaitForSeconds (respawnDelay);
		playerObject.SetActive (true);
		player.transform.position = currentCheckpoint.transform.position;
	}
}
