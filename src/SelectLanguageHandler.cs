/*
 * Sets the dropdown to the current language index when the object wakes up. On selection, passes
 * the caption text, not the index, to LanguageHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class SelectLanguageHandler : MonoBehaviour
{
    public Dropdown dropDownListMultiLanguage;
    void Awake()
    {
        dropDownListMultiLanguage.value = LanguageHandler.currentLanguageIndex;
    }
    public void SelectLanguage()
    {
        LanguageHandler.Instance.SetLanguageIndex(dropDownListMultiLanguage.captionText.text);
    }
}
