// The start: does Unity's part (see Scenes), then plays as a player would:
// dotnet run --project example -- NAME SCORE...
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Boot comes first: it builds and starts the banner on its own, and the game scene is built after
// it.
Scenes.Boot();
Scenes.Scene();
Show("start");

// With no arguments the name is empty, and OK is then tapped with that empty name.
Find("NameText").GetComponent<Text>().text = args.FirstOrDefault() ?? "";
Find("EditOKButton").GetComponent<EditOKButton>().GetName();
Show($"typed \"{Find("NameText").GetComponent<Text>().text}\", tapped OK");

// Every argument after the name is a score; int.Parse throws on one that is not a whole number.
foreach (var score in args.Skip(1))
{
	SingletonMonoBehaviour<RankingManager>.Instance.SendRanking(int.Parse(score));
	Show($"game over with {score}");
}

Find("RankingButton").GetComponent<RankingButton>().ShowRanking();
Show("tapped ranking");
Find("HelpButton").GetComponent<HelpButton>().ShowHelpPanel();
Show("tapped help");

static GameObject Find(string name) => GameObject.Find(name);

static void Show(string step)
{
	Console.WriteLine($"== {step}");
	Console.WriteLine($"name prompt: {Find("NameEditCanvas").activeSelf}, ErrPanel: {Find("ErrPanel").activeSelf}, " +
		$"sound: {Find("Sound").activeSelf}, title: {Find("Title").activeSelf}, help: {Find("HelpPanel").activeSelf}");
	Console.WriteLine($"Lobi account: {SingletonMonoBehaviour<RankingManager>.Instance.CheckAccount()}, USERNAME: " +
		$"{PlayerPrefs.GetString("USERNAME")}, MYR: {PlayerPrefs.GetString("MYR")}");
	Console.WriteLine($"ranking canvas: {Find("RankingCanvas").activeSelf}, MyRankText: {Find("MyRankText").GetComponent<Text>().text}");
	// Rows whose uid text is empty hold no player and are left out, so the 100 slots don't flood
	// the output.
	foreach (var (texts, color) in Scenes.Rows().Where(r => r.texts[3] != ""))
		Console.WriteLine($"  row {texts[0]} {texts[1]} {texts[2]} color ({color.r}, {color.g}, {color.b}, {color.a})");
	Console.WriteLine($"ads: icon {Find("Icon").activeSelf}, icon 2 {Find("Icon2").activeSelf}, rectangle {Find("Rectangle").activeSelf}");
	var banner = BannerCtrl.component;
	// position is only read while a banner exists; otherwise the next line prints that it is gone.
	var position = banner == null ? default : banner.GetComponent<RectTransform>().anchoredPosition;
	Console.WriteLine(banner == null ? "banner: gone" : $"banner: at ({position.x}, {position.y})");
}
