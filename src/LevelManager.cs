/*
 * Builds the gameplay scene for the level stored in the "Level" preference. Start shows that
 * level's root, activeLevel turns on its vehicle, camera, canvas, map target and scenery, and
 * activeObject writes its objective text. In levels 2, 6 and 9 a first phase is followed by
 * nextObjects, which sets orbit camera mode and moves markers; level 9 then runs a truck phase
 * through levelnextObjects. Each method reads "Level" again instead of storing it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour{
	/// <summary>
	/// Indexed by level minus one, so level 9 uses levels[8].
	/// </summary>
	public GameObject[] levels;
	public GameObject[] vehicles;
	public GameObject[] vCanvas;
	public GameObject[] MainCams;
	public GameObject vehicleManger;
	public GameObject vehiclePositions;
	public GameObject objectDialogue;
	public MapCanvasController map;
	public GameObject statusBar;
	/// <summary>
	/// arrows, mappoints and highLightPoints are switched in pairs by index; index 4 is the target
	/// of the driving levels, and highlight 7 is lit by every nextObjects case.
	/// </summary>
	public GameObject[] arrows;
	public MapMarker[] mappoints;
	public GameObject[] highLightPoints;
	public GameObject[] Things;
	public GameObject[] excavThings;
	public GameObject[] truckThings;
	public GameObject StreetBlack;
	public GameObject Street;
	public GameObject CompleteStreet;
	public GameObject constractionArea;
	public GameObject constractionCollider;
	public Material[] constractionMaterials;
	public GameObject bucketCollider;


	// Use this for initialization
	void Start () {
		// MainCams[0] is switched off first, so only levels 1 and 12, which turn it back on, use
		// it.
		levels [PlayerPrefs.GetInt ("Level") - 1].SetActive (true);
		MainCams [0].SetActive (false);
		activeLevel ();
		activeObject ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void activeLevel(){
		// Setups are grouped by vehicle: 1 and 12 use vehicles[0] with MainCams[0]; 2, 6 and 9 use
		// vehicles[1] and [2]; 3, 4 and 7 use vehicles[2]; 5 uses [4]; 8 and 10 use [3]; 11 uses
		// [5]. Every level except 1 and 12 uses MainCams[1].
		switch (PlayerPrefs.GetInt ("Level")) {
		case 1:
			MainCams[0].SetActive (true);
			vehicles[0].SetActive  (true);
			vehicles[0].GetComponent<RCCEnterExitCar>().GetIn ();
			vCanvas [0].SetActive (true);
				map.playerTransform = vehicles [0].transform;
			break;
		case 2:
		case 6:
		case 9:
		vehicles [1].SetActive (true);
			vehicles[2].SetActive (true);
			MainCams [1].SetActive (true);
			// Camera target is vehicles[1]'s second-to-last child, and its fixed point is the
			// first child of the last child.
			MainCams [1].GetComponent<VehicleCameraController>().target = vehicles[1].transform.GetChild(vehicles[1].transform.childCount-2);
			MainCams [1].GetComponent<VehicleCameraController >().targetFixedPosition = vehicles[1].transform.GetChild(vehicles[1].transform.childCount-1).transform.GetChild(0);
			vCanvas [1].SetActive (true);
			vCanvas [1].GetComponent<UICont> ().ControlUIHencock ();
			map.playerTransform = vehicles [1].transform;
			if (PlayerPrefs.GetInt ("Level") == 2)
				{
				
				Things [0].SetActive (true);
				highLightPoints [0].SetActive (true);
				}
			if (PlayerPrefs.GetInt ("Level") == 6)
				{
				constractionArea.GetComponent<MeshRenderer> ().material =  constractionMaterials[1];
				// vehiclePositions children serve as start points: 0 for level 4, 1 for level 12,
				// 2 and 4 for level 9, and 3 for level 6.
				vehicles [2].transform.position = vehiclePositions.transform.GetChild (3).transform.position;
				vehicles [2].transform.rotation = vehiclePositions.transform.GetChild (3).transform.rotation;
				Things [2].SetActive (true);
				highLightPoints [6].SetActive (true);
				}
			if (PlayerPrefs.GetInt ("Level") == 9)
				{
				constractionArea.GetComponent<MeshRenderer> ().material =  constractionMaterials[3];
				vehicles [2].transform.position = vehiclePositions.transform.GetChild (2).transform.position;
				vehicles [2].transform.rotation = vehiclePositions.transform.GetChild (2).transform.rotation;
				vehicles [1].transform.position = vehiclePositions.transform.GetChild (4).transform.position;
				vehicles [1].transform.rotation = vehiclePositions.transform.GetChild (4).transform.rotation;
				
					highLightPoints [1].SetActive (true);
					Things [1].SetActive (true);
				}
		
		break;
		case 3:
		case 4:
		case 7:
			vehicles[2].SetActive (true);
			MainCams [1].SetActive (true);
			vCanvas [2].SetActive (true);
			// The VehicleManager index differs from the vehicles index: vehicles[2] is 2, [4] is
			// 1, [3] is 0 and [5] is 3, so each pair must change together.
			vehicleManger.GetComponent<VehicleManager> ().SelectVehicle (2);
			map.playerTransform = vehicles [2].transform;
				if (PlayerPrefs.GetInt ("Level") == 3 || PlayerPrefs.GetInt ("Level") == 4)
				{
						truckThings[0].SetActive (true);
						// Each child is shown again and reset to unit scale, whatever state the
						// scene left it in.
						for(int i=0;i<truckThings[0].transform.childCount;i++)
						{
							truckThings[0].transform.GetChild(i).gameObject.SetActive (true);
							truckThings[0].transform.GetChild(i).gameObject.transform.localScale = new Vector3(1,1,1);
						}
				}else{
						truckThings[2].SetActive (true);
						for(int i=0;i<truckThings[2].transform.childCount;i++)
						{
							truckThings[2].transform.GetChild(i).gameObject.SetActive (true);
							truckThings[2].transform.GetChild(i).gameObject.transform.localScale = new Vector3(1,1,1);
						}
				}
				// Level 3 only drives, so it skips the marker, status bar and construction
				// collider that levels 4 and 7 turn on.
				if (PlayerPrefs.GetInt ("Level") == 4)
				{
					vehicles[2].transform.position = vehiclePositions.transform.GetChild (0).transform.position;
					vehicles[2].transform.rotation = vehiclePositions.transform.GetChild (0).transform.rotation;
					mappoints[4].isActive = true;
					arrows[4].SetActive (true);
					highLightPoints [2].SetActive (true);
					statusBar.SetActive (true);
						constractionCollider.SetActive (true);
				}
				if (PlayerPrefs.GetInt ("Level") == 7)
				{
				constractionArea.GetComponent<MeshRenderer> ().material =  constractionMaterials[1];
					mappoints[4].isActive = true;
					arrows[4].SetActive (true);
						highLightPoints [2].SetActive (true);
						statusBar.SetActive (true);
						constractionCollider.SetActive (true);
				}
			break;
		case 5:
			vehicles[4].SetActive (true);
			MainCams [1].SetActive (true);
			vCanvas [2].SetActive (true);
			vehicleManger.GetComponent<VehicleManager> ().SelectVehicle (1);
			map.playerTransform = vehicles [4].transform;
			
			constractionArea.GetComponent<MeshRenderer> ().material =  constractionMaterials[0];
			mappoints[4].isActive = true;
			arrows[4].SetActive (true);
			highLightPoints [2].SetActive (true);
			statusBar.SetActive (true);
			constractionCollider.SetActive (true);
			break;
		case 8:
		case 10:
			vehicles[3].SetActive (true);
			MainCams [1].SetActive (true);
			vCanvas [2].SetActive (true);
			vehicleManger.GetComponent<VehicleManager> ().SelectVehicle (0);
			map.playerTransform = vehicles [3].transform;
			if (PlayerPrefs.GetInt ("Level") == 8)
				{
				constractionArea.GetComponent<MeshRenderer> ().material =  constractionMaterials[2];
				}
			if (PlayerPrefs.GetInt ("Level") == 10)
			{
				constractionArea.GetComponent<MeshRenderer> ().material =  constractionMaterials[4];
			}
			mappoints[4].isActive = true;
			arrows[4].SetActive (true);
			highLightPoints [2].SetActive (true);
			statusBar.SetActive (true);
			constractionCollider.SetActive (true);
			break;
		case 11:
			vehicles[5].SetActive (true);
			MainCams [1].SetActive (true);
			vCanvas [2].SetActive (true);
			vehicleManger.GetComponent<VehicleManager> ().SelectVehicle (3);
			map.playerTransform = vehicles [5].transform;
			StreetBlack.SetActive (true);
			constractionArea.SetActive (false);
			mappoints[4].isActive = true;
				arrows[4].SetActive (true);
				highLightPoints [2].SetActive (true);
				statusBar.SetActive (true);
				constractionCollider.SetActive (true);
				constractionCollider.GetComponent<MeshRenderer>().enabled = true;
				// Level 11 reshapes the visible collider, keeping x and setting y scale 0.5, z
				// scale 3.2 and height 15.5, then plays its animation and hides its first child.
				constractionCollider.transform.localScale = new Vector3(constractionCollider.transform.localScale.x,0.5f,3.2f);
				constractionCollider.transform.position = new Vector3(constractionCollider.transform.position.x,15.5f,constractionCollider.transform.position.z);
				constractionCollider.GetComponent<Animation>().Play();
				constractionCollider.transform.GetChild(0).gameObject.SetActive (false);
				break;
		case 12:
				vehicles[0].transform.position = vehiclePositions.transform.GetChild (1).transform.position;
				vehicles[0].transform.rotation = vehiclePositions.transform.GetChild (1).transform.rotation;
				MainCams[0].SetActive (true);
			vehicles[0].SetActive  (true);
				vehicles[0].GetComponent<RCCEnterExitCar>().GetIn ();
				vCanvas [0].SetActive (true);
				map.playerTransform = vehicles [0].transform;
				// The finished street replaces the construction area.
				constractionArea.SetActive (false);
				CompleteStreet.SetActive (true);
				break;
		
		}
	}
	public void nextObjects(){
		switch (PlayerPrefs.GetInt ("Level")) {
		case 2:
			// Orbit mode lasts until levelnextObjects sets SmoothFollow for level 9. Levels other
			// than 2, 6 and 9 make this call a no-op.
			MainCams [1].GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.MouseOrbit;
			vCanvas [3].SetActive (true);
			vCanvas [1].SetActive (false);
			mappoints[0].isActive = true;
			arrows[0].SetActive (true);
			// Each case swaps one marker for another: level 2 turns 0 on and 5 off, level 6 turns
			// 2 on and 7 off, and level 9 turns 1 on and 6 off.
			arrows[5].SetActive (false);
			mappoints[5].isActive = false;
			highLightPoints [3].SetActive (true);
			statusBar.SetActive (true);
			bucketCollider.SetActive (true);
			highLightPoints [7].SetActive (true);
			break;
    case 6:
	MainCams [1].GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.MouseOrbit;
	vCanvas [3].SetActive (true);
	vCanvas [1].SetActive (false);
	mappoints[2].isActive = true;
	arrows[2].SetActive (true);
	arrows[7].SetActive (false);
	mappoints[7].isActive = false;
	highLightPoints [5].SetActive (true);
	statusBar.SetActive (true);
	bucketCollider.SetActive (true);
	highLightPoints [7].SetActive (true);
			break;
		case 9:
			MainCams [1].GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.MouseOrbit;
			vCanvas [3].SetActive (true);
			vCanvas [1].SetActive (false);
			mappoints[1].isActive = true;
			arrows[1].SetActive (true);
			arrows[6].SetActive (false);
			mappoints[6].isActive = false;
			highLightPoints [4].SetActive (true);
			statusBar.SetActive (true);
			bucketCollider.SetActive (true);
			highLightPoints [7].SetActive (true);
			break;
		}
	}
	public void levelnextObjects(){
		// Only level 9 has a second phase; for other levels this call does nothing.
		if (PlayerPrefs.GetInt ("Level") == 9)
		{
			MainCams [1].GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.SmoothFollow;
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive Truck To Under-Construction Road\nThen Spread Coal-Tar!!!";
			// Progress restarts at 0 for the truck phase.
			statusBar.GetComponent<Slider>().value = 0.0f;
			constractionCollider.SetActive (true);

			// levels[8] is level 9's root; its last child is shown and its second-to-last hidden.
			levels[8].transform.GetChild (levels[8].transform.childCount-1).gameObject.SetActive (true);
			levels[8].transform.GetChild (levels[8].transform.childCount-2).gameObject.SetActive (false);
			// Stops canvas 1's control UI, then switches the map, camera and VehicleManager to
			// vehicles[2] as levels 3, 4 and 7 do.
			vCanvas [1].GetComponent<UICont> ().StopUIHencock ();
			vCanvas [3].SetActive (false);
			vehicles[2].SetActive (true);
			map.playerTransform = vehicles [2].transform;
			MainCams [1].SetActive (true);
			vCanvas [2].SetActive (true);
			vehicleManger.GetComponent<VehicleManager> ().SelectVehicle (2);
			truckThings[1].SetActive (true);

			// Clears markers 1 and 3 and points to marker 4, the target of the driving levels.
			mappoints[1].isActive = false;
			arrows[1].SetActive (false);
			mappoints[3].isActive = false;
			arrows[3].SetActive (false);

			mappoints[4].isActive = true;
			arrows[4].SetActive (true);
			highLightPoints [4].SetActive (false);
			highLightPoints [2].SetActive (true);
        }
	}
	public void activeObject(){
		// Only the text differs per level; a level outside 1 to 12 leaves the dialogue untouched.
		switch (PlayerPrefs.GetInt ("Level")) {
		case 1:
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Transport Machinery To Construction Site!!!";
			break;
		case 2:
				objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive Excavator And Load Clay Into Truck!!!";
			break;
		case 3:
				objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive Truck To Under-Construction Road!!!";			
			break;
		case 4:
				objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Unload The Clay on Under-Construction Road!!!";
			break;
		case 5:
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive Bulldozer And Bulldoze the Under-\nConstruction Road Area!!!";
			break;
		case 6:
				objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive Excavator And Load Stones Into Truck!!!";
			break;
		case 7:
				objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive Truck To Under-Construction Road And\nSpread Stone On Under-Construction Road!!!";
			break;
		case 8:
				objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive Roller To Level Under-Construction Road!!!";			
			break;
		case 9:
				objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive Excavator And Load Coal-Tar Into Truck\nThen Spread It!!!";
			break;
		case 10:
				objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive Roller To Compress Coal-Tar At\nUnder-Construction Road Area!!!";
			break;
		case 11:
				objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive Vehicle And Take Machinery To Paint The\nRoad!!!";
			break;
		case 12:
				objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Transport Machinery Back To Base!!!";
			break;
		
		}
	}
}
