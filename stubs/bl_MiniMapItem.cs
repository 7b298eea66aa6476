// Stand-in for the minimap plug-in's item: an icon on the minimap, shown or hidden. Nothing is drawn.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public bool shown = true;

	public void ShowItem()
	{
		shown = true;
	}

	public void HideItem()
	{
		shown = false;
	}
}
