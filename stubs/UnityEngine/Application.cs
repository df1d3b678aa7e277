// Stand-in for the Unity engine, which is not rebuilt: the application, log, saved prefs and random numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { Chinese, English, Japanese }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
		{
			"ja" => SystemLanguage.Japanese,
			"zh" => SystemLanguage.Chinese,
			_ => SystemLanguage.English
		};
		public static string loadedLevelName { get; private set; }

		/// <summary>
		/// Unlike Unity, which loads the named scene's objects, this only records the name and
		/// destroys each object not kept by DontDestroyOnLoad.
		/// </summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			foreach (var obj in GameObject.scene.Where(o => !o.kept).ToList()) Object.Destroy(obj);
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild;
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
		public static void SetString(string key, string value) => prefs[key] = value;
		public static string GetString(string key) => prefs.GetValueOrDefault(key, "");
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
