/*
 * Checks the entered player name, cuts it to five characters and signs it up with RankingManager,
 * then shows the sound and title objects that were hidden while the name canvas was open.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class EditOKButton : MonoBehaviour
{
    public Text nameText;
    public GameObject NameEditCanvas;
    public Text Myrank;
    public GameObject ErrPanel;
    public GameObject NGwords;
    NGList ngList;

    [SerializeField]
    private GameObject soundObs;

    [SerializeField]
    private GameObject titleObs;

    void Start()
    {
        // GetName uses this lookup, so ngList is null if the button is pressed before Start runs.
        ngList =  NGwords.GetComponent<NGList>();
    }

    public void GetName()
    {
        var name = string.Empty;

        if (nameText.text == string.Empty) return;
        //文字の判定
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            // Only Japanese-language systems are checked, and a listed word anywhere in the name
            // counts as a match; a match shows ErrPanel and leaves the canvas open.
            if (NGCheck(nameText.text))
            {
                ErrPanel.active = true;
                return;
            }
                
            }

        // Keeps at most five characters, so "abcdefg" becomes "abcde".
        if (nameText.text.Length > 5)
        {
            name = nameText.text.Remove(5);
        }
        else
        {
            name = nameText.text;
        }

        SingletonMonoBehaviour<RankingManager>.Instance.SignUp(name);

        soundObs.SetActive(true);
        titleObs.SetActive(true);
        NameEditCanvas.active = false;
    }


    public static bool IsKana(string target)
    {
        foreach (char c in target)
        {
            // Packs each character's three UTF-8 bytes into one integer and checks it against a
            // fixed range; any other byte length fails, and an empty string returns true.
            if (Encoding.UTF8.GetBytes(c.ToString()).Length != 3) return false;

            var code = (Encoding.UTF8.GetBytes(c.ToString())[0] << 16) + (Encoding.UTF8.GetBytes(c.ToString())[1] << 8) + Encoding.UTF8.GetBytes(c.ToString())[2];
            if (!((14909825 <= code && code <= 14910099))) return false;
        }
        return true;
    }

    private bool NGCheck(string name)
    {
        for (int i = 0; i < ngList.ngword.Length; i++)
        {
            if (0 <= name.IndexOf(ngList.ngword[i]))
            {
                return true;
            }
        }
        return false;
    }
}
