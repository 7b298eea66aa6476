using UnityEngine;

//This Observer changes the text property of TextMesh.
public class TextObserver : Observer
{
    /// <summary>
    /// Targets a world-space TextMesh. UITextObserver covers UI Text.
    /// </summary>
    public TextMesh textHolder;
    public override void OnLanguageChanged(string value)
    {
        textHolder.text = value;
    }
}
