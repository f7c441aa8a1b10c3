// The engine's part, which the engine stand-in leaves out: it builds the game's three scenes in
// code, calls what the engine would call (Awake, Start, Update, triggers and button handlers) and
// prints what the scene then shows.
//   dotnet run --project example -- SCENE [Key=Value ...] [action ...]
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code and plays the engine's part: Awake and Start after a build,
/// Update on each frame action, any named method for other actions, and a printout of what the
/// scene shows.
/// </summary>
public static class Scenes
{
	/// <summary>The objects of the scene that was built last, in the order they were made.</summary>
	static readonly List<GameObject> objects = new List<GameObject>();
	/// <summary>
	/// Name of the scene whose objects are in the list; Follow compares the active scene with it to
	/// decide whether to rebuild, and null forces a rebuild.
	/// </summary>
	static string built;

	static void Main(string[] args)
	{
		// Every argument after the scene name that holds '=' becomes a pref, split at its first
		// '=' only; a whole-number value is stored as an int and any other as a string, so
		// "Level=6" calls SetInt and "LevelEnd=GameOver" calls SetString. They are stored before
		// the scene loads, so Awake and Start already see them.
		foreach (string[] pref in args.Skip(1).Where(a => a.Contains('=')).Select(a => a.Split('=', 2)))
		{
			if (int.TryParse(pref[1], out int number))
				PlayerPrefs.SetInt(pref[0], number);
			else
				PlayerPrefs.SetString(pref[0], pref[1]);
		}
		Play(args[0]);
		// Arguments without '=' run as actions in the order given; the final print names whatever
		// scene is active then, which an action may have changed.
		foreach (string action in args.Skip(1).Where(a => !a.Contains('=')))
			Act(action);
		Print(SceneManager.GetActiveScene().name);
	}

	/// <summary>Loads the scene afresh, even when it is the one already built.</summary>
	public static void Play(string scene)
	{
		// LoadScene only records the name, so without clearing this a second load of the same
		// scene would keep its old objects; the tests load LevelComplete several times in a row
		// and rely on a fresh build each time.
		built = null;
		SceneManager.LoadScene(scene);
		Follow();
	}

	public static GameObject Find(string name) => objects.First(o => o.name == name);

