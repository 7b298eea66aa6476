using UnityEngine;

//This Observer changes the text property of Text.
public class UITextObserver : Observer
{
    /// <summary>
    /// Targets UI Text. TextObserver covers TextMesh.
    /// </summary>
    public UnityEngine.UI.Text textHolder;
    public override void OnLanguageChanged(string value)
    {
        textHolder.text = value;
    }
}
