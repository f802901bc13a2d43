/*
 * Plays the main level frame by frame, at 0.02 s a frame, and checks the hero, egg, obstacles,
 * score, death board, achievements, ads and background. The checks go through object positions,
 * printed output and recorded GUI draws. Engine.Wait runs the seconds divided by 0.02 as frames,
 * rounded, so Wait(0.3f) is 15 frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The main level: hero, egg, obstacles, score, death, achievements, ads, background and camera
/// </summary>
public class LevelTests : Play {
	[Fact]
	public void TheHeroJumpsOnlyWhileGroundedAndLandingGroundsItAgain () {
		Level (false);
		Tap (200, 200);
		Engine.Wait (0.3f);
		Assert.True (At ("Hero").y > 1);
		// A second tap while the hero is in the air adds no jump sound within the next 0.3 s.
		Tap (200, 200);
		Engine.Wait (0.3f);
		Assert.Equal (1, Count ("sound jump"));
		Engine.Wait (1);
		Assert.Equal (2, Count ("sound jump"));
		Engine.Wait (2);
		// Resting on the ground, whose top is at -0.5, puts the 1-high hero's centre at 0.
		Assert.Equal (0, At ("Hero").y, 2);
	}

	[Fact]
	public void OnlyWhileGroundedASpringPullsTheHeroBackToItsLockPosition () {
		Level (false);
		Tap (200, 200);
		Engine.Frame ();
		var hero = Find<Transform> ("Hero");
		// The hero is moved one unit right of its lock position -4 while airborne. It stays at -3
		// until it lands, and only then is pulled back toward -4.
		hero.position = new Vector3 (-3, hero.position.y, 0);
		Engine.Wait (0.5f);
		Assert.Equal (-3, hero.position.x, 3);
		Engine.Wait (1.5f);
		Assert.InRange (hero.position.x, -5, -3.1f);
	}

	[Fact]
	public void TheEggRisesFallsAndIsCaughtByTheHero () {
		Level (false);
		// A tap at x 600, right of the 800-pixel screen's middle, is followed here by the throw
		// sound.
		Tap (600, 200);
		Engine.Wait (0.5f);
		Assert.Contains ("sound throw", Output);
		Assert.True (At ("Egg").y > 3);
		Engine.Wait (1);
		Assert.False (Egg.IsDead);
		// 1.2 is the grabY set in the scene: a caught egg sits that far above the hero.
		Assert.Equal (1.2f, At ("Egg").y - At ("Hero").y, 3);
	}

	[Fact]
	public void ARisingEggPassesThroughTheHero () {
		Level (false);
		Tap (600, 200);
		Engine.Wait (0.1f);
		var egg = At ("Egg");
		// The hero is put level with the rising egg. The egg must keep moving up, by at most 0.5
		// in one frame, rather than be caught.
		Find<Transform> ("Hero").position = new Vector3 (-4, egg.y, 0);
		Engine.Frame ();
		Assert.InRange (At ("Egg").y - egg.y, 0, 0.5f);
	}

	[Fact]
	public void ObstaclesComeFromThePoolMoveLeftAndGoBackPastDestroyPosition () {
		Level ();
		Engine.Wait (1);
		var obstacle = Engine.objects.First (o => o.activeSelf && o.GetComponent<Obstacle> () != null);
		Assert.InRange (obstacle.transform.position.x, 6, 7);
		// One frame at speed 5 moves it 0.1, from -9.95 to -10.05, past -10. It is only put away
		// on the frame after that.
		obstacle.transform.position = new Vector3 (-9.95f, obstacle.transform.position.y, 0);
		Engine.Frame ();
		Assert.Equal (-10.05f, obstacle.transform.position.x, 3);
		Engine.Frame ();
		Assert.False (obstacle.activeSelf);
	}

	[Fact]
	public void AFullPoolDropsTheRequest () {
		Level ();
		// The scene's pool holds 4 stones, so the fifth call finds none free. Clones carry the
		// name that Instantiate gives them, with (Clone) added.
		for (int i = 0; i < 5; i++)
			Find<ObjectPool> ("GameControl").ActivateStone (new Vector2 (8, 0));
		Assert.Equal (4, Engine.objects.Count (o => o.activeSelf && o.name == "stone(Clone)"));
	}

	[Fact]
	public void TheScoreCountsWholeSecondsAndTheBestIsSavedAfterDeath () {
		PlayerPrefs.SetInt ("highscore", 1);
		Level ();
		Assert.Equal (1, GameControl.BestScore);
		Engine.Wait (2.5f);
		// 2.5 s counts as 2 whole seconds. The best follows the score during the run, but
		// PlayerPrefs only receives it after death.
		Assert.Equal (2, GameControl.Score);
		Assert.Equal (2, GameControl.BestScore);
		Assert.Contains ("label \"2\" (10, 10, 800, 120)", Engine.draws);
		Assert.Equal (1, PlayerPrefs.GetInt ("highscore"));
		Break ();
		Assert.Equal (2, PlayerPrefs.GetInt ("highscore"));
	}

	[Fact]
	public void DeathStopsTheSceneShowsTheBoardAndRestartBeginsAFreshRun () {
		Level ();
		Engine.Wait (1);
		Break ();
		Assert.True (Egg.IsDead);
		var obstacles = Engine.objects.Where (o => o.activeSelf && o.tag == "Obstacle" && o.name != "Ground").ToList ();
		var positions = obstacles.Select (o => o.transform.position.x).ToList ();
		Engine.Wait (0.5f);
		// Death freezes the obstacles: their x values are unchanged after 25 more frames.
		Assert.Equal (positions, obstacles.Select (o => o.transform.position.x));
		Assert.Equal (1, Count ("sound crash"));
		Assert.Contains (Engine.objects, o => o.activeSelf && o.tag == "Particle");
		Assert.Contains ("texture panel (220, 202, 360, 104)", Engine.draws);
		Assert.Contains ("label \"YOUR\" (220, 254, 176, 52)", Engine.draws);
		Assert.Contains ("label \"BEST\" (400, 202, 176, 52)", Engine.draws);
		Assert.DoesNotContain (Engine.draws, d => d.StartsWith ("button"));
		Engine.Wait (1);
		Assert.Contains ("button rank (624, 206, 120, 90)", Engine.draws);
		Environment.SetEnvironmentVariable ("PLAY_GAMES_ACCOUNT", "player");
		// (680, 250) lies inside the rank button at 624..744 by 206..296. Two frames follow
		// because each service answer arrives on the frame after its call.
		Tap (680, 250);
		Engine.Wait (0.04f);
		Assert.Contains ("player 1", Output);
		Tap (100, 250);
		Engine.Frame ();
		Assert.Equal (2, Count ("scene main_level"));
		Assert.False (Egg.IsDead);
		Assert.Equal (0, GameControl.Score);
	}

	[Fact]
	public void AchievementsAreReportedWhileSignedInAsTheScorePassesEachMark () {
		Environment.SetEnvironmentVariable ("PLAY_GAMES_ACCOUNT", "achiever");
		Level (false);
		// No unlock appears by 14.5 s, the first comes before 15.5 s, and by 100.5 s each of the
		// five has been printed exactly once.
		Engine.Wait (14.5f);
		Assert.DoesNotContain ("achievement ", Output);
		Engine.Wait (1);
		Assert.Contains ("achievement YOUR_ACHIEVEMENT_ID_1 unlocked", Output);
		Assert.DoesNotContain ("YOUR_ACHIEVEMENT_ID_2", Output);
		Engine.Wait (85);
		for (int i = 1; i <= 5; i++)
			Assert.Equal (1, Count ("achievement YOUR_ACHIEVEMENT_ID_" + i + " unlocked"));
	}

	[Fact]
	public void NoAchievementIsReportedWhenNotSignedIn () {
		Level (false);
		Engine.Wait (16);
		// With nobody signed in, no unlock line appears even past the first mark.
		Assert.DoesNotContain ("achievement ", Output);
	}

	[Fact]
	public void TheAdIsHiddenWhenTheLevelStartsAndShownOnceAtDeath () {
		Level ();
		// The ad is hidden after the scene line, that is, by the new level's own objects.
		Assert.EndsWith ("scene main_level\nad hidden\n", Output);
		Break ();
		Engine.Wait (1);
		Assert.Equal (2, Count ("ad shown"));
	}

	[Fact]
	public void TheBackgroundScrollsWithTimeUntilTheEggDies () {
		Level ();
		var material = Find<Renderer> ("Background").material;
		Engine.Wait (1);
		// runSpeed 0.1 times the elapsed time gives the offset, to 4 places.
		Assert.Equal (Time.time * 0.1f, material.mainTextureOffset.x, 4);
		Break ();
		float offset = material.mainTextureOffset.x;
		Engine.Wait (1);
		Assert.Equal (offset, material.mainTextureOffset.x);
	}

	[Fact]
	public void TheCameraIsPlacedAtItsInitialPosition () {
		Level ();
		// -10 is the camera's initZ from the scene builder.
		Assert.Equal (-10, At ("Main Camera").z);
	}
}
