// Stand-in for the Realistic Car Controller plug-in (car physics and cameras). Driving is not
// rebuilt: the host moves the bus by its transform. Only the members the scripts use.
using UnityEngine;

/// <summary>The camera rig: its count is the current camera mode, 0 being the driving camera.</summary>
public class RCCCamManager : MonoBehaviour
{
	public int cameraChangeCount;

	/// <summary>Moves to the next camera mode.</summary>
	public void ChangeCamera()
	{
		cameraChangeCount++;
	}
}

/// <summary>Marks the car the cameras follow.</summary>
public class RCCCarCameraConfig : MonoBehaviour
{
}

/// <summary>The car controller; DropPos is where a passenger is set down beside it.</summary>
public class RCCCarControllerV2 : MonoBehaviour
{
	public Transform DropPos;
}
