// Stand-in for the Lobi SDK and its account and ranking server, a sign-in service that is not
// rebuilt: an in-memory server in this process that answers each call at once through
// GameObject.Find(objectName).SendMessage(callbackName, json), as the SDK's native side does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
	record Order(string uid, string name, string score, string rank);

	static class LobiServer
	{
		const string AccountKey = "LobiSDK.uid";
		internal static readonly Dictionary<string, string> names = new Dictionary<string, string>();
		internal static readonly Dictionary<string, Dictionary<string, int>> rankings = new Dictionary<string, Dictionary<string, int>>();

		internal static string DeviceAccount
		{
			get => PlayerPrefs.GetString(AccountKey);
			set => PlayerPrefs.SetString(AccountKey, value);
		}

		internal static bool HasAccount => names.ContainsKey(DeviceAccount);

		internal static void Answer(string objectName, string callbackName, object result)
		{
			var answer = HasAccount ? new { status_code = "0", result } : (object)new { status_code = "1" };
			GameObject.Find(objectName).SendMessage(callbackName, JsonSerializer.Serialize(answer));
		}

		internal static List<Order> Orders(string rankingID) => Scores(rankingID).OrderByDescending(s => s.Value)
			.Select((s, i) => new Order(s.Key, names[s.Key], s.Value.ToString(), (i + 1).ToString())).ToList();

		internal static Dictionary<string, int> Scores(string rankingID)
		{
			if (!rankings.ContainsKey(rankingID)) rankings[rankingID] = new Dictionary<string, int>();
			return rankings[rankingID];
		}
	}

	public static class LobiCoreBridge
	{
		public static bool IsReady() => LobiServer.HasAccount;
	}

	public static class LobiCoreAPIBridge
	{
		static readonly System.Random random = new System.Random();

		public static void SignupWithBaseName(string objectName, string callbackName, string baseName)
		{
			LobiServer.DeviceAccount = Guid.NewGuid().ToString("N");
			LobiServer.names[LobiServer.DeviceAccount] = baseName + random.Next(1000, 10000);
			UpdateUserName(objectName, callbackName, LobiServer.names[LobiServer.DeviceAccount]);
		}

		public static void UpdateUserName(string objectName, string callbackName, string name)
		{
			if (LobiServer.HasAccount) LobiServer.names[LobiServer.DeviceAccount] = name;
			LobiServer.Answer(objectName, callbackName, new { uid = LobiServer.DeviceAccount, name });
		}
	}

	public static class LobiRankingAPIBridge
	{
		public enum RankingRange { Today, Week, All }
		public enum RankingCursorOrigin { Top, Self }

		public static void SendRanking(string objectName, string callbackName, string rankingID, int score)
		{
			var scores = LobiServer.Scores(rankingID);
			var uid = LobiServer.DeviceAccount;
			if (LobiServer.HasAccount && (!scores.ContainsKey(uid) || scores[uid] < score)) scores[uid] = score;
			LobiServer.Answer(objectName, callbackName, new { score = scores.GetValueOrDefault(uid) });
		}

		public static void GetRanking(string objectName, string callbackName, string rankingID,
			RankingRange range, RankingCursorOrigin origin, int start, int limit)
		{
			// The range and origin arguments are ignored, so every call pages the one list from
			// start; the real ranking API uses them to pick the period and whether the page begins
			// at the top or at the player.
			var orders = LobiServer.Orders(rankingID);
			var self = orders.FirstOrDefault(o => o.uid == LobiServer.DeviceAccount);
			LobiServer.Answer(objectName, callbackName, new { orders = orders.Skip(start - 1).Take(limit), self_order = self });
		}
	}

	public static class LobiRankingBridge
	{
		/// <summary>
		/// The real PresentRanking opens Lobi's ranking screen; this stub only logs each ranking's
		/// orders.
		/// </summary>
		public static void PresentRanking()
		{
			foreach (var ranking in LobiServer.rankings.Keys)
				foreach (var order in LobiServer.Orders(ranking)) Debug.Log(ranking + ": " + JsonSerializer.Serialize(order));
		}
	}
}
