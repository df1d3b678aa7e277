// Does the Unity engine's part: builds the game's scenes as the editor's scenes hold them, then
// calls Awake on every component and Start on every one, as a scene load does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Non-public members are included, so private Awake and Start methods and [SerializeField]
	/// private fields are reached as well.
	/// </summary>
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
	/// <summary>
	/// Objects made since the last Start; Start takes their scripts and then empties it, so each
	/// Boot, Loading or Scene call wakes only its own objects, not those of an earlier call.
	/// </summary>
	static readonly List<GameObject> built = new List<GameObject>();

	public static void Boot()
	{
		var canvas = Make("BannerCanvas");
		var banner = Make("Banner");
		banner.AddComponent<RectTransform>();
		banner.transform.parent = canvas.transform;
		Add<BannerCtrl>(banner);
		Start();
	}

	public static void Loading()
	{
		Add<LoadTime>(Make("LoadTime"));
		Start();
	}

	/// <summary>
	/// rankingID and sceneNo only fill the RankingManager and NendMenyManager fields of those
	/// names; the defaults are "weekly" and 0.
	/// </summary>
	public static void Scene(string rankingID = "weekly", int sceneNo = 0)
	{
		Add<NendMenyManager>(Make("NendMenyManager"), ("SceneNo", sceneNo),
			("IconView", Make("Icon")), ("Icon2View", Make("Icon2", active: false)), ("RecView", Make("Rectangle")));
		var rankingCanvas = Make("RankingCanvas");
		var content = Make("Content", rankingCanvas);
		// 100 rows, each an Image with four Texts in the order rank, name, score, uid; Rows reads
		// them back by that position.
		for (int i = 0; i < 100; i++)
		{
			var row = Make("Row", content);
			row.AddComponent<Image>();
			foreach (var text in new[] { "rText", "nText", "sText", "uidText" }) Make(text, row).AddComponent<Text>();
		}
		Add<RankingManager>(Make("RankingManager"), ("rankingID", rankingID), ("RankingCanvas", rankingCanvas),
			("Content", content), ("MyRankText", Make("MyRankText", rankingCanvas).AddComponent<Text>()));

		var sound = Make("Sound");
		var title = Make("Title");
		var nameCanvas = Make("NameEditCanvas", active: false);
		Add<NameCanvasTW>(nameCanvas, ("JP", Make("JP", nameCanvas, false)), ("TW", Make("TW", nameCanvas, false)));
		var ngWords = Make("NGwords", nameCanvas);
		Add<NGList>(ngWords, ("ngword", new[] { "ばか", "あほ", "しね" }));
		Add<EditOKButton>(Make("EditOKButton", nameCanvas), ("nameText", Make("NameText", nameCanvas).AddComponent<Text>()),
			("NameEditCanvas", nameCanvas), ("ErrPanel", Make("ErrPanel", nameCanvas, false)), ("NGwords", ngWords),
			("soundObs", sound), ("titleObs", title));
		Add<Account>(Make("Account"), ("NameEditCanvas", nameCanvas), ("soundObs", sound), ("titleObs", title));
		Add<RankingButton>(Make("RankingButton"), ("RankingCanvas", rankingCanvas));
		Add<HelpButton>(Make("HelpButton"), ("HelpPanel", Make("HelpPanel", active: false)));

		var background = Make("Background");
		// Three segments with Renderer heights 4, 6 and 8; only the first is active, and it is
		// handed in as the last segment placed.
		var ground = new[] { 4f, 6f, 8f }.Select((height, i) =>
		{
			var segment = Make("Ground" + i, background, i == 0);
			segment.AddComponent<Renderer>().bounds.size = new Vector3(0, height, 0);
			return segment;
		}).ToArray();
		Add<Createbackground>(background, ("ground", ground), ("lastgameobject", ground[0]));
		Start();
	}

	// What each ranking row holds: its rank, name, score and uid texts, and its colour.
	public static (string[] texts, Color color)[] Rows() => GameObject.Find("Content").GetChildren().Where(o => o.name == "Row")
		.Select(r => (r.GetChildren().Select(t => t.GetComponent<Text>().text).ToArray(), r.GetComponent<Image>().color)).ToArray();

	/// <summary>
	/// Every object goes into built, active or not, so Start also reaches scripts on hidden objects
	/// such as the name canvas.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var obj = new GameObject(name);
		if (parent != null) obj.transform.parent = parent.transform;
		obj.SetActive(active);
		built.Add(obj);
		return obj;
	}

	// Sets the fields that the editor's inspector would, [SerializeField] private ones too.
	static void Add<T>(GameObject obj, params (string name, object value)[] fields) where T : Component, new()
	{
		var component = obj.AddComponent<T>();
		// A name that T has no such field for makes GetField return null and SetValue throw, which
		// stops the scene build.
		foreach (var (name, value) in fields) typeof(T).GetField(name, Members).SetValue(component, value);
	}

	static void Start()
	{
		// All scripts are collected before built is cleared, and each one gets Awake before any
		// gets Start.
		var components = built.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
		built.Clear();
		// The null test uses Object's ==, and Where is checked while looping, so a script
		// destroyed by an earlier Awake gets no further calls.
		foreach (var method in new[] { "Awake", "Start" })
			foreach (var component in components.Where(c => c != null))
				component.GetType().GetMethod(method, Members)?.Invoke(component, null);
	}
}
