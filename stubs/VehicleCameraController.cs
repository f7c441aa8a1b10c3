// Stand-in for the vehicle-physics package's camera: what it follows, and changeCamera() to step
// to the next mode.
using System;
using UnityEngine;

public class VehicleCameraController : MonoBehaviour
{
	public enum Mode { SmoothFollow, MouseOrbit }

	public Mode mode;
	public Transform target;
	public Transform targetFixedPosition;

	public void changeCamera()
	{
		mode = (Mode)(((int)mode + 1) % Enum.GetValues(typeof(Mode)).Length);
	}
}