	/// <summary>"frame", or "Object.Method" or "Object.Method:arg".</summary>
	public static void Act(string action)
	{
		if (action == "frame")
		{
			// The copy fixes the set of objects for this frame, but activity is checked as each
			// object's turn comes, so an Update that switches a later object off keeps that
			// object's Update from running. SendMessage also skips disabled behaviours, so a
			// switched-off RearArron does not move.
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy)
					o.SendMessage("Update");
		}
		else
		{
			// "parkingPoint.OnTriggerEnter:vehicles0" splits into object parkingPoint, method
			// OnTriggerEnter and argument vehicles0; only the first ':' and the first '.' split,
			// so an object name may hold '/' but not '.'. With no ':' the argument is null.
			string[] call = action.Split(':', 2);
			string[] target = call[0].Split('.', 2);
			Find(target[0]).SendMessage(target[1], call.Length > 1 ? Argument(call[1]) : null);
		}
		// Checking after every action lets an action that loads a scene have that scene built and
		// started before the next action runs.
		Follow();
	}

	static object Argument(string text)
	{
		// Order matters: "true" and "false" become bools, "6" an int, and any other text is taken
		// as an object name whose Collider is passed, as the trigger methods take; an unknown name
		// throws in Find, and an object without a Collider gives null.
		if (bool.TryParse(text, out bool flag))
			return flag;
		if (int.TryParse(text, out int number))
			return number;
		return Find(text).GetComponent<Collider>();
	}

	/// <summary>
	/// When the active scene has changed to one of the three, prints the scene being left, then
	/// builds the new one, wakes and starts it.
	/// </summary>
	static void Follow()
	{
		string scene = SceneManager.GetActiveScene().name;
		// Any other scene, such as Home, leaves the last built objects in place, so they can still
		// be found and printed after the switch.
		if (scene == built || !(scene is "Tutorial" or "GamePlay" or "LevelComplete"))
			return;
		if (built != null)
			Print(built + ", when left");
		built = scene;
		objects.Clear();
		if (scene == "Tutorial")
			Tutorial();
		else if (scene == "GamePlay")
			GamePlay();
		else
			LevelComplete();
		// All active objects get Awake before any gets Start, each in creation order; activity is
		// read as each message is sent, so an object that an Awake switches on also receives
		// Start, while objects that stay off get neither.
		foreach (string message in new[] { "Awake", "Start" })
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy)
					o.SendMessage(message);
	}

	static GameObject Make(string name, bool on = false, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		// Objects start inactive unless asked, and the list keeps creation order, which is the
		// order of Awake, Start, Update and the printout.
		o.SetActive(on);
		if (parent != null)
			o.transform.SetParent(parent.transform);
		objects.Add(o);
		return o;
	}

	static GameObject[] Many(string name, int count, bool on = false)
	{
		return Enumerable.Range(0, count).Select(i => Make(name + i, on)).ToArray();
	}

	/// <summary>
	/// A vehicle's second-to-last child is the camera target and the first child of its last child
	/// the fixed camera position. An excavator carries RearArron with its six parts before those.
	/// </summary>
	static GameObject Vehicle(string name, bool on, bool excavator)
	{
		GameObject vehicle = Make(name, on);
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<Collider>();
		if (excavator)
		{
			// The arm is switched off, so SendMessage skips its Update until
			// UICont.ControlUIHencock switches it on. Each part is assigned to the public field of
			// the same name by reflection, so a name that matches no field throws.
			RearArron arm = vehicle.AddComponent<RearArron>();
			arm.enabled = false;
			foreach (string part in new[] { "arrow0", "Arrow1", "Arrow2", "Arrow3", "Arrow4", "arrow5" })
				typeof(RearArron).GetField(part).SetValue(arm, Make(part, true, vehicle).transform);
		}
		// The parts come first, so target and cameraPoints are the last two children: an excavator
		// has eight, target at index 6 and cameraPoints at 7, matching the childCount-2 and
		// childCount-1 reads in VehicleManager.SelectVehicle.
		Make(name + "/target", true, vehicle);
		Make(name + "/fixedPosition", true, Make(name + "/cameraPoints", true, vehicle));
		return vehicle;
	}

	static GameObject[] Cameras(int count)
	{
		GameObject[] cameras = Many("MainCams", count);
		foreach (GameObject camera in cameras)
			camera.AddComponent<VehicleCameraController>();
		return cameras;
	}

	static void Controls(GameObject canvas, GameObject excavator)
	{
		// Each canvas's UICont gets the excavator's RearArron; for a vehicle built without one,
		// GetComponent yields null.
		canvas.AddComponent<UICont>().rearA = excavator.GetComponent<RearArron>();
	}

	/// <summary>Child 0 holds the Text as its child 1; child 1 is Play and child 2 is Next.</summary>
	static GameObject Dialogue()
	{
		GameObject dialogue = Make("objectDialogue");
		GameObject panel = Make("objectDialogue/panel", true, dialogue);
		Make("objectDialogue/title", true, panel);
		Make("objectDialogue/text", true, panel).AddComponent<Text>();
		Make("objectDialogue/Play", false, dialogue);
		Make("objectDialogue/Next", true, dialogue);
		return dialogue;
	}

	static MapCanvasController Map()
	{
		return Make("map", true).AddComponent<MapCanvasController>();
	}

	static void Tutorial()
	{
		GameObject host = Make("HelpController", true);
		host.AddComponent<AudioSource>();
		HelpController help = host.AddComponent<HelpController>();
		help.loading = Make("loading");
		help.vehicles = new[] { Vehicle("vehicles0", true, true) };
		help.vCanvas = Many("vCanvas", 2);
		foreach (GameObject canvas in help.vCanvas)
			Controls(canvas, help.vehicles[0]);
		help.MainCams = Cameras(1);
		help.objectDialogue = Dialogue();
		help.map = Map();
		help.parkingPoint = Make("parkingPoint", true);
		help.parkingPoint.AddComponent<Collider>();
		help.parkingPoint.AddComponent<Park>();
		help.excavControlles = Many("excavControlles", 6);
	}

	static void GamePlay()
	{
		// LevelManager is made first, so it receives Awake, Start and Update before the objects it
		// manages.
		LevelManager level = Make("LevelManager", true).AddComponent<LevelManager>();
		level.levels = Many("levels", 12);
		Make("levels8/finishedStage", true, level.levels[8]);
		Make("levels8/nextStage", false, level.levels[8]);
		// All six vehicles start off; only vehicles1 is an excavator, and only vehicles0 gets
		// RCCEnterExitCar.
		level.vehicles = Enumerable.Range(0, 6).Select(i => Vehicle("vehicles" + i, false, i == 1)).ToArray();
		level.vehicles[0].AddComponent<RCCEnterExitCar>();
		level.vCanvas = Many("vCanvas", 4);
		Controls(level.vCanvas[1], level.vehicles[1]);
		Controls(level.vCanvas[3], level.vehicles[1]);
		level.MainCams = Cameras(2);
		level.vehicleManger = Make("vehicleManger", true);
		VehicleManager manager = level.vehicleManger.AddComponent<VehicleManager>();
		// The manager's order differs from the level's: SelectVehicle(0) aims at vehicles3, 1 at
		// vehicles4, 2 at vehicles2 and 3 at vehicles5, always moving MainCams1.
		manager.vehicles = new[] { level.vehicles[3], level.vehicles[4], level.vehicles[2], level.vehicles[5] };
		manager.mainCamera = level.MainCams[1].GetComponent<VehicleCameraController>();
		level.vehiclePositions = Make("vehiclePositions", true);
		for (int i = 0; i < 5; i++)
		{
			Transform spawn = Make("vehiclePositions/" + i, true, level.vehiclePositions).transform;
			// Spawn i sits at (100 + 10i, 0, 50 - 10i), turned 30i degrees about the y axis: spawn
			// 3 is at (130, 0, 20) turned 90 degrees.
			spawn.position = new Vector3(100 + 10 * i, 0, 50 - 10 * i);
			spawn.rotation = Quaternion.AngleAxis(30 * i, new Vector3(0, 1, 0));
		}
		level.objectDialogue = Dialogue();
		level.map = Map();
		level.statusBar = Make("statusBar");
		level.statusBar.AddComponent<Slider>();
		level.arrows = Many("arrows", 8);
		level.mappoints = Many("mappoints", 8, true).Select(o => o.AddComponent<MapMarker>()).ToArray();
		// The first-stage guides of levels 2, 9 and 6 (arrows and markers 5, 6 and 7) are only
		// ever switched off, so they start on.
		for (int i = 5; i < 8; i++)
		{
			level.arrows[i].SetActive(true);
			level.mappoints[i].isActive = true;
		}
		level.highLightPoints = Many("highLightPoints", 8);
		level.Things = Many("Things", 3);
		level.excavThings = Many("excavThings", 3);
		level.truckThings = Many("truckThings", 3);
		// The load pieces have colliders and start hidden and emptied, as an earlier unload leaves them.
		foreach (GameObject load in level.truckThings)
			for (int i = 0; i < 3; i++)
			{
				GameObject piece = Make(load.name + "/piece" + i, false, load);
				piece.transform.localScale = new Vector3(0, 0, 0);
				piece.AddComponent<Collider>();
			}
		level.StreetBlack = Make("StreetBlack");
		level.Street = Make("Street", true);
		level.CompleteStreet = Make("CompleteStreet");
		level.constractionArea = Make("constractionArea", true);
		level.constractionArea.AddComponent<MeshRenderer>();
		level.constractionCollider = Make("constractionCollider");
		level.constractionCollider.AddComponent<MeshRenderer>().enabled = false;
		level.constractionCollider.AddComponent<Animation>();
		// The strip starts off, unrendered and at scale (6, 1, 1), with its cover child on; its
		// animation is not playing until Play is called.
		level.constractionCollider.transform.localScale = new Vector3(6, 1, 1);
		Make("constractionCollider/cover", true, level.constractionCollider);
		// The materials are bare named objects, so which one the construction area got shows only
		// by its name, constractionMaterials0 to constractionMaterials4.
		level.constractionMaterials = Enumerable.Range(0, 5).Select(i => new Material { name = "constractionMaterials" + i }).ToArray();
		level.bucketCollider = Make("bucketCollider");
		GameObject finish = Make("LevelEnd", true);
		finish.AddComponent<Collider>();
		LevelEnd end = finish.AddComponent<LevelEnd>();
		// The finish trigger holds the level and a GameController, whose LevelCompleted stores
		// "LevelComplete" under LevelEnd and loads the end screen.
		end.LevelManager = level;
		end.Game_Controller_ = Make("Game_Controller_", true);
		end.Game_Controller_.AddComponent<GameController>();
	}

	static void LevelComplete()
	{
		LevelCompleteScript screen = Make("LevelCompleteScript", true).AddComponent<LevelCompleteScript>();
		screen.clickSound = new AudioClip { name = "clickSound" };
		screen.homeButton = Make("homeButton", true);
		screen.RefreshButton = Make("RefreshButton", true);
		// NextButton, RateDialog, the texts, dialogue and Loading start off; the two rate buttons
		// are on but hidden under the inactive RateDialog.
		screen.NextButton = Make("NextButton");
		screen.RateDialog = Make("RateDialog");
		screen.RateDialogYesButton = Make("RateDialogYesButton", true, screen.RateDialog);
		screen.RateDialogNoButton = Make("RateDialogNoButton", true, screen.RateDialog);
		screen.overText = Make("overText");
		screen.CompleteText = Make("CompleteText");
		screen.dialogue = Make("dialogue");
		screen.TimesUptext = Make("TimesUptext");
		screen.Loading = Make("Loading");
	}

	static void Print(string scene)
	{
		Console.WriteLine("scene: " + scene);
		Console.WriteLine("active: " + string.Join(" ", objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
		foreach (GameObject o in objects)
		{
			bool on = o.activeInHierarchy;
			Text text = o.GetComponent<Text>();
			// Only shown texts are printed, with line breaks turned to spaces; the map, frozen
			// bodies, mesh renderers and sliders print whether or not their object is active.
			if (text != null && on)
				Console.WriteLine("text: " + text.text?.Replace("\n", " "));
			VehicleCameraController camera = o.GetComponent<VehicleCameraController>();
			if (camera != null && on)
				Console.WriteLine(o.name + ": " + camera.mode + ", target " + camera.target?.name + ", fixed " + camera.targetFixedPosition?.name);
			MapCanvasController map = o.GetComponent<MapCanvasController>();
			if (map != null)
				Console.WriteLine("map player: " + map.playerTransform?.name);
			if (o.GetComponent<RCCEnterExitCar>()?.playerIn == true)
				Console.WriteLine("player in: " + o.name);
			if (o.GetComponent<MapMarker>()?.isActive == true)
				Console.WriteLine("marker on: " + o.name);
			Rigidbody body = o.GetComponent<Rigidbody>();
			if (body != null && body.isKinematic)
				Console.WriteLine("frozen: " + o.name);
			if (body != null && on)
				Console.WriteLine(o.name + " position: " + o.transform.position);
			MeshRenderer renderer = o.GetComponent<MeshRenderer>();
			if (renderer != null)
				Console.WriteLine(o.name + ": on " + on + ", material " + renderer.material?.name + ", renderer " + renderer.enabled
					+ ", scale " + o.transform.localScale + ", position " + o.transform.position
					+ ", animation playing " + (o.GetComponent<Animation>()?.isPlaying == true));
			Slider bar = o.GetComponent<Slider>();
			if (bar != null)
				Console.WriteLine(o.name + " value: " + bar.value);
			RearArron arm = o.GetComponent<RearArron>();
			if (arm != null)
				foreach (Transform part in new[] { arm.arrow0, arm.Arrow1, arm.Arrow2, arm.Arrow3, arm.Arrow4, arm.arrow5 })
					Console.WriteLine(part.name + ": " + part.position + " " + part.rotation);
		}
		foreach (string key in new[] { "Level", "timeUp", "unlocking_tractor_pref", "Rate_us_bool_manager", "rate" })
			Console.WriteLine(key + "=" + PlayerPrefs.GetInt(key));
		Console.WriteLine("LevelEnd=" + PlayerPrefs.GetString("LevelEnd"));
	}
}
