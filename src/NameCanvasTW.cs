/*
 * Turns on the TW object on Chinese-language systems and the JP object on all others.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameCanvasTW : MonoBehaviour
{
    [SerializeField] GameObject JP;
    [SerializeField] GameObject TW;

    void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese)TW.SetActive(true);
        else JP.SetActive(true);
    }
}
