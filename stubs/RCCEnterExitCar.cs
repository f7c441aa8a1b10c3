// Stand-in for the car-controller package's RCCEnterExitCar: GetIn() puts the player in this vehicle.
using UnityEngine;

public class RCCEnterExitCar : MonoBehaviour
{
	public bool playerIn;

	public void GetIn() { playerIn = true; }
}
