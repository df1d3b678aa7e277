/*
 * Starts analytics tracking on startup; outside debug builds, when online and without an existing
 * ranking account, it hides the sound and title objects and shows the name entry canvas after half
 * a second, and EditOKButton shows them again later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Account : MonoBehaviour
{
	public GameObject NameEditCanvas;

	[SerializeField]
	private GameObject soundObs;

	[SerializeField]
	private GameObject titleObs;

	void Awake()
	{
		GoogleAnalytics.StartTracking();
		if (Debug.isDebugBuild)
		{
			return;
		}
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		if (SingletonMonoBehaviour<RankingManager>.Instance.CheckAccount())
		{
			return;
		}
		StartCoroutine(this.ShowNameEdit());
	}
	void Start()
	{
		// Icon 2 is shown only when an account exists and the scene is 0 or 2.
		if (SingletonMonoBehaviour<RankingManager>.Instance.CheckAccount() && (NendMenyManager.Instance.SceneNo == 0 || NendMenyManager.Instance.SceneNo == 2))
		{
			NendMenyManager.Instance.NendIcon2View(true);
		}
	}

	private IEnumerator ShowNameEdit()
	{
		this.soundObs.SetActive(false);
		this.titleObs.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		this.NameEditCanvas.SetActive(true);
	}
}
