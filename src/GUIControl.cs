using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Draws the live score every GUI pass and, once the egg is dead, the game-over board with restart
/// and rank buttons. It also reports achievements whenever the shared score changes.
/// </summary>
public class GUIControl : MonoBehaviour {
	/// <summary>
	/// The texture of the restart button
	/// </summary>
	public Texture2D restartButton;

	/// <summary>
	/// The texture of the rank button
	/// </summary>
	public Texture2D rankButton;

	/// <summary>
	/// The game logo
	/// </summary>
	public Texture2D logo;

	/// <summary>
	/// The texture of the panel
	/// </summary>
	public Texture2D panel;

	/// <summary>
	/// GUI Skin
	/// </summary>
	public GUISkin guiSkin;

	/// <summary>
	/// For the mobile version, the default screen height is 480
	/// </summary>
	public float originalScreenHeight;
	
	/// <summary>
	/// The sound when clicking the button
	/// </summary>
	public AudioClip clickSound;

	/// <summary>
	/// Label of score during gameplay
	/// </summary>
	public GUIStyle scoreStyle;	

	/// <summary>
	/// Label of "/"
	/// </summary>
	public GUIStyle scoreLabelStyle;	

	/// <summary>
	/// Score of the best record
	/// </summary>
	public GUIStyle bestScoreStyle;

	/// <summary>
	/// Score of your record
	/// </summary>
	public GUIStyle yourScoreStyle;

	/// <summary>
	/// Label of "best"
	/// </summary>
	public GUIStyle bestLabelStyle;

	/// <summary>
	/// Label of "your"
	/// </summary>
	public GUIStyle yourLabelStyle;


	/// <summary>
	/// Rectangle of the score for the gameplay
	/// </summary>
	private Rect scoreLblRect;

	/// <summary>
	/// Rectangle of the best score
	/// </summary>
	private Rect bestScoreRect;

	/// <summary>
	/// Rectangle of your score
	/// </summary>
	private Rect yourScoreRect;


	/// <summary>
	/// Rectangle of the restart button
	/// </summary>
	private Rect restartBtnRect;

	/// <summary>
	/// Rectangle of the ranking button
	/// </summary>
	private Rect rankBtnRect;

	/// <summary>
	/// Rectangle of the logo
	/// </summary>
	private Rect logoRect;

	/// <summary>
	/// Rectangle of the panel
	/// </summary>
	private Rect panelRect;

	/// <summary>
	/// Rectangle of the final score
	/// </summary>
	private Rect finalScoreRect;

	/// <summary>
	/// Rectangle of the label "best"
	/// </summary>
	private Rect bestLblRect;

	/// <summary>
	/// Rectangle of the label "your"
	/// </summary>
	private Rect yourLblRect;


	/// <summary>
	/// Score to be passed from GameControl
	/// </summary>
	private int score;
	

	/// <summary>
	/// Started time. For delaying time before the ads are shown
	/// </summary>
	private float startTime;

	/// <summary>
	/// Ad shown delay
	/// </summary>
	private float adDelay;


	/// <summary>
	/// Run first!
	/// </summary>
	private void Start () {
		// Initialize
		score = GameControl.Score;

		// Others
		startTime = 0;		
		// Seconds between the first dead GUI pass and the buttons appearing.
		adDelay = 1.5f;

		// Initialize GUI
		InitializeGUI ();
	}
	
	/// <summary>
	/// Run for each frame
	/// </summary>
	private void Update () {
		// In case that the score is changed in GameControl script, achievements might be able to be unlocked
		if (GameControl.Score != score) {
			// Update the score
			score = GameControl.Score;

			// Check achievement
			CheckAchievment ();
		}
	}

