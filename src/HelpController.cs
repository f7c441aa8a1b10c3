/*
 * Runs a step-by-step excavator tutorial. start() points the first camera at vehicles[0] and sets
 * objective 1, Update moves to objective 2 once Park.IsParking is seen, and updateObjective
 * advances each later step. activeObjective turns the objective number into dialogue text and
 * control panels, and from step 2 onward saves the pose of the arrow that step moves so the next
 * step can restore it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HelpController : MonoBehaviour
{
    public GameObject loading;
	public GameObject[] vehicles;
    public GameObject[] vCanvas;
	public GameObject[] MainCams;
	public GameObject objectDialogue;
	public MapCanvasController map;
	public GameObject parkingPoint;
	public GameObject[] excavControlles;
	/// <summary>
	/// Set in Start from vehicles[0]; steps 2 to 7 read its arrows and call its back methods.
	/// </summary>
	RearArron rearA;
	int objective = 0;
	/// <summary>
	/// Holds one arrow's pose at a time: step 2 saves Arrow2, step 3 restores Arrow2 and saves
	/// Arrow3, and so on until step 7 saves Arrow1.
	/// </summary>
	Vector3 defualtPosition;
	Quaternion defualtrotation;
    // Use this for initialization
    void Start()
    {
	rearA = vehicles[0].GetComponent<RearArron>();
		Debug.Log ("help");
    }

    // Update is called once per frame
    void Update()
    {
	// Polled every frame, but objective becomes 2 at once, so this branch runs a single time.
	if (Park.IsParking && objective == 1)
		{
		objective = 2;
			vCanvas[0].SetActive (false);
			vCanvas[1].SetActive (true);
			MainCams[0].GetComponent<VehicleCameraController>().changeCamera();
			activeObjective ();
		}
    }
	public void start(){
		gameObject.GetComponent<AudioSource> ().enabled = false;
		MainCams[0].SetActive (true);
		// Target is the vehicle's second-to-last child, and the fixed point is the first child of
		// its last child; with five children, child 3 and child 4's first child.
		MainCams [0].GetComponent<VehicleCameraController>().target = vehicles[0].transform.GetChild(vehicles[0].transform.childCount-2);
		MainCams [0].GetComponent<VehicleCameraController >().targetFixedPosition = vehicles[0].transform.GetChild(vehicles[0].transform.childCount-1).transform.GetChild(0);
		vCanvas [0].SetActive (true);
		vCanvas [0].GetComponent<UICont> ().ControlUIHencock ();
		objective = 1;
		activeObjective ();
	}
	/// <summary>
	/// The text is the Text on child 1 of the dialogue's child 0. Values outside 1 to 8 match no
	/// case and change nothing.
	/// </summary>
	public void activeObjective(){
		switch (objective) {
		case 1:
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Drive And Park The Excavator!!!";
			break;
		case 2:
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Move The Excavator Boom Up-Down!!!";	
			excavControlles [0].SetActive (true);
			defualtPosition = rearA.Arrow2.position;
			defualtrotation =  rearA.Arrow2.rotation;
			break;
		// Steps 3 to 7 close the previous step in one order: hide its control group, call its pair
		// of back methods with false, restore its arrow, then show the next group and save the
		// next arrow.
		case 3:
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Move The Excavator's Arm Up-Down!!!";
			excavControlles [0].SetActive (false);
				rearA.backUpBoom (false);
				rearA.backDownBoom (false);
			rearA.Arrow2.position = defualtPosition;
			rearA.Arrow2.rotation = defualtrotation;
			excavControlles [1].SetActive (true);
			defualtPosition = rearA.Arrow3.position;
			defualtrotation =  rearA.Arrow3.rotation;
			break;
		case 4:
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Move The Excavator's Bucket Up-Down!!!";
			excavControlles [1].SetActive (false);
				rearA.backArmUpBoom (false);
				rearA.backArmDownBoom (false);
			rearA.Arrow3.position = defualtPosition;
			rearA.Arrow3.rotation = defualtrotation;
			excavControlles [2].SetActive (true);
			defualtPosition = rearA.Arrow4.position;
			defualtrotation =  rearA.Arrow4.rotation;
			break;
		case 5:
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Extend The Excavator's Arm!!!";
			excavControlles [2].SetActive (false);
				rearA.backBucketUp (false);
				rearA.backBucketDown (false);
			rearA.Arrow4.position = defualtPosition;
			rearA.Arrow4.rotation = defualtrotation;
			excavControlles [3].SetActive (true);
			defualtPosition = rearA.arrow5.position;
			defualtrotation =  rearA.arrow5.rotation;
			break;
		case 6:
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Move The Excavator Left-Right!!!";
			excavControlles [3].SetActive (false);
				rearA.backArmExtendUp (false);
				rearA.backArmExtendDown (false);
			rearA.arrow5.position = defualtPosition;
			rearA.arrow5.rotation = defualtrotation;
			excavControlles [4].SetActive (true);
			defualtPosition = rearA.arrow0.position;
			defualtrotation =  rearA.arrow0.rotation;
			break;
		case 7:
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Rotate The Excavator!!!";
			excavControlles [4].SetActive (false);
				rearA.backRight (false);
				rearA.backLeft  (false);
			rearA.arrow0.position = defualtPosition;
			rearA.arrow0.rotation = defualtrotation;
			excavControlles [5].SetActive (true);
			defualtPosition = rearA.Arrow1.position;
			defualtrotation =  rearA.Arrow1.rotation;
			break;
		case 8:
			objectDialogue.SetActive (true);
			objectDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "Tutorial Is Completed! Now Play The Game!!!";
			// The last step swaps dialogue child 2 for child 1 and leaves excavControlles[5] as
			// step 7 left it.
			objectDialogue.transform.GetChild(2).gameObject.SetActive (false);
			objectDialogue.transform.GetChild(1).gameObject.SetActive (true);
			break;
		}
	}
	public void updateObjective(){
		// No upper bound: a call after step 8 sets 9, which shows nothing and stops loadGamePlay
		// from acting.
		objective++;
		activeObjective ();
	}

    public void loadGamePlay()
    {
	if (objective == 8)
	    {
		loading.SetActive(true);
		SceneManager.LoadScene("GamePlay");
	    }
    }
	public void skip(){
		
		// Skips the objective check and the loading overlay that loadGamePlay uses.
		SceneManager.LoadScene("GamePlay");
	}
}
