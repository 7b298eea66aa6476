using UnityEngine;
using Localization;

//This Observer changes the sprite of a SpriteRenderer.
public class SpriteeObserver : Observer
{
    public SpriteRenderer targetImg;
    public Sprite[] sourceSprites;
    /// <summary>
    /// Picks the sprite by language index and ignores val. sourceSprites needs one sprite per
    /// language, in index order.
    /// </summary>
    public override void OnLanguageChanged(string val)
    {
        //Render sprite on targetImg
        targetImg.sprite = sourceSprites[LanguageHandler.currentLanguageIndex];
    }
}
