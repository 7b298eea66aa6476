using UnityEngine;
using Localization;

/*
Translate the value of key
*/
public abstract class Observer : MonoBehaviour
{
    //This is the key of your text whose translation want to translate
    public string key;

    //When Entry is Found for this in LanguageHandler, then overridden method is called with value of selected language
    public abstract void OnLanguageChanged(string value);
    // Use this for initialization

    void OnEnable()
    {
        //Initially register itself to handler
        LanguageHandler.observers.Add(this);
        // While a scene loads, the first update is skipped. Registration still happens, so later
        // language changes reach this object.
        if (!LanguageHandler.isSceneLoading)
        {
            //Initially Call 'OnLanguageChanged' implementation of child class
            OnLanguageChanged(LanguageHandler.GetCurrentLanguageText(key));
        }
    }

    /// <summary>
    /// Unregisters so disabled or destroyed objects get no callbacks.
    /// </summary>
    void OnDisable()
    {
        LanguageHandler.observers.Remove(this);
    }
}
