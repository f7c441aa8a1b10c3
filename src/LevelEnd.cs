using UnityEngine;
using System.Collections;

public class LevelEnd : MonoBehaviour
{
    public GameObject Game_Controller_;

	public LevelManager LevelManager;

	bool levelEnded;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Only the first collider of one of the level's vehicles counts; the tag is only logged. Every
    /// active vehicle is frozen before the completion call so it cannot keep moving afterwards.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.tag);
	if (levelEnded || other.attachedRigidbody == null || System.Array.IndexOf (LevelManager.vehicles, other.attachedRigidbody.gameObject) < 0)
		return;
	levelEnded = true;
	foreach(GameObject vehicle in LevelManager.vehicles)
	    {
		if(vehicle.activeInHierarchy)
		    {
			vehicle.GetComponent<Rigidbody>().isKinematic = true;
		    }
	    }
        Game_Controller_.GetComponent<GameController>().LevelCompleted();
	Debug.Log ("LevelComplet");
    }

    private void OnTriggerExit(Collider other)
    {
    }

    /// <summary>
    /// Nothing in this class starts this routine.
    /// </summary>
    IEnumerator Delay_For_LevelEnd()
    {
        yield return new WaitForSeconds(0.0f);
        Game_Controller_.GetComponent<GameController>().LevelCompleted();
    }


}
