/*
 * Wraps the Lobi ranking and account APIs and fills a list of rank, name, score and ID texts. Each
 * bridge call passes a receiver name and a callback method name as strings, and the response
 * arrives later through that private method. Results update the UI or PlayerPrefs only inside
 * those callbacks. PlayerPrefs carries state between calls under USERNAME, USERID, MYR and MYRANK.
 * Initialize must run before GetRankingCallback, which writes into the text lists it builds.
 */
using UnityEngine;
using UnityEngine.UI;

using Kayac.Lobi.SDK;
using System;

using System.Collections.Generic;

public class RankingManager : SingletonMonoBehaviour<RankingManager> {

    /// <summary>
    /// Every bridge call here passes this value as the receiver, together with a callback method
    /// name.
    /// </summary>
    string name = "RankingManager";

	public enum RankingType {
		lobimaster
	}
    /// <summary>
    /// LOBIランキング用
    /// ランキングIDは管理ページから取得できます
    /// http://manager.lobi.co.jp/games/
    /// </summary>    
    [SerializeField]
    private string rankingID = "YOUR_LOBI_RANKING_ID";

    string debugtxt;

    //スコアデータキャッシュ用
    List<string>  rankingList = new List<string>();    // データ内容
    List<GameObject> gbList = new List<GameObject>(); // ボタンのゲームオブジェクト

    public Text MyRankText;
    public GameObject RankingCanvas;
    public GameObject Content;

    /// <summary>
    /// Index i in each of these lists is treated as row i, so every row's texts must appear in
    /// Content in the same order.
    /// </summary>
    List<GameObject> rankList = new List<GameObject>();
    List<GameObject> nameList = new List<GameObject>();
    List<GameObject> scoreList = new List<GameObject>();
    List<GameObject> IDList = new List<GameObject>();

    static int count = 0;

    void Awake ()
    {
        //At most one instance can exist.
        if(this != SingletonMonoBehaviour<RankingManager>.Instance)
        {
            // Removes only this component, not its GameObject, when another instance is already
            // the singleton.
            Destroy(this);
            return;
        }
    }

    // Use this for initialization
    public void Start () {
        Initialize ();
        // Rows are cached before the canvas is hidden.
        RankingCanvas.SetActive (false);
    }

   

    public void Initialize()
    {
        foreach (GameObject obj in Content.GetChildren())
        {
            switch (obj.name)
            {
                case "rText":
                    rankList.Add(obj);
                    break;
                case "nText":
                    nameList.Add(obj);
                    break;
                case "sText":
                    scoreList.Add(obj);
                    break;
                case "uidText":
                    IDList.Add(obj);
                    break;
            }
        }

        // Labels rows 1位, 2位 and so on with a default name and score; nameList and scoreList need
        // at least as many entries as rankList.
        for (int i = 0; i < rankList.Count; i++)
        {
            rankList[i].GetComponent<Text>().text = (i + 1) + "位";
            nameList[i].GetComponent<Text>().text = "Player";
            scoreList[i].GetComponent<Text>().text = "0";
        }
    }

    #region LOBI

    /// <summary>
    /// スコアの送信(APIを叩く)
    /// </summary>
    /// <param name="score">Score.</param>
    public void SendRanking(int score)
    {
        // The rank lookup starts right away, without waiting for SendRankingCallback.
        LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback", this.rankingID, score);

        GetMyRankingDate();
    }