	/// <summary>
	/// Run for every GUI update
	/// </summary>
	private void OnGUI () {
		// Set the GUISkin
		GUI.skin = guiSkin;

		// Always show the score during the game
		GUI.Label (scoreLblRect, GameControl.Score.ToString (), scoreStyle);

		if (Egg.IsDead) {
			// If the egg is dead, record down the time
			if (startTime == 0) {
				// Zero means "not recorded yet", so only the first dead pass stores the time and
				// the delay counts from there.
				startTime = Time.time;
			}

			// Initialization
			bool restartClicked = false;
			// Both flags stay false until the buttons are drawn, so no click can count during the
			// delay.
			bool rankClicked = false;
			
			// Draw the board
			DrawBoard ();
				
			// Show Buttons after some time
			if (Time.time - startTime > adDelay) {
				// Rank is drawn before restart, but both results are read only after drawing, so a
				// single pass handles either.
				rankClicked = GUI.Button (rankBtnRect, rankButton);
				restartClicked = GUI.Button (restartBtnRect, restartButton);
			}
			
			// In case the score change when animation is still playing, continue updating it
			if (GameControl.Score != score) {
				// Update the score
				score = GameControl.Score;
				
				// Check achievement
				CheckAchievment ();
			}
			
			// If the restart button is clicked...
			if (restartClicked) {
				// Play clickSound
				audio.PlayOneShot (clickSound);

				// Return normal timeScale
				Time.timeScale = 1;
				// Reload the game level
				Application.LoadLevel (Application.loadedLevel);
			}

			// If the rank button is clicked
			if (rankClicked) {
				// Play clickSound
				audio.PlayOneShot (clickSound);

				// Authenticate the user first; the score is posted once it answers
				Social.localUser.Authenticate ((bool success) => {
					OnAuth (success);

					// Post the score
					Social.ReportScore (PlayerPrefs.GetInt ("highscore"),
					                    "YOUR_LEADERBOARD_ID",
					                    OnAuth);

					// Show the Leaderboard
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI ("YOUR_LEADERBOARD_ID");
				});
			}
		}
	}

	/// <summary>
	/// Draw the UI board when the egg is death
	/// </summary>
	private void DrawBoard() {
		// Draw the logo
		GUI.DrawTexture(logoRect, logo);

		// Draw the panel
		GUI.DrawTexture(panelRect, panel);

		// Get the score as string
		string scoreString = GameControl.Score.ToString ();

		// Get the bestScore as string
		string bestScoreString = GameControl.BestScore.ToString ();

		// Draw the score
		GUI.Label(yourScoreRect, scoreString, yourScoreStyle);

		// Draw the "/"
		GUI.Label(finalScoreRect, "/", scoreLabelStyle);

		// Draw the best score
		GUI.Label(bestScoreRect, bestScoreString, bestScoreStyle);

		// Draw the "best"
		GUI.Label(bestLblRect, "BEST", bestLabelStyle);

		// Draw the "your"
		GUI.Label(yourLblRect, "YOUR", yourLabelStyle);
	}

