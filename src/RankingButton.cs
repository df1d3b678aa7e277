/*
 * Calls both NendMenyManager view methods with false, requests ranking data from the
 * RankingManager singleton, then shows the ranking canvas.
 */
using UnityEngine;

public class RankingButton : MonoBehaviour {

    public GameObject RankingCanvas;

    public void ShowRanking()
    {

        NendMenyManager.Instance.NendRecView(false);
        NendMenyManager.Instance.NendIconView(false);

        SingletonMonoBehaviour<RankingManager>.Instance.GetRankingData ();

        RankingCanvas.SetActive(true);
    }
}
