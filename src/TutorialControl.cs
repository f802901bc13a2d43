using UnityEngine;

/// <summary>
/// This class controls the tutorial
/// </summary>
public class TutorialControl : MonoBehaviour {
	/// <summary>
	/// Texture of jump button
	/// </summary>
	public Texture2D jumpButton;

	/// <summary>
	/// Texture of throw button
	/// </summary>
	public Texture2D throwButton;
	

	/// <summary>
	/// Check if the user knows how to jump
	/// </summary>
	private bool learnedJump;

	/// <summary>
	/// Check if the user knows how to throw
	/// </summary>
	private bool learnedThrow;

	/// <summary>
	/// Rectangle of jump button
	/// </summary>
	private Rect jumpRect;

	/// <summary>
	/// Rectangle of throw button
	/// </summary>
	private Rect throwRect;

	/// <summary>
	/// Short delay to maintain attention of the users
	/// </summary>
	private float loadDelay;

	/// <summary>
	/// For countdown of the delay
	/// </summary>
	private float startTime;


	
	/// <summary>
	/// Run first!
	/// </summary>
	private void Start () {
		// Enable multitouch
		Input.multiTouchEnabled = true;
		
		// Reset the time scale to 1
		Time.timeScale = 1;

		// Initialize
		startTime = 0;
		// Seconds to wait after both gestures are learned before loading the game.
		loadDelay = 2;
		learnedJump = learnedThrow = false;

		// Initialize tectangles
		jumpRect = new Rect (0.1f * Screen.width, Screen.height / 2 - 0.125f * Screen.width,
		                     0.25f * Screen.width, 0.25f * Screen.width);
		// The buttons are square, a quarter of the width, and centred vertically. Screen.height /
		// 2 is integer division, so 481 gives 240.
		throwRect = new Rect (0.65f * Screen.width, Screen.height / 2 - 0.125f * Screen.width,
		                      0.25f * Screen.width, 0.25f * Screen.width);
	}

	/// <summary>
	/// Run for every GUI update
	/// </summary>
	private void OnGUI () {
		// If hasn't learned how to jump
		if (!learnedJump) {
			// Display the jump button
			GUI.DrawTexture (jumpRect, jumpButton);
			
			// Jump instruction
			if (Input.touchCount >= 1) {
				// Only the first touch, and only on its starting frame, is checked. The left half
				// teaches jump and the right half teaches throw.
				if (Input.GetTouch(0).phase == TouchPhase.Began) {
					if (Input.GetTouch(0).position.x < Screen.width/2) {
						learnedJump = true;
					}
				}
			}			
		}

		// If hasn't learned how to throw
		if (!learnedThrow) {
			// Display the throw button
			GUI.DrawTexture (throwRect, throwButton);
			
			// Throw instruction
			if (Input.touchCount >= 1) {
				if (Input.GetTouch(0).phase == TouchPhase.Began) {
					// A touch exactly on the midline counts for neither side.
					if (Input.GetTouch(0).position.x > Screen.width/2) {
						learnedThrow = true;
					}
				}
			}
		}

		// After learning both jump and throw...
		if (learnedJump && learnedThrow && startTime == 0) {
			// Zero marks "not started", so the delay counts from the first pass where both
			// gestures are learned. "learned" is then saved on every pass until the load.
			startTime = Time.time;
		}

		// After some delay...
		if (learnedJump && learnedThrow) {
			// Remember that the tutorial is finished
			PlayerPrefs.SetInt("learned", 1);

			// Do a short delay
			if (Time.time - startTime >= loadDelay) {
				// Then enter the game
				Application.LoadLevel ("main_level");
			}
		}
	}
}
