using UnityEngine;

public class SimpleMeshCombineMaster : MonoBehaviour
{
	/// <summary>
	/// Inspector flag. Nothing in this class reads it.
	/// </summary>
	public bool generateLightmapUV;
}
