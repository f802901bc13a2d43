using UnityEngine;

/// <summary>
/// This class controls ads
/// </summary>
public class AdControl : MonoBehaviour {
	/// <summary>
	/// If an ad has been shown
	/// </summary>
	private bool adShown;

	
	/// <summary>
	/// Run first!
	/// </summary>
	private void Start () {
		// Hide the ad
		AdvertisementHandler.HideAds ();

		// Initialize
		adShown = false;
	}

	/// <summary>
	/// Run for every GUI update
	/// </summary>
	private void OnGUI () {
		// If the egg is death, show the ad!
		if (Egg.IsDead && !adShown) {
			// Show the ad
			AdvertisementHandler.ShowAds ();

			// Initialize
			adShown = true;
		}
	}
}
