// Stand-in for the minimap package: the map canvas follows playerTransform, and a marker shows
// while isActive is set.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
	public Transform playerTransform;
}

public class MapMarker : MonoBehaviour
{
	public bool isActive;
}
