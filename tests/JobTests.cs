/*
 * Plays the game end to end through Host.Start and Host.Run with the console redirected, and
 * checks what is printed (native calls, music and sound lines, scene loads, show listings)
 * together with the saved PlayerPrefs. Engine's object list, PlayerPrefs, Time.timeScale,
 * Engine.quit, the environment ids and the console are all static and shared, which is why the
 * tests run one at a time. The constructor clears PlayerPrefs and captures output, Start resets
 * the engine state and the ids and loads Splash, and Open walks the menus into a level.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh game through the host's scenes and commands, as the start command does.
public class JobTests {
	/// <summary>
	/// The three stars go before the Nut, since a Nut reached with fewer stars fails the level
	/// instead.
	/// </summary>
	static readonly string[] Clear = { "hit Star1", "hit Star2", "hit Star3", "hit Nut" };
	/// <summary>
	/// Start returns everything written since the constructor, while Run clears this first and
	/// returns only its own commands' output.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public JobTests() {
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	string Start(string gameId = null) {			// a new start, signed in when a game id is given
		// Destroy ignores the kept flag, so objects kept by DontDestroyOnLoad from an earlier
		// start go too. quit and timeScale are reset because pause, clear and fail leave them
		// changed.
		foreach (GameObject go in Engine.objects.ToArray()) UnityEngine.Object.Destroy(go);
		Engine.quit = false;
		Time.timeScale = 1;
		// Setting null removes the variable, so the native side reports -1 and the game starts
		// signed out.
		Environment.SetEnvironmentVariable("GAME_ID", gameId);
		Environment.SetEnvironmentVariable("PLAYER_ID", gameId == null ? null : "42");
		Host.Start();
		return output.ToString();
	}

	string Run(params string[] commands) {			// what the commands print
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Host.Run(command);
		return output.ToString();
	}

	void Open(int level, string gameId = null) {
		// The unlock is saved before the start, so any level, even 72, can be opened. Signed out,
		// the start lands on MenuConnect, whose Play leads to Menu; a signed-in start lands on
		// Menu directly.
		PlayerPrefs.SetInt("Level" + level + "_locked", 0);
		Start(gameId);
		if (gameId == null) Run("press Play");
		Run("press Play", "press Level" + level);
	}

	[Fact]
	public void StartAsksForTheIdsAndLoadsTheMenuThatFits() {
		Assert.Contains("native GetGameID() -> -1", Start());
		Assert.Equal("MenuConnect", Application.loadedLevelName);
		// Start's output is never cleared, so this also holds the first start's lines, but only
		// the second start can print 42.
		Assert.Contains("native GetPlayerID() -> 42", Start("7"));
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Contains(GameManager.instance.gameObject, Engine.objects);
		Assert.Contains(AudioManager.instance.gameObject, Engine.objects);
	}

	[Fact]
	public void ConnectScreenLaunchesTheSignInAppPlaysAndQuitsInTheBackground() {
		Start();
		Assert.Contains("native launchApp(com.quasalor.mob)", Run("press Connect"));
		// Run does not check Engine.quit, so the Play press after the quitting pause still runs.
		Run("pause");
		Assert.True(Engine.quit);
		Run("press Play");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void AnAdIsRequestedAtStartAndShownOnTheLevelSelect() {
		Assert.Contains("native RequestInterstitial(YOUR_ADMOB_INTERSTITIAL_ID)", Start());
		// Play on MenuConnect, then Play on Menu, reaches the level select, where the ad is shown.
		Assert.Contains("native ShowInterstatial()", Run("press Play", "press Play"));
	}

	[Fact]
	public void MusicFollowsTheScenesAndTheFlagsSilenceMusicAndEffects() {
		string played = Start() + Run("press Play", "press Settings", "press Back", "press Play", "press Level1", "tap Box");
		// navMusic prints once across Menu, Settings, Menu and LevelSelect, so the music carries
		// on between those scenes rather than restarting.
		Assert.Single(Regex.Matches(played, "music: navMusic"));
		Assert.Contains("music: levelMusic", played);
		Assert.Contains("sound: objectSound", played);
		Run("press Pause", "press Menu", "press Settings");
		string silent = Run("toggle Music", "toggle Sound", "press Back", "press Play", "press Level1", "tap Plank");
		// With both flags off, the only music or sound line left in the run is the stop.
		Assert.Equal("music: stopped", Assert.Single(Regex.Matches(silent, "(music|sound): \\w+")).Value);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicFlag", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("SoundFlag", 1));
	}

	[Fact]
	public void SettingsShowTheSavedFlagsAndSaveAChange() {
		PlayerPrefs.SetInt("MusicFlag", 0);
		Start();
		string shown = Run("press Play", "press Settings", "show");
		Assert.Contains("Music off", shown);
		Assert.Contains("Sound on", shown);
		Run("toggle Music");
		Assert.Equal(1, PlayerPrefs.GetInt("MusicFlag", 0));
	}

	[Fact]
	public void ASceneButtonLoadsItsScene() {
		Start();
		Assert.Contains("-- scene Settings", Run("press Play", "press Settings"));
	}

	[Fact]
	public void ClosingThePopupDestroysItWithTheObjectSound() {
		Start();
		Run("press Play");
		Assert.Contains("sound: objectSound", Run("press Close"));
		Assert.DoesNotContain("Popup", Run("show"));
	}

	[Fact]
	public void LevelSelectShowsStarsAndLocksPagesAndOpensLevels() {
		PlayerPrefs.SetInt("Level1_Star", 2);
		PlayerPrefs.SetInt("Level1_locked", 1);			// level 1 is never locked
		Start();
		string first = Run("press Play", "press Play", "show");
		// Two-space indents mark root objects, so this counts the 72 level buttons, and Level1's
		// two saved stars leave Star1 and Star2 active.
		Assert.Equal(72, Regex.Matches(first, "\n  Level\\d+").Count);
		Assert.Contains("  Level1 [Star1, Star2]\n", first);
		Assert.Contains("  Level72 [Lock]\n", first);
		Assert.DoesNotContain("Previous", first);
		string last = Run("press Next", "press Next", "press Next", "show");
		Assert.DoesNotContain("  Next", last);
		Assert.Contains("  Previous", last);
		// The range allows the rounded x of Content to land one short of -3000.
		Assert.InRange(int.Parse(Regex.Match(last, "Content x=(-?\\d+)").Groups[1].Value), -3000, -2999);
		Assert.Contains("LockPopup", Run("press Level2", "show"));
		Run("press Level1");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void TapsRemoveObjectsAndTheBombPushesTheBodiesNearIt() {
		Open(1);
		Assert.Contains("sound: objectSound", Run("tap Plank"));
		string blast = Run("tap Bomb");
		Assert.Contains("pushed Box", blast);
		// Box at x 4 is exactly the radius of 2 from the Bomb at 6 and counts. The Player at 0 is
		// out of reach, and Plank is already gone.
		Assert.DoesNotContain("pushed Player", blast);
		Assert.Contains("sound: bombSound", blast);
		string shown = Run("show");
		Assert.DoesNotContain("Plank", shown);
		// The leading spaces and newline keep BombExplode2, BombExplode3 and BombEffect(Clone)
		// from matching.
		Assert.DoesNotContain("  Bomb\n", shown);
		Assert.Contains("BombEffect(Clone)", shown);
		Assert.Contains("sound: starSound", Run("hit Star1"));
		Assert.Equal(1, PlayerController.starCollected);
	}

	[Fact]
	public void ClearingSavesTheLevelUnlocksTheNextAndShowsTheClearMenu() {
		Open(1);
		string cleared = Run(Clear) + Run("show");
		Assert.Contains("ClearMenu [ClearStar1 RGBA(1, 1, 1, 1), ClearStar2 RGBA(1, 1, 1, 1), ClearStar3 RGBA(1, 1, 1, 1), Score \"0020 Yeps\", Next, Restart, Menu, Levels]", cleared);
		Assert.Contains("native ShowInterstatial()", cleared);
		Assert.Contains("time 1E-05", cleared);
		Assert.DoesNotContain("POST", cleared);
		Assert.Equal(0, PlayerPrefs.GetInt("Level1_ScorePosted", 0));		// not sent, so a signed-in clear sends it
		Assert.Equal(20, PlayerPrefs.GetInt("Level1_Score", 0));
		Assert.Equal(3, PlayerPrefs.GetInt("Level1_Star", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("Level2_locked", 1));
		Run("press Next");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ASignedInClearPostsTheScoreOnlyOnce() {
		Open(1, "7");
		// A game id of 7 also signs in player 42, so both ids appear in the posted fields.
		Assert.Contains("POST http://www.quasalor.example/games/gameSave?post Action=score_post&user_id=42&Score=20&game_id=7", Run(Clear));
		Run("press Restart");
		string again = Run(Clear) + Run("show");
		Assert.DoesNotContain("POST", again);
		Assert.Contains("Score \"Play Locked Level for Yeps\"", again);
	}

	[Fact]
	public void TheGroundFailsTheLevel() {
		Open(1);
		string failed = Run("hit Ground", "show");
		Assert.Contains("sound: failSound", failed);
		Assert.Contains("native ShowInterstatial()", failed);
		Assert.Contains("time 1E-05", failed);
		Assert.Contains("FailMenu [Restart, Menu, Levels]", failed);
		Run("press Levels");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseFreezesTimeWhileOpen() {
		Open(1);
		Run("press Pause");
		Assert.Equal(0.00001f, Time.timeScale);
		Run("press Resume");
		Assert.Equal(1, Time.timeScale);
		Run("press Pause", "press Menu");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// Each pair straddles a band edge with the same full clear: 18 and 19 split 20 and 30, 36 and
	/// 37 split 30 and 40, 54 and 55 split 40 and 50.
	/// </summary>
	[Theory]
	[InlineData(18, 20)]
	[InlineData(19, 30)]
	[InlineData(36, 30)]
	[InlineData(37, 40)]
	[InlineData(54, 40)]
	[InlineData(55, 50)]
	public void ScoreBandsChangeAtTheirEdges(int level, int score) {
		Open(level);
		Run(Clear);
		Assert.Equal(score, PlayerPrefs.GetInt("Level" + level + "_Score", 0));
	}

	[Fact]
	public void NextIsHiddenAfterTheLastLevel() {
		Open(72);
		Run(Clear);
		// No level follows 72, so its clear menu has no Next.
		Assert.DoesNotContain("Next", Run("show"));
	}

	[Fact]
	public void TapsDoNothingAfterClearOrFailAndTheUnlockedLevelStaysOpen() {
		Open(1);
		Run(Clear);
		Assert.DoesNotContain("sound:", Run("tap Box"));
		// An unlocked level has no active Lock child, so its line ends at the name.
		Assert.Contains("  Level2\n", Run("press Levels", "show"));
		Run("press Level2", "hit Ground");
		Assert.DoesNotContain("sound:", Run("tap Box"));
	}

	[Fact]
	public void TheNutWithoutAllThreeStarsFails() {
		Open(1);
		string shown = Run("hit Star1", "hit Star2", "hit Nut", "show");
		Assert.Contains("FailMenu", shown);
		Assert.DoesNotContain("ClearMenu", shown);
		// The default of 1 makes an unsaved key count as locked in this check.
		Assert.Equal(1, PlayerPrefs.GetInt("Level2_locked", 1));
	}
}