	/// <summary>
	/// Initialize GUI
	/// </summary>
	private void InitializeGUI() {
		// Scale factor
		float scale = Screen.height / originalScreenHeight;
		
		// Adapt to android
		scoreStyle.fontSize = (int)(scoreStyle.fontSize * scale);
		// Sizes are designed for originalScreenHeight and scaled by the actual height, truncated
		// to whole pixels. For example, at 720 over 480 the scale is 1.5, so a 13-point font
		// becomes 19.
		scoreLabelStyle.fontSize = (int)(scoreLabelStyle.fontSize * scale);     
		yourScoreStyle.fontSize = (int)(yourScoreStyle.fontSize * scale);
		yourScoreStyle.padding.right = (int)(yourScoreStyle.padding.right * scale);
		bestScoreStyle.fontSize = (int)(bestScoreStyle.fontSize * scale);
		bestScoreStyle.padding.left = (int)(bestScoreStyle.padding.left * scale);
		bestLabelStyle.fontSize = (int)(bestLabelStyle.fontSize * scale);
		bestLabelStyle.padding.left = (int)(bestLabelStyle.padding.left * scale);
		bestLabelStyle.padding.bottom = (int)(bestLabelStyle.padding.bottom * scale);
		yourLabelStyle.fontSize = (int)(yourLabelStyle.fontSize * scale);
		yourLabelStyle.padding.right = (int)(yourLabelStyle.padding.right * scale);
		yourLabelStyle.padding.top = (int)(yourLabelStyle.padding.top * scale);
		
		// Local variables
		float ratio = (float)(logo.height) / logo.width;
		
		// Initialize rectangles
		scoreLblRect = new Rect (10, 10, Screen.width, Screen.height / 4);
		// Button height is 0.75 of its width, keeping a 4:3 shape on any aspect. For example, an
		// 800-wide screen gives 120 x 90.
		restartBtnRect = new Rect(0.07f * Screen.width, 0.43f * Screen.height,
		                          0.15f * Screen.width, 0.15f * 0.75f * Screen.width);
		rankBtnRect = new Rect (0.78f * Screen.width, 0.43f * Screen.height,
		                        0.15f * Screen.width, 0.15f * 0.75f * Screen.width);
		// Height follows the texture's own height/width ratio so the logo is never stretched; its
		// bottom edge is at 0.05h + 0.35 * ratio * w.
		logoRect = new Rect (0.6f * Screen.width, 0.05f * Screen.height,
		                     0.35f * Screen.width, 0.35f * ratio * Screen.width);
		// The panel starts 0.08 of the screen height below the logo's bottom edge and ends at
		// 0.93h - 0.35 * ratio * w.
		panelRect = new Rect (0.275f * Screen.width, 0.13f * Screen.height + 0.35f * ratio * Screen.width,
		                      0.45f * Screen.width, 0.8f * Screen.height - 0.7f * ratio * Screen.width);
		// Shares the panel rectangle exactly, so the "/" is laid out against the whole panel.
		finalScoreRect = panelRect;
		
		// Starts at the screen centre, which is also the panel's midline (0.275 + 0.225 = 0.5).
		bestScoreRect = new Rect (Screen.width / 2, 0.13f * Screen.height + 0.35f * ratio * Screen.width,
		                          0.45f * Screen.width, 0.8f * Screen.height - 0.7f * ratio * Screen.width);
		// Covers the left half of the panel, ending at the same midline where the best score
		// begins.
		yourScoreRect = new Rect (0.275f * Screen.width, 0.13f * Screen.height + 0.35f * ratio * Screen.width,
		                          0.225f * Screen.width, 0.8f * Screen.height - 0.7f * ratio * Screen.width);
		// Half the panel height (0.4h - 0.35rw is half of 0.8h - 0.7rw), so the best label fills
		// the panel's top-right quarter.
		bestLblRect = new Rect (Screen.width / 2, 0.13f * Screen.height + 0.35f * ratio * Screen.width,
		                        0.22f * Screen.width, 0.4f * Screen.height - 0.35f * ratio * Screen.width);
		// 0.53h is the panel's vertical midpoint for any logo ratio, since 0.13h + 0.35rw + 0.4h -
		// 0.35rw = 0.53h. This puts the label in the bottom-left quarter.
		yourLblRect = new Rect (0.275f * Screen.width, 0.53f * Screen.height,
		                        0.22f * Screen.width, 0.4f * Screen.height - 0.35f * ratio * Screen.width);
	}

	/// <summary>
	/// Login
	/// </summary>
	/// <param name="success">If the authentication is successful</param>
	private void OnAuth (bool success) {
		// Show debug message
		Debug.Log (success);
	}

	/// <summary>
	/// Check the achievement and unlock it
	/// </summary>
	private void CheckAchievment () {
		// Achievement
		if (Social.localUser.authenticated) {
			// The first achievement
			if (GameControl.Score > 14) {				
				// The score counts whole seconds, so "> 14" unlocks at 15, and likewise at 25, 50,
				// 75 and 100. Every later score change sends all passed thresholds again at 100%.
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_1",
				                       100,
				                       OnAuth);
			}
			
			// The second achievement
			if (GameControl.Score > 24) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_2",
				                       100,
				                       OnAuth);
			}
			
			// The third achievement
			if (GameControl.Score > 49) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_3",
				                       100,
				                       OnAuth);
			}
			
			// The fourth achievement
			if (GameControl.Score > 74) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_4",
				                       100,
				                       OnAuth);
			}
			
			// The fifth achievement
			if (GameControl.Score > 99) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_5",
				                       100,
				                       OnAuth);
			}
		}
	}
}
