/*
 * Holds a scene number and three view objects, each shown or hidden by its own method, which
 * passes the flag straight to SetActive.
 */
using UnityEngine;

public class NendMenyManager : SingletonMonoBehaviour<NendMenyManager>
{
	public int SceneNo;

	public GameObject IconView;
	public GameObject Icon2View;
	public GameObject RecView;

	public void NendIconView(bool show)
	{
		IconView.SetActive(show);
	}

	public void NendIcon2View(bool show)
	{
		Icon2View.SetActive(show);
	}

	public void NendRecView(bool show)
	{
		RecView.SetActive(show);
	}
}
