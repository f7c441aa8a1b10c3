using UnityEngine;

/// <summary>
/// Points the driving camera at one of its own vehicles: 0 roller, 1 bulldozer, 2 truck and
/// 3 paint vehicle.
/// </summary>
public class VehicleManager : MonoBehaviour
{
	public GameObject[] vehicles;
	public VehicleCameraController mainCamera;

	public void SelectVehicle(int index)
	{
		// Same child-order rule as LevelManager: the second-to-last child is the camera target,
		// and the first child of the last child is the fixed position.
		mainCamera.target = vehicles[index].transform.GetChild(vehicles[index].transform.childCount-2);
		mainCamera.targetFixedPosition = vehicles[index].transform.GetChild(vehicles[index].transform.childCount-1).transform.GetChild(0);
	}
}
