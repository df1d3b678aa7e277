/*
 * Drives the game's scripts through the engine and the in-process Lobi server, one behaviour per
 * test: each builds a scene with Scenes, taps buttons or calls RankingManager directly, then
 * checks which objects are active, what PlayerPrefs holds and what the ranking rows show. Tests
 * that read rankings give Scene their own name as rankingID, because the server's score tables are
 * static, keyed by ranking ID and never cleared between tests. Play stands for another device by
 * clearing PlayerPrefs, where the device's Lobi uid is kept, before it signs up. Parallel runs are
 * turned off since scene, prefs and console are shared.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static: each test starts on a fresh scene and a fresh device.
public class GameTests
{
	public GameTests()
	{
		// LoadLevel destroys every object not kept by DontDestroyOnLoad, and DeleteAll forgets the
		// device's uid, but the Lobi server's names and rankings stay.
		Application.LoadLevel("Scene");
		PlayerPrefs.DeleteAll();
		// These defaults make a first run, a release build that is online and in English, which is
		// the case where the scene prompts for a name.
		Debug.isDebugBuild = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.systemLanguage = SystemLanguage.English;
	}

	/// <summary>
	/// Looked up on each use: a scene load destroys the last RankingManager, and the singleton's
	/// cached instance then compares equal to null.
	/// </summary>
	static RankingManager Ranking => SingletonMonoBehaviour<RankingManager>.Instance;
	static bool Shown(string name) => GameObject.Find(name).activeSelf;
	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	// By default only the rows that hold a player.
	static (string[] texts, Color color)[] Rows(bool all = false) => Scenes.Rows().Where(r => all || r.texts[3] != "").ToArray();

	// A device of its own that signs up and sends its scores at game over.
	static void Play(string name, params int[] scores)
	{
		// Dropping the stored uid and name lets SignUp act as a new device, while earlier players'
		// scores stay on the server under their own uids.
		PlayerPrefs.DeleteAll();
		Ranking.SignUp(name);
		foreach (var score in scores) Ranking.SendRanking(score);
	}

	static void Type(string name)
	{
		Find<Text>("NameText").text = name;
		Find<EditOKButton>("EditOKButton").GetName();
	}

	static string Log(Action action)
	{
		var console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// The console is put back in finally, even when the action throws, so later output still
		// reaches the test runner.
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	[Fact]
	public void FirstRunPromptsForName()
	{
		// The scene's start is checked through the analytics log line, since nothing else records
		// it.
		Assert.Contains("tracking started", Log(() => Scenes.Scene()));
		Assert.True(Shown("NameEditCanvas"));
		Assert.False(Shown("Sound") || Shown("Title"));
	}

	[Fact]
	public void NoPromptInDebugBuildOfflineOrWithAccount()
	{
		// Each case is tried alone: a debug build, then offline, then an account made on a carrier
		// network.
		Debug.isDebugBuild = true;
		AssertNoPrompt();
		Debug.isDebugBuild = false;
		Application.internetReachability = NetworkReachability.NotReachable;
		AssertNoPrompt();
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Ranking.SignUp("Taro");
		AssertNoPrompt();

		static void AssertNoPrompt()
		{
			// Loading first clears the old scene, so Find does not return the earlier objects of
			// the same name.
			Application.LoadLevel("Scene");
			Scenes.Scene();
			Assert.False(Shown("NameEditCanvas"));
			Assert.True(Shown("Title"));
		}
	}

	[Fact]
	public void Icon2ShowsWithAccountInScene0Or2()
	{
		Scenes.Scene();
		Assert.False(Shown("Icon2"));
		Ranking.SignUp("Taro");
		// Scene 1 keeps Icon2 hidden even with an account.
		foreach (var (sceneNo, shown) in new[] { (0, true), (1, false), (2, true) })
		{
			Application.LoadLevel("Scene");
			Scenes.Scene(sceneNo: sceneNo);
			Assert.Equal(shown, Shown("Icon2"));
		}
	}

	[Fact]
	public void NameEntrySignsUpFirstFiveCharacters()
	{
		Scenes.Scene();
		// An empty name leaves the prompt up and makes no account; seven letters are then cut to
		// five.
		Type("");
		Assert.True(Shown("NameEditCanvas"));
		Assert.False(Ranking.CheckAccount());
		Type("abcdefg");
		Assert.Equal("abcde", PlayerPrefs.GetString("USERNAME"));
		Assert.True(Ranking.CheckAccount());
		Assert.True(Shown("Sound") && Shown("Title"));
		Assert.False(Shown("NameEditCanvas"));
	}

	[Fact]
	public void BannedWordIsRejectedOnJapaneseSystemOnly()
	{
		Application.systemLanguage = SystemLanguage.Japanese;
		Scenes.Scene();
		// Seven characters that end in a listed word: rejected while Japanese, but in English cut
		// to the first five, "たろうさん", and accepted.
		Type("たろうさんあほ");
		Assert.True(Shown("ErrPanel") && Shown("NameEditCanvas"));
		Assert.False(Ranking.CheckAccount());
		Application.systemLanguage = SystemLanguage.English;
		Type("たろうさんあほ");
		Assert.Equal("たろうさん", PlayerPrefs.GetString("USERNAME"));
		Assert.True(Ranking.CheckAccount());
	}

	[Fact]
	public void SignUpMakesLobiAccountOnlineAndSavesNameOffline()
	{
		Scenes.Scene(nameof(SignUpMakesLobiAccountOnlineAndSavesNameOffline));
		Play("Taro");
		Play("Hana");
		Ranking.GetRankingData();
		// The server appends four digits to the base name, and Taro's row shows a score of 0
		// though Play sent none.
		Assert.Contains(Rows(), r => System.Text.RegularExpressions.Regex.IsMatch(r.texts[1], @"^Taro\d+$") && r.texts[2] == "0");
		PlayerPrefs.DeleteAll();
		// Offline, SignUp still saves the name but makes no account.
		Application.internetReachability = NetworkReachability.NotReachable;
		Ranking.SignUp("Ken");
		Assert.Equal("Ken", PlayerPrefs.GetString("USERNAME"));
		Assert.False(Ranking.CheckAccount());
	}

	[Fact]
	public void GameOverScoreStoresUserIdAndRank()
	{
		Scenes.Scene(nameof(GameOverScoreStoresUserIdAndRank));
		Play("Taro", 500);
		Play("Hana");
		// SendScore leaves USERID empty; SendRanking(300) ranks Hana second behind Taro's 500, and
		// her row carries the uid later saved as USERID.
		Ranking.SendScore(50);
		Assert.Equal("", PlayerPrefs.GetString("USERID"));
		Ranking.SendRanking(300);
		Assert.Equal("2", PlayerPrefs.GetString("MYR"));
		Ranking.GetRankingData();
		Assert.Equal(new[] { "2位", "Hana", "300", PlayerPrefs.GetString("USERID") }, Rows()[1].texts);
	}

	[Fact]
	public void RankingScreenListsPlayersBestFirstAndHighlightsOwnRow()
	{
		Scenes.Scene(nameof(RankingScreenListsPlayersBestFirstAndHighlightsOwnRow));
		Play("太郎", 300);
		Play("Hana", 120);
		Find<RankingButton>("RankingButton").ShowRanking();
		var rows = Rows();
		Assert.Equal(2, rows.Length);
		Assert.Matches(@"^太郎\d+ 300$", rows[0].texts[1] + " " + rows[0].texts[2]);
		// Another player's row is clear, alpha 0, while the player's own row is white.
		Assert.Equal(0, rows[0].color.a);
		Assert.Equal(new[] { "Hana", "120" }, rows[1].texts[1..3]);
		Assert.Equal(Color.white, rows[1].color);
		Assert.Equal("2位", Find<Text>("MyRankText").text);
		Assert.True(Shown("RankingCanvas"));
		Assert.False(Shown("Icon") || Shown("Rectangle"));
		// After sending 400 and calling GetName, the rows show Hana first.
		Ranking.SendRanking(400);
		Ranking.GetName();
		Assert.Equal(new[] { "Hana", "400" }, Rows()[0].texts[1..3]);
	}

	[Fact]
	public void RankingSlotsResetAndSecondManagerRemovesItself()
	{
		Scenes.Scene();
		var rows = Rows(all: true);
		// Before any data, each of the 100 slots reads its rank with the 位 suffix, "Player" and 0.
		Assert.Equal(new[] { "1位", "Player", "0" }, rows[0].texts[..3]);
		Assert.Equal("100位", rows[99].texts[0]);
		Assert.False(Shown("RankingCanvas"));
		var second = new GameObject("Second").AddComponent<RankingManager>();
		// Awake is called by hand, as Scenes only wakes objects it made; afterwards Find still
		// finds the object, so only the component is gone.
		typeof(RankingManager).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(second, null);
		Assert.Null(Find<RankingManager>("Second"));
	}

	[Fact]
	public void LobiRankingScreenShowsScores()
	{
		Scenes.Scene(nameof(LobiRankingScreenShowsScores));
		Play("Taro", 300);
		// The score appears quoted because Order keeps scores as strings.
		Assert.Contains("\"score\":\"300\"", Log(Ranking.ShowRanking));
	}

	[Fact]
	public void ChangeNameRenamesAccount()
	{
		Scenes.Scene(nameof(ChangeNameRenamesAccount));
		Play("Taro");
		Assert.DoesNotContain("Error", Log(() => Ranking.ChangeName("Jiro")));
		// Renaming to an empty string leaves USERNAME as "Jiro", and another device then sees Jiro
		// in the ranking.
		Ranking.ChangeName("");
		Assert.Equal("Jiro", PlayerPrefs.GetString("USERNAME"));
		Play("Hana");
		Ranking.GetRankingData();
		Assert.Contains(Rows(), r => r.texts[1] == "Jiro");
	}

	[Fact]
	public void HelpShowsPanelAndHidesAds()
	{
		Scenes.Scene();
		// Icon2 is turned on first so that the help tap is seen hiding it too.
		GameObject.Find("Icon2").SetActive(true);
		Find<HelpButton>("HelpButton").ShowHelpPanel();
		Assert.True(Shown("HelpPanel"));
		Assert.False(Shown("Icon") || Shown("Icon2") || Shown("Rectangle"));
	}

	[Fact]
	public void NamePanelFollowsLanguage()
	{
		Application.systemLanguage = SystemLanguage.Chinese;
		Scenes.Scene();
		Assert.True(Shown("TW") && !Shown("JP"));
		// Without this load the first scene's JP and TW would still be found first.
		Application.LoadLevel("Scene");
		Application.systemLanguage = SystemLanguage.Japanese;
		Scenes.Scene();
		Assert.True(Shown("JP") && !Shown("TW"));
	}

	[Fact]
	public void BannerLivesOnThroughSceneLoadAndMoves()
	{
		Scenes.Boot();
		// Boot ends with the Scene level loaded, and the banner outlives a further LoadLevel, so
		// it is kept across loads.
		Assert.Equal("Scene", Application.loadedLevelName);
		Application.LoadLevel("Scene");
		var banner = Find<RectTransform>("Banner");
		BannerCtrl.component.SetBanner();
		// SetBanner moves the banner to (-53.84, -10) and HideBanner moves it up to (0, 500).
		Assert.Equal(new Vector2(-53.84f, -10f), banner.anchoredPosition);
		BannerCtrl.component.HideBanner();
		Assert.Equal(new Vector2(0, 500), banner.anchoredPosition);
	}

	[Fact]
	public void LoadingSceneLoadsScene()
	{
		Application.LoadLevel("Loading");
		Scenes.Loading();
		Assert.Equal("Scene", Application.loadedLevelName);
		// Loading moves on to Scene, and that load destroys LoadTime's own object, as it is not
		// kept.
		Assert.Null(GameObject.Find("LoadTime"));
	}

	[Fact]
	public void BackgroundStacksAnotherSegmentOnTheLast()
	{
		Scenes.Scene();
		var background = Find<Createbackground>("Background");
		for (int i = 0; i < 30; i++)
		{
			var last = background.lastgameobject;
			background.createchunk();
			var next = background.lastgameobject;
			Assert.NotSame(last, next);
			Assert.True(next.activeSelf);
			// Each new segment is another object, is active, and sits at the last one's y plus its
			// height, checked over 30 chunks from the three segments of heights 4, 6 and 8.
			Assert.Equal(last.transform.localPosition.y + last.GetComponent<Renderer>().bounds.size.y, next.transform.localPosition.y);
		}
	}

	[Fact]
	public void IsKanaAcceptsHiraganaOnly()
	{
		// Only hiragana count as kana here: katakana and Latin letters give false.
		Assert.True(EditOKButton.IsKana("たろう"));
		Assert.False(EditOKButton.IsKana("タロウ"));
		Assert.False(EditOKButton.IsKana("taro"));
	}
}
