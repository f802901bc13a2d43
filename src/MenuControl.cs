using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// This class controls the menu
/// </summary>
public class MenuControl : MonoBehaviour {
	/// <summary>
	/// Texture of play button
	/// </summary>
	public Texture2D playButton;

	/// <summary>
	/// Texture of rank button
	/// </summary>
	public Texture2D rankButton;

	/// <summary>
	/// Texture of sign button
	/// </summary>
	public Texture2D signButton;

	/// <summary>
	/// Texture of logo
	/// </summary>
	public Texture2D logo;

	/// <summary>
	/// GUI skin
	/// </summary>
	public GUISkin guiSkin;
	
	/// <summary>
	/// The sound when clicking buttons
	/// </summary>
	public AudioClip clickSound;

	/// <summary>
	/// Sign button GUI Style
	/// </summary>
	public GUIStyle signBtnStyle;

	/// <summary>
	/// Rectangle of the rank button
	/// </summary>
	private Rect rankBtnRect;

	/// <summary>
	/// Rectangle of the play button
	/// </summary>
	private Rect playBtnRect;

	/// <summary>
	/// Rectangle of the logo
	/// </summary>
	private Rect logoRect;

	/// <summary>
	/// Rectangle of the username
	/// </summary>
	private Rect signRect;

	/// <summary>
	/// Flag if the username is clicked
	/// </summary>
	private bool sign;


	/// <summary>
	/// Run first!
	/// </summary>
	private void Start () {
		// Reset the time scale to 1
		Time.timeScale = 1;

		// Initialize rectangles of each button and logo
		float ratio = (float)(logo.height) / logo.width;
		// Play and rank share a row at 40% of the height, filling 0.2 to 0.4 and 0.6 to 0.8 of the
		// width.
		playBtnRect = new Rect (0.2f * Screen.width, 0.4f * Screen.height,
		                        0.2f * Screen.width, 0.27f * Screen.height);
		rankBtnRect = new Rect (0.6f * Screen.width, 0.4f * Screen.height,
		                        0.2f * Screen.width, 0.27f * Screen.height);
		logoRect = new Rect (0.31f * Screen.width, 0.1f * Screen.height,
		                     0.39f * Screen.width, 0.39f * ratio * Screen.width);
		ratio = (float)(signButton.height) / signButton.width;
		// Bottom-right corner with a 10-pixel margin, with height taken from the texture ratio.
		// For example, 800 wide with a ratio of 0.5 gives 160 x 80 at x 630.
		signRect = new Rect (0.8f * Screen.width - 10, Screen.height - 0.2f * ratio * Screen.width - 10,
		                     0.2f * Screen.width, 0.2f * ratio * Screen.width);

		// Activate Google Play Games (GPGS), authenticate the user, only once in each execution
		PlayGamesPlatform.Activate();
		// Activate must come before any Social call so they go to Play Games. The later casts of
		// Social.Active to PlayGamesPlatform rely on it.
		Social.localUser.Authenticate (OnAuth);

		// Show the ad when entering the menu
		AdvertisementHandler.ShowAds ();

		// Flag
		sign = false;
	}
	
	/// <summary>
	/// Run for every GUI update
	/// </summary>
	private void OnGUI () {
		// Set the GUISkin
		GUI.skin = guiSkin;

		// Draw the logo
		GUI.DrawTexture (logoRect, logo);

		// Determine if the play button is clicked
		bool playClicked = GUI.Button (playBtnRect, playButton);
		
		// Determine if the rank button is clicked
		bool rankClicked = GUI.Button (rankBtnRect, rankButton);

		// If not signed already, there will be a button indicating users to do so
		if (!(Social.localUser.authenticated) && (PlayerPrefs.GetInt ("logged_in") != 1)) {
			// Once any sign-in has succeeded, "logged_in" stays 1, so this button stays hidden
			// even while the current session is signed out.
			sign = GUI.Button(signRect, string.Empty, signBtnStyle);
		}

		// If the play button is clicked...
		if (playClicked) {
			// Play clickSound
			audio.PlayOneShot (clickSound);

			// Redirect to "main_level" scene
			if (PlayerPrefs.GetInt("learned") == 1) {
				// "learned" is 0 until the tutorial finishes, so a first run goes to the tutorial
				// instead.
				Application.LoadLevel ("main_level");
			} else {
				Application.LoadLevel ("tutorial");
			}

			// Hide the ad when starting the game
			AdvertisementHandler.HideAds ();
		}

		// If the rank button is clicked...
		if (rankClicked) {		
			// Play clickSound
			audio.PlayOneShot (clickSound);

			// Authenticate the user; the score is posted once it answers
			Social.localUser.Authenticate ((bool success) => {
				OnAuth (success);

				// Post the score
				Social.ReportScore (PlayerPrefs.GetInt ("highscore"),
				                    "YOUR_LEADERBOARD_ID",
				                    OnPostScore);
				
				// Show the LeaderboardUI
				((PlayGamesPlatform)Social.Active).ShowLeaderboardUI ("YOUR_LEADERBOARD_ID");
			});
		}

		// If the username is clicked
		if (sign) {
			// Play clickSound
			audio.PlayOneShot (clickSound);

			// Authenticate the user only if it hasn't done so before
			if (!(Social.localUser.authenticated)) {
				// Skips a second sign-in prompt when the user is already authenticated.
				Social.localUser.Authenticate (OnAuth);
			}
		}
	}
	
	/// <summary>
	/// Login
	/// </summary>
	/// <param name="success">If the authentication is successful</param>
	private void OnAuth (bool success) {
		// Show debug message
		Debug.Log (success);

		// If successfully logged in, remember it
		if (success) {
			// Log in
			PlayerPrefs.SetInt ("logged_in", 1);
		}
	}

	/// <summary>
	/// Post score
	/// </summary>
	/// <param name="success">If the score is posted successfully</param>
	private void OnPostScore (bool success) {
		// Show debug message
		Debug.Log (success);
	}
}
