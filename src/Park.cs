using UnityEngine;

/// <summary>
/// The tutorial's parking spot: IsParking holds while a collider stays in its trigger.
/// </summary>
public class Park : MonoBehaviour
{
	public static bool IsParking;

	private void OnTriggerEnter(Collider other)
	{
		IsParking = true;
	}

	private void OnTriggerExit(Collider other)
	{
		IsParking = false;
	}
}