    public void SendScore(int score)
    {
        // Same send as SendRanking but without the rank lookup; the sign-up callback uses it to
        // post an initial 0.
        LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback", this.rankingID, score);
    }
    /// <summary>
    /// Returns true if logged in Lobi.
    /// </summary>
    public bool CheckAccount()
    {
        if (LobiCoreBridge.IsReady())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// ユーザー登録."指定された名前 + ランダムな数値"が登録される
    /// </summary>
    /// <param name="username"></param>

    public void SignUp(string username)
    {
        if (!CanSignUp(username))
        {
            return;
        }
        // Both the registration and the local USERNAME save go ahead without waiting;
        // SignupWithBaseNameCallback then sends 0 whatever the message says.
        LobiCoreAPIBridge.SignupWithBaseName(this.name, "SignupWithBaseNameCallback", username);

        PlayerPrefs.SetString("USERNAME",username);

    }

    /// <summary>
    /// サインアップのリザルト
    /// </summary>
    /// <param name = "message" > message.</param>
    private void SignupWithBaseNameCallback(string message)
    {
        SendScore(0);
    }

    /// <summary>
    /// ユーザー登録できるかのチェック
    /// </summary>
    /// <param name="username"></param>
    
    private bool CanSignUp(string username)
    {
        if (string.IsNullOrEmpty(username))
        {
            return false;
        }
       
        // Stored before the reachability check, so an offline attempt still overwrites USERNAME
        // even though the caller then skips the SDK call.
        PlayerPrefs.SetString("USERNAME", username);

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// ゲーム内にランキング表示
    /// </summary>
    public void ShowRanking()
    {
        // Shows the SDK's own ranking screen; the Content rows are not touched.
        LobiRankingBridge.PresentRanking();
    }

    /// <summary>
    /// SendRankingのコールバック
    /// </summary>
    /// <param name="message"></param>
    void SendRankingCallback(string message)
    {
        
    }

    /// <summary>
    /// ChangeNameのコールバック
    /// </summary>
    /// <param name="message"></param>
    void ChangeNameCallback(string message)
    {
        
    }

    /// <summary>
    /// ランキング情報を取得
    /// </summary>
    public void GetRankingData()
    {

        // Weekly range counted from the top; the response goes to GetRankingCallback.
        LobiRankingAPIBridge.GetRanking(this.name, "GetRankingCallback", this.rankingID,
                                       LobiRankingAPIBridge.RankingRange.Week,
                                       LobiRankingAPIBridge.RankingCursorOrigin.Top, 1, 100);
										
    }

    /// <summary>
    /// Clears MYR first, so if the response lacks self_order, MYR stays empty instead of keeping an
    /// older rank.
    /// </summary>
    public void GetMyRankingDate()
    {
        //自分の順位を取得
        PlayerPrefs.SetString("MYR","");
        LobiRankingAPIBridge.GetRanking(this.name, "GetMyRankingCallback", this.rankingID,
                                       LobiRankingAPIBridge.RankingRange.Week,
                                       LobiRankingAPIBridge.RankingCursorOrigin.Top, 1, 100);
    }

    void GetMyRankingCallback(string message)
    {

        // Responses without result or self_order are dropped, leaving USERID and MYR unchanged.
        JSONObject result = new JSONObject(message).GetField("result");
        if (result == null || result.GetField("self_order") == null) return;
        string rank = result.GetField("self_order").GetField("rank").str;

        // Quotes are stripped so that GetRankingCallback can compare this with the cleaned ID
        // texts.
        PlayerPrefs.SetString("USERID", result.GetField("self_order").GetField("uid").str.Replace("\"", ""));

        PlayerPrefs.SetString("MYR", rank);

        GetMyRankingDate2();
    }


    public void GetMyRankingDate2()
    {
        //自分の順位を取得
        LobiRankingAPIBridge.GetRanking(this.name, "GetMyRankingCallback2", this.rankingID,
                                       LobiRankingAPIBridge.RankingRange.Week,
                                       LobiRankingAPIBridge.RankingCursorOrigin.Top, 1, 100);
    }

    void GetMyRankingCallback2(string message)
    {

        JSONObject result = new JSONObject(message).GetField("result");
        if (result == null || result.GetField("self_order") == null) return;
        string rank = result.GetField("self_order").GetField("rank").str;

        PlayerPrefs.SetString("MYR", rank);
    }

    /// <summary>
    /// ランキング情報を取得結果
    /// </summary>
    /// <param name="message"></param>
    private void GetRankingCallback(string message)
    {
        var jsonObject = new JSONObject(message);

		List<string> name = new List<string>();
		List<string> score = new List<string>();
        List<string> ID = new List<string>();

        var status_code = jsonObject.GetField("status_code").str;

        // Any status other than "0" leaves the rows as they were.
        if (status_code == "0")
        {
            var result_list = jsonObject.GetField("result").GetField("orders");
            var my_rank = jsonObject.GetField("result").GetField("self_order");

            for (var i = 0; i < result_list.Count; i++)
            {
                // Concatenation turns each JSON value into a string that may keep its quotes;
                // Replace removes them when they are shown.
                name.Add("" + result_list[i].GetField("name"));
                score.Add("" + result_list[i].GetField("score"));
                ID.Add("" + result_list[i].GetField("uid"));

                // Rewritten with the same value on every pass; with no orders, MYRANK keeps its
                // previous value.
                PlayerPrefs.SetString("MYRANK","" + my_rank.GetField("rank"));
            }

            string myRank = PlayerPrefs.GetString("MYRANK");
            // Quotes are stripped and 位 appended, e.g. a stored quoted 12 shows as 12位.
            MyRankText.text = myRank.Replace("\"", "") + "位";

            string uid = PlayerPrefs.GetString("USERID");

            // The loop runs over the returned orders, not the cached rows, so the row lists need
            // at least as many entries as orders returned.
            for (int i = 0; i < name.Count; i++)
            {
                nameList[i].GetComponent<Text>().text = name[i].Replace("\"", "");
                scoreList[i].GetComponent<Text>().text = score[i].Replace("\"", "");
                IDList[i].GetComponent<Text>().text = ID[i].Replace("\"", "");

                // The player's row gets a white background on its score text's parent and shows
                // the saved USERNAME; other rows are cleared, which resets highlights from earlier
                // loads.
                if (IDList[i].GetComponent<Text>().text == uid)
                {
                    scoreList[i].transform.parent.GetComponent<Image>().color = Color.white;
                    nameList[i].GetComponent<Text>().text = PlayerPrefs.GetString("USERNAME");
                }
                else
                {
                    scoreList[i].transform.parent.GetComponent<Image>().color = Color.clear;
                }
            }
        }
        else
        {
        }
    }

    public void GetName()
    {
        GetRankingData();
    }

    /// <summary>
    /// 名前変更
    /// </summary>
    /// <param name="userName"></param>
    public void ChangeName(string userName)
    {
        // Same checks as sign-up; USERNAME is saved without waiting for ChangeNameCallback, which
        // ignores the result.
        if (!CanSignUp(userName))
        {
            return;
        }
        LobiCoreAPIBridge.UpdateUserName(this.name, "ChangeNameCallback", userName);
        PlayerPrefs.SetString("USERNAME", userName);
    }
    #endregion
}
