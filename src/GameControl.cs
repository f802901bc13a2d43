using System;
using UnityEngine;

/// <summary>
/// This class controls the game
/// </summary>
public class GameControl : MonoBehaviour {
	#region Game Element
	/// <summary>
	/// Block prefab
	/// </summary>
	public Transform block;

	/// <summary>
	/// Log prefab
	/// </summary>
	public Transform log;

	/// <summary>
	/// Egg prefab
	/// </summary>
	public Transform egg;
	#endregion

	#region Public Variables
	/// <summary>
	/// Time interval between each spawning obstacle
	/// </summary>
	public float obstacleSpawnDelay;

	/// <summary>
	/// The height difference between each layer of the log
	/// </summary>
	public float layerHeight;

	/// <summary>
	/// The sound of the egg crash
	/// </summary>
	public AudioClip failSound;
	#endregion

	#region Static Variables
	/// <summary>
	/// Store the score value
	/// </summary>
	private static int score;

	/// <summary>
	/// Store the best score value
	/// </summary>
	private static int bestScore;
	#endregion

	#region Private Variables
	/// <summary>
	/// Time when last time spawning object
	/// </summary>
	private float spawnTime;

	/// <summary>
	/// Recorded starting time
	/// </summary>
	private float startTime;

	/// <summary>
	/// Object pool
	/// </summary>
	private ObjectPool objectPool;

	/// <summary>
	/// Flag for playing audio only once
	/// </summary>
	private bool playAudio = true;
	#endregion


	#region Builtin Method
	/// <summary>
	/// Run first!
	/// </summary>
	private void Start () {
		// Reset the time scale to 1
		Time.timeScale = 1;
		
		// Turn on multi-touch function
		Input.multiTouchEnabled = true;

		// Get the object-pool from the scene
		objectPool = GetComponent<ObjectPool> ();

		// Initialize
		spawnTime = startTime = Time.time;
		// Static fields outlive scene reloads, so the previous run's score is cleared here.
		score = 0;
		// GetInt returns 0 when no best score has been saved yet.
		bestScore = PlayerPrefs.GetInt ("highscore");
	}
	
	/// <summary>
	/// Run for each frame
	/// </summary>
	private void Update () {
		// If the egg is not dead, spawnning obstacles like log, stone, jelly...
		if (!Egg.IsDead) {
			// Spawn obtacles
			SpawnObstacle ();
			
			// For making the game slightly changing (faster and slower)
			float runningTime = Time.time - startTime;
			// The delay swings between 0.6 and 0.7 seconds, repeating about every 6.3 seconds
			// (2π).
			obstacleSpawnDelay = 0.65f + 0.05f * Mathf.Cos (runningTime);
			
			// Score
			score = (int)Mathf.Floor (Time.time - startTime);
			
			// Determine the best score
			if (score > bestScore) {
				// The best score follows the live score during play, so the board shows a new
				// record at once. It is only written to disk after death.
				bestScore = score;
			}
		} else {
			// Play the fail sound
			if (playAudio) {
				audio.PlayOneShot(failSound);
				// The dead branch runs every frame, so this flag keeps the crash sound to a single
				// play.
				playAudio = false;
			}

			// Save the best score data
			PlayerPrefs.SetInt ("highscore", bestScore);
			// This runs on every frame after death, not once.
			PlayerPrefs.Save ();

			// Activate particles
			Vector3 position = egg.transform.position;
			position.z = -0.2f;

			// Called on every dead frame with the egg's current position.
			objectPool.ActivateParticle (position);
		}
	}
	#endregion

	#region Private Method
	/// <summary>
	/// Spawn different kinds of obstacles
	/// </summary>
	private void SpawnObstacle() {
		// Spawn the obstacle if the time difference is greater than obstacleSpawnDelay
		if (Time.time - spawnTime >= obstacleSpawnDelay && !Egg.IsDead) {
			// Refresh the spawn time
			spawnTime = Time.time;
			
			// Decide the spawning obstacle randomly
			int action = UnityEngine.Random.Range(0, 5);
			
			// Define local variables
			Vector2 blockButtomPosition = new Vector2 (8, 0);
			// New obstacles appear at x = 8 and later layers sit at multiples of layerHeight.
			Vector2 logButtomPosition = new Vector2 (8, layerHeight);
			// Raised two layers and shifted right by one layer height. With a layerHeight of 1.5
			// this gives (9.5, 3).
			Vector2 logTopPosition = new Vector2 (8 + layerHeight, 2 * layerHeight);
			
			// The integer Range excludes 5, so stone alone, log alone and log plus stone come up
			// 2/5, 2/5 and 1/5 of the time.
			switch (action) {
			case 0:
			case 1:
				// Spawn a block
				objectPool.ActivateStone (blockButtomPosition);  
				break;
			case 2:
			case 3:
				// Spawn a log
				objectPool.ActivateLog (logButtomPosition);
				break;
			case 4:
				// Spawn a combined log and block
				objectPool.ActivateLog (logTopPosition);
				objectPool.ActivateStone (blockButtomPosition);
				break;
			}
		}
	}
	#endregion

	#region Public Property
	/// <summary>
	/// Read-only score
	/// </summary>
	static public int Score {
		get {
			return score;
		}
	}

	/// <summary>
	/// Read-only best score
	/// </summary>
	static public int BestScore {
		get {
			return bestScore;
		}
	}
	#endregion
}
