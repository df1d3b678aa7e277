/*
 * Opens the help panel and hides the three Nend icon and rec views while it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpButton : MonoBehaviour
{
	public GameObject HelpPanel;

    void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese){ }
    }

	public void ShowHelpPanel()
	{
		HelpPanel.active = true;
		NendMenyManager.Instance.NendIconView(false);
		NendMenyManager.Instance.NendIcon2View(false);
		NendMenyManager.Instance.NendRecView(false);
	}
}
