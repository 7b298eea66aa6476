using UnityEngine;
using Localization;

//This Observer changes the image of UI image component.
public class ImageObserver : Observer
{
    public UnityEngine.UI.Image targetImg;
    public Sprite[] sourceSprites;
    /// <summary>
    /// Ignores the text value and picks the sprite by language index. sourceSprites needs one entry
    /// per language, in index order.
    /// </summary>
    public override void OnLanguageChanged(string val)
    {
        //Render sprite on targetImg
        targetImg.sprite = sourceSprites[LanguageHandler.currentLanguageIndex];
    }
}
