/*
 * Drives the menu and tutorial scenes with taps and waits, checking printed lines, PlayerPrefs
 * flags and GUI draws. Sign-in depends on the PLAY_GAMES_ACCOUNT setting and is answered one frame
 * after it is asked.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu, sign-in, leaderboard and tutorial
/// </summary>
public class MenuTests : Play {
	[Fact]
	public void PlayGoesToTheTutorialOnAFirstRunAndToTheLevelOnceLearned () {
		Load ("menu");
		Assert.Contains ("ad shown", Output);
		Assert.Contains ("texture logo (248, 48, 312, 156)", Engine.draws);
		// (240, 250) hits Play. The click sound and the ad hiding print before the scene line
		// because the scene changes at the end of the frame.
		Tap (240, 250);
		Assert.EndsWith ("sound click\nad hidden\nscene tutorial\n", Output);
		// With learned set, the same tap skips the tutorial.
		PlayerPrefs.SetInt ("learned", 1);
		Load ("menu");
		Tap (240, 250);
		Assert.EndsWith ("scene main_level\n", Output);
	}

	[Fact]
	public void WithoutAnAccountSignInFailsAndTheSignButtonSignsInLater () {
		Load ("menu");
		Engine.Frame ();
		Assert.False (Social.localUser.authenticated);
		Assert.Contains ("button \"\" sign (630, 390, 160, 80)", Engine.draws);
		Environment.SetEnvironmentVariable ("PLAY_GAMES_ACCOUNT", "signer");
		// (700, 430) lies inside the sign button at 630..790 by 390..470.
		Tap (700, 430);
		Engine.Frame ();
		Assert.True (Social.localUser.authenticated);
		Assert.Equal (1, PlayerPrefs.GetInt ("logged_in"));
		Assert.DoesNotContain (Engine.draws, d => d.Contains ("sign"));
	}

	[Fact]
	public void WithAnAccountTheMenuSignsInWhenItStarts () {
		Environment.SetEnvironmentVariable ("PLAY_GAMES_ACCOUNT", "starter");
		Load ("menu");
		// The sign-in the menu starts only answers on the next frame.
		Assert.False (Social.localUser.authenticated);
		Engine.Frame ();
		Assert.True (Social.localUser.authenticated);
		Assert.Equal (1, PlayerPrefs.GetInt ("logged_in"));
	}

	[Fact]
	public void TheSignButtonStaysHiddenOnceASignInHasSucceeded () {
		// logged_in alone hides the sign button, even with nobody signed in.
		PlayerPrefs.SetInt ("logged_in", 1);
		Load ("menu");
		Engine.Frame ();
		Assert.False (Social.localUser.authenticated);
		Assert.DoesNotContain (Engine.draws, d => d.Contains ("sign"));
	}

	[Fact]
	public void RankSignsInPostsTheHighscoreAndShowsTheLeaderboard () {
		PlayerPrefs.SetInt ("highscore", 12);
		Load ("menu");
		Engine.Frame ();
		Environment.SetEnvironmentVariable ("PLAY_GAMES_ACCOUNT", "ranker");
		Tap (560, 250);
		// 0.04 s is two frames, enough for answers that each wait a frame to print.
		Engine.Wait (0.04f);
		Assert.Contains ("sound click\nTrue\nTrue\nleaderboard YOUR_LEADERBOARD_ID: ", Output);
		Assert.Contains ("ranker 12", Output);
	}

	[Fact]
	public void TheTutorialLoadsTheLevelTwoSecondsAfterBothGestures () {
		Load ("tutorial");
		Tap (200, 240);
		Engine.Wait (3);
		// After the left tap only the throw hint remains, drawn at (520, 140, 200, 200).
		Assert.Equal (new[] { "texture throw (520, 140, 200, 200)" }, Engine.draws);
		Assert.Equal (0, PlayerPrefs.GetInt ("learned"));
		Tap (600, 240);
		Assert.Equal (1, PlayerPrefs.GetInt ("learned"));
		// The level loads about 2 s after the second gesture: not by 1.9 s, but by 2.1 s.
		Engine.Wait (1.9f);
		Assert.DoesNotContain ("scene main_level", Output);
		Engine.Wait (0.2f);
		Assert.Contains ("scene main_level", Output);
	}
}
