/*
 * Each test begins from a reset engine and reset game statics, then opens the level-complete
 * screen with Player.Open for a scene name, a level number and a time in seconds. It then drives
 * the screen with Player.Run commands such as wait, click, key, send and share. Outcomes are read
 * from Engine.output, from GUI.drawn as the last OnGUI left it, and from PlayerPrefs, which Reset
 * keeps in memory only.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// What the game does, run as the player joins the scripts, each test on a new engine.
public class GameTests
{
	private static readonly string[] flags = { GameEnums.Bike2UnLocked, GameEnums.Bike3UnLocked, GameEnums.Bike4UnLocked, GameEnums.Bike5UnLocked, GameEnums.Bike6UnLocked, GameEnums.NoAdsDone };

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one; static fields
	/// outlive instances, so each static the game uses is set back here, or one test would leak
	/// into the next.
	/// </summary>
	public GameTests()
	{
		Engine.Reset();
		gameConfigs.resetAll();
		gameConfigs.backClicked = false;
		RateMe.futureAskDate = 0;
		selectedBikeData.mee = null;
		selectedBikeData.cameFromLevelCompeter = false;
		// Only the first bike starts unlocked, and the share tests compare against this.
		selectedBikeData.bikeUnlocked = new[] { true, false, false, false, false, false };
		Loading.levelName = null;
		camer.savePoint1 = camer.savePoint2 = true;
	}

	// The player's start, then the frame in which the level-complete screen starts.
	private static textureAllign1 Open(string level = "GameLevel_4", int number = 4, int seconds = 45)
	{
		// With the defaults, 45 seconds falls in the 30 to 49 band, worth 400 points and four
		// stars.
		textureAllign1 screen = Player.Open(level, number, seconds);
		Engine.Frame();
		return screen;
	}

	private static int Count(string prefix)
	{
		return Engine.output.Count(line => line.StartsWith(prefix));
	}

	private static GUITexture Tex(string name)
	{
		// GameObject.Find gives null once LoadLevel has removed the object, and this then throws,
		// so callers fetch textures before a click that loads a level.
		return GameObject.Find(name).guiTexture;
	}

	private static void AssertSave(string flag, int levels, int score)
	{
		Assert.All(flags, key => Assert.Equal(flag, PlayerPrefs.GetString(key)));
		Assert.Equal(levels, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal(score, PlayerPrefs.GetInt(GameEnums.Score));
	}

	[Fact]
	public void ScreenIsSizedAndSlidOrFadedIn()
	{
		Open();
		Player.Run("wait 8");
		Assert.Equal(new Rect(0, 0, 800, 480), Tex("LCBG").pixelInset);
		Assert.Equal(0.75f, Tex("playbutton").transform.position.x);
		Assert.Equal(0.72f, Tex("LCTitle").transform.position.y);
		Assert.Equal(0.53f, Tex("promotion").transform.position.x);
		Assert.Equal(1, Tex("Icon").color.a);
		Assert.Equal(0, Tex("NotSignedIn").color.a);
		Assert.Equal("GameLevel_5", textureAllign1.nextLevel);
	}

	[Fact]
	public void ProgressIsSaved()
	{
		Open();
		// Finishing level 4 sets the count to 5, one past the level, and unlocks bike 3.
		Assert.Equal(5, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.Bike3UnLocked));
		Assert.False(camer.savePoint1 || camer.savePoint2);
	}

	[Theory]
	[InlineData(2, GameEnums.Bike2UnLocked)]
	[InlineData(3, null)]
	[InlineData(6, GameEnums.Bike4UnLocked)]
	[InlineData(7, GameEnums.Bike5UnLocked)]
	[InlineData(8, GameEnums.Bike6UnLocked)]
	[InlineData(9, null)]
	public void BikesUnlockAtTheirLevelsAndTheLevelCountNeverDrops(int number, string bike)
	{
		// With 7 already saved, the count becomes Math.Max(7, number + 1): level 2 leaves it at 7,
		// and level 8 raises it to 9.
		PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs, 7);
		Open("GameLevel_" + number, number);
		Assert.Equal(Math.Max(7, number + 1), PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		// Only the bike named for the level reads "true"; levels 3 and 9 leave all five "false".
		Assert.All(flags.Take(5), key => Assert.Equal(key == bike ? "true" : "false", PlayerPrefs.GetString(key)));
	}

	[Fact]
	public void StarsAndScore()
	{
		PlayerPrefs.SetInt(GameEnums.Score, 1200);
		Open();
		Assert.Equal(1600, PlayerPrefs.GetInt(GameEnums.Score));
		// The 1200 saved plus 400 for 45 seconds gives 1600; Remove cuts each entry at its
		// rectangle, leaving the draw order of stars, level score and total.
		Assert.Equal(new[] { "texture 4 stars", "label : 400", "label : 1600" }, GUI.drawn.Select(d => d.Remove(d.IndexOf(" ("))));
	}

	/// <summary>
	/// The bands by seconds are: under 30 gives 500, 30 to 49 gives 400, 50 to 79 gives 300, 80 to
	/// 119 gives 200, and 120 or more gives 100; -45 scores as 45.
	/// </summary>
	[Theory]
	[InlineData(29, 500, "5 stars")]
	[InlineData(30, 400, "4 stars")]
	[InlineData(49, 400, "4 stars")]
	[InlineData(50, 300, "3 stars")]
	[InlineData(79, 300, "3 stars")]
	[InlineData(80, 200, "2 stars")]
	[InlineData(119, 200, "2 stars")]
	[InlineData(120, 100, "1 star")]
	[InlineData(-45, 400, "4 stars")]
	public void StarBandsGoByTheAbsoluteSeconds(int seconds, int points, string stars)
	{
		Open(seconds: seconds);
		Assert.Equal(points, textureAllign1.levelscore);
		Assert.StartsWith("texture " + stars + " (", GUI.drawn[0]);
	}

	/// <summary>
	/// Levels 2 and 4 each raise one RateMe prompt; for level 3 the empty text matches every RateMe
	/// line, so an expected count of 0 means no prompt at all.
	/// </summary>
	[Theory]
	[InlineData(2, "You have cleared 2nd level!", 1)]
	[InlineData(4, "possibly give some feedback?", 1)]
	[InlineData(3, "", 0)]
	public void RatePromptAfterLevels2And4(int number, string text, int prompts)
	{
		Open("GameLevel_" + number, number);
		Assert.Equal(prompts, Engine.output.Count(line => line.StartsWith("RateMe: ") && line.Contains(text)));
	}

	[Theory]
	[InlineData("650 140", "playbutton", "LoadingScene")]
	[InlineData("650 270", "resetbutton", "GameLevel_4")]
	[InlineData("650 330", "Homebutton", "Menu")]
	public void ButtonsMoveOn(string tap, string button, string level)
	{
		textureAllign1 screen = Open();
		Player.Run("wait 8");
		GUITexture pressed = Tex(button);
		Player.Run("click " + tap);
		Assert.Equal(new[] { "LoadLevel: " + level }, Engine.output.Where(line => line.StartsWith("LoadLevel: ")));
		Assert.Equal(screen.selectedOverColor, pressed.color);
		// Only the play button marks the return path and sends the loader on to bikeselection.
		Assert.Equal(button == "playbutton", selectedBikeData.cameFromLevelCompeter);
		Assert.Equal(button == "playbutton" ? "bikeselection" : null, Loading.levelName);
		// The button is gone after LoadLevel while gameConfigs stays, which needs
		// DontDestroyOnLoad, the only thing that sets kept.
		Assert.Null(GameObject.Find(button));
		Assert.NotNull(GameObject.Find("gameConfigs"));
	}

	[Fact]
	public void ScreenLinksOpenOnceUntilResetAll()
	{
		Open();
		Player.Run("wait 8");
		// Each link is tapped twice but expected to open once; the tap at 400 410 is expected to
		// open nothing until resetAll, after which it adds a second market link.
		Player.Run("click 650 215");
		Player.Run("click 650 215");
		Player.Run("click 500 410");
		Player.Run("click 500 410");
		Player.Run("click 400 410");
		Assert.Equal(1, Count("ExternalEval: window.open('http://moregames.example/"));
		Assert.Equal(1, Count("OpenURL: market://details?id="));
		gameConfigs.resetAll();
		Player.Run("click 400 410");
		Assert.Equal(2, Count("OpenURL: market://details?id="));
	}

	[Fact]
	public void RatingPostsTheSavedTotal()
	{
		PlayerPrefs.SetInt(GameEnums.Score, 1200);
		Open();
		Player.Run("wait 8");
		// Two taps post once, with the saved total of 1600 rather than the level's 400.
		Player.Run("click 440 70");
		Player.Run("click 440 70");
		Assert.Matches("^WWW POST: index.php gscore=1600&gname=\\w+&act=Arcade&do=newscore$", Engine.output.Last());
		Assert.Equal(1, Count("WWW POST: "));
	}

	[Fact]
	public void BackKeyAsksAndQuitQuits()
	{
		Open();
		// Escape only asks; the test expects the RemindMe answer to this prompt to quit.
		Player.Run("key Escape");
		Assert.Equal(1, Count("RateMe: Are you sure You want to Quit..? / "));
		Assert.False(Engine.quit);
		Player.Run("send gameConfigs OnRemindMeClicked");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RateAndLevelPromptAnswersDoNotQuit()
	{
		Open("GameLevel_2", 2);
		// Answering the level 2 rate prompt, then answering the quit prompt with Rate, must not
		// quit; Rate also clears backClicked, so the later RemindMe quits nothing.
		Player.Run("send gameConfigs OnRemindMeClicked");
		Player.Run("key Escape");
		Player.Run("send gameConfigs OnRateClicked");
		Assert.False(gameConfigs.backClicked);
		Player.Run("send gameConfigs OnRemindMeClicked");
		Assert.False(Engine.quit);
	}

	[Fact]
	public void BackKeyQuitsAtOnceWhenNeverToAskAgain()
	{
		RateMe.futureAskDate = -1;
		Open();
		Player.Run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GameConfigsWritesDefaultsAndSurvivesLoads()
	{
		Player.Open("GameLevel_4", 4, 45);
		// No frame has run, yet the defaults are expected to be written already: all flags false,
		// one level and a score of 0.
		AssertSave("false", 1, 0);
		Application.LoadLevel("Menu");
		Assert.NotNull(GameObject.Find("gameConfigs"));
		gameConfigs.rateUs();
		Application.Quit();
		// Quit sends OnDisable to every object, kept ones too, and the test expects rateUs to open
		// a second link after it.
		gameConfigs.rateUs();
		Assert.Equal(2, Count("OpenURL: "));
	}

	[Fact]
	public void StartLeavesSavedKeysAlone()
	{
		PlayerPrefs.SetString(GameEnums.Bike4UnLocked, "true");
		PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs, 6);
		PlayerPrefs.SetInt(GameEnums.Score, 700);
		Player.Open("GameLevel_4", 4, 45);
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.Bike4UnLocked));
		Assert.Equal("false", PlayerPrefs.GetString(GameEnums.Bike2UnLocked));
		Assert.Equal(6, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal(700, PlayerPrefs.GetInt(GameEnums.Score));
	}

	[Fact]
	public void StoreLinksOpenOnceUntilResetAll()
	{
		Player.Open("GameLevel_4", 4, 45);
		string[] calls = { "rateUs", "buyPro", "promoUs", "openPromoGame", "openPromoGame2", "moreGames" };
		// Each call runs twice, but each link opens once, six in all; after resetAll, one more
		// pass opens six more.
		foreach (string call in calls.Concat(calls))
		{
			Player.Run("send gameConfigs " + call);
		}
		string[] links = Engine.output.Where(line => line.StartsWith("OpenURL: ") || line.StartsWith("ExternalEval: ")).ToArray();
		Assert.Equal(6, links.Length);
		Assert.Equal("OpenURL: market://details?id=" + gameConfigs.APP_ID, links[0]);
		Assert.Equal(links[0] + "pro", links[1]);
		Assert.Equal("OpenURL: http://promo.example/game", links[2]);
		Assert.Equal(links[3], links[4]);
		Assert.StartsWith("ExternalEval: window.open(", links[5]);
		gameConfigs.resetAll();
		foreach (string call in calls)
		{
			Player.Run("send gameConfigs " + call);
		}
		Assert.Equal(12, Count("OpenURL: ") + Count("ExternalEval: "));
	}

	[Fact]
	public void ShareUnlocksBike2AndRefreshesTheOpenBikeScreen()
	{
		Player.Open("GameLevel_4", 4, 45);
		new GameObject("bikeselection").AddComponent<selectedBikeData>();
		PlayerPrefs.SetString(GameEnums.Bike3UnLocked, "true");
		// With a bikeselection object open, a share marks bike 2 in PlayerPrefs and reloads the
		// array, which then also shows bike 3 from the saved flags.
		Player.Run("share");
		Assert.Equal(1, Count("Prime31: post_id=1"));
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.Bike2UnLocked));
		Assert.Equal(new[] { true, true, true, false, false, false }, selectedBikeData.bikeUnlocked);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("failed")]
	public void ShareWithNoBikeScreenOpenOrWithAnError(string error)
	{
		Player.Open("GameLevel_4", 4, 45);
		PlayerPrefs.SetString(GameEnums.Bike3UnLocked, "true");
		// A null error gives "share " and a successful share; with no bike screen, only bike 2
		// changes in the array and bike 3 stays false though saved true, while an error is logged
		// and unlocks nothing.
		Player.Run("share " + error);
		Assert.Equal(error == null ? 0 : 1, Count("LogError: failed"));
		Assert.Equal(error == null ? "true" : "false", PlayerPrefs.GetString(GameEnums.Bike2UnLocked));
		Assert.Equal(new[] { true, error == null, false, false, false, false }, selectedBikeData.bikeUnlocked);
	}

	[Fact]
	public void PluginCallbacks()
	{
		Open();
		int lines = Engine.output.Count;
		Player.Run("send gameConfigs failedToReceiveAdEvent no_fill");
		Assert.Equal(lines, Engine.output.Count);
		Player.Run("send gameConfigs didCacheInterstitialEvent home");
		Player.Run("send gameConfigs didFinishInterstitialEvent closed");
		Player.Run("send levelComplete authenticationSucceededEvent id");
		Assert.Equal(1, Count("Log: didCacheInterstitialEvent: home"));
		Assert.Equal(1, Count("Log: didFinishInterstitialEvent: closed"));
		Assert.Equal("GsignedIn", Tex("Google").texture.name);
	}

	[Fact]
	public void LogoOpensThePortal()
	{
		Open();
		Player.Run("send logo OnMouseDown");
		Assert.Equal("ExternalEval: window.open('http://portal.example/')", Engine.output.Last());
	}

	[Fact]
	public void UnlockAndResetTheSave()
	{
		Player.Open("GameLevel_4", 4, 45);
		Player.Run("send gameConfigs UnlockAllPlayerPrefs");
		AssertSave("true", 10, 100);
		Player.Run("send gameConfigs ResetAllPLayerPrefs");
		AssertSave("false", 1, 0);
	}

	[Fact]
	public void ShortLevelNameEndsStartAtItsThrow()
	{
		// Send catches the throw from Start and prints it; the save still holds its defaults, so
		// Start stopped before writing progress.
		Open("Level1", 1);
		Assert.Equal(1, Count("Exception: ArgumentOutOfRangeException"));
		AssertSave("false", 1, 0);
	}
}
