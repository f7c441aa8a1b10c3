/*
 * Runs the game's scenes through Scenes.Play and Scenes.Act and checks which objects are on, what
 * the dialogue says, where cameras and vehicles point and which prefs are stored. PlayerPrefs,
 * Park.IsParking, the active scene and the built objects are all static and shared, so the
 * constructor resets the first two and the assembly attribute turns off parallel runs. The helpers
 * look objects up by the names the scene builders give them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads scenes through the example's scene code, as the engine would.</summary>
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test; PlayerPrefs live
	/// for the process and would otherwise carry levels, win counts and rate answers from one test
	/// into the next.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Park.IsParking = false;
	}

	static void Play(string scene, params string[] actions)
	{
		Scenes.Play(scene);
		Act(actions);
	}

	static void Level(int level, params string[] actions)
	{
		// Stored before loading so the value is already there when the level's Awake and Start
		// run.
		PlayerPrefs.SetInt("Level", level);
		Play("GamePlay", actions);
	}

	static void Act(params string[] actions)
	{
		foreach (string action in actions)
			Scenes.Act(action);
	}

	static Transform Find(string name) => Scenes.Find(name).transform;
	/// <summary>
	/// Reads activeSelf, not activeInHierarchy, so an object switched on under an inactive parent
	/// still counts as on.
	/// </summary>
	static bool On(string name) => Scenes.Find(name).activeSelf;
	static string Dialogue() => Find("objectDialogue/text").GetComponent<Text>().text;
	static string ActiveScene() => SceneManager.GetActiveScene().name;
	static VehicleCameraController Camera(int index) => Find("MainCams" + index).GetComponent<VehicleCameraController>();
	static Transform MapPlayer() => Find("map").GetComponent<MapCanvasController>().playerTransform;
	static string Material(string name) => Find(name).GetComponent<MeshRenderer>().material?.name;

	[Fact]
	public void TutorialWalksFromStartToPlay()
	{
		PlayerPrefs.SetInt("Level", 1);
		Play("Tutorial", "HelpController.start");
		Assert.Equal("Drive And Park The Excavator!!!", Dialogue());
		Act("HelpController.loadGamePlay");
		Assert.Equal("Tutorial", ActiveScene());

		// The trigger receives vehicles0's Collider, and a frame runs before the next stage is
		// checked.
		Act("parkingPoint.OnTriggerEnter:vehicles0", "frame");
		Assert.Equal("Move The Excavator Boom Up-Down!!!", Dialogue());
		Assert.False(On("vCanvas0"));
		Assert.True(On("vCanvas1"));
		Assert.Equal(VehicleCameraController.Mode.MouseOrbit, Camera(0).mode);
		Assert.True(On("excavControlles0"));

		Transform boom = Find("Arrow2");
		Quaternion saved = boom.rotation;
		// One frame with the boom hold set turns Arrow2 by speed * deltaTime = 30 * 0.02 = 0.6
		// degrees about x; after the objective advances, a further frame is expected to leave it
		// where it was.
		Act("vehicles0.backUpBoom:true", "frame");
		Assert.NotEqual(saved, boom.rotation);
		Act("HelpController.updateObjective", "frame");
		Assert.Equal(saved, boom.rotation);
		Assert.False(On("excavControlles0"));
		Assert.True(On("excavControlles1"));

		Act(Enumerable.Repeat("HelpController.updateObjective", 5).ToArray());
		Assert.Equal("Tutorial Is Completed! Now Play The Game!!!", Dialogue());
		Assert.False(On("objectDialogue/Next"));
		Assert.True(On("objectDialogue/Play"));
		Act("HelpController.loadGamePlay");
		Assert.Equal("GamePlay", ActiveScene());
	}

	[Fact]
	public void TutorialIgnoresParkingBeforeStartAndSkipLeavesAtOnce()
	{
		PlayerPrefs.SetInt("Level", 1);
		Play("Tutorial", "parkingPoint.OnTriggerEnter:vehicles0", "frame");
		Assert.False(On("objectDialogue"));
		Assert.False(On("vCanvas1"));
		Act("HelpController.skip");
		Assert.Equal("GamePlay", ActiveScene());
	}

	[Fact]
	public void LevelOneCarriesTheMachinery()
	{
		Level(1);
		Assert.True(On("levels0"));
		Assert.True(Find("vehicles0").GetComponent<RCCEnterExitCar>().playerIn);
		Assert.True(On("MainCams0"));
		Assert.False(On("MainCams1"));
		Assert.True(On("vCanvas0"));
		Assert.Same(Find("vehicles0"), MapPlayer());
		Assert.Equal("Transport Machinery To Construction Site!!!", Dialogue());
	}

	[Fact]
	public void LevelSixSetsUpTheExcavatorAndTheTruck()
	{
		Level(6);
		Assert.True(On("vehicles1") && On("vehicles2") && On("vCanvas1"));
		Assert.Same(Find("vehicles1/target"), Camera(1).target);
		Assert.Same(Find("vehicles1/fixedPosition"), Camera(1).targetFixedPosition);
		Assert.True(Find("vehicles1").GetComponent<RearArron>().enabled);
		// Spawn 3 is at (130, 0, 20), turned 90 degrees about y, and the truck is expected to
		// stand exactly there.
		Assert.Equal(Find("vehiclePositions/3").position, Find("vehicles2").position);
		Assert.Equal(Find("vehiclePositions/3").rotation, Find("vehicles2").rotation);
		Assert.Equal("constractionMaterials1", Material("constractionArea"));
		Assert.True(On("Things2") && On("highLightPoints6"));
		Assert.Equal("Drive Excavator And Load Stones Into Truck!!!", Dialogue());
	}

	[Fact]
	public void LevelFourReloadsTheTruckForTheRoadWorkArea()
	{
		Level(4);
		Transform load = Find("truckThings0");
		Assert.True(load.gameObject.activeSelf);
		for (int i = 0; i < load.childCount; i++)
		{
			Assert.True(load.GetChild(i).gameObject.activeSelf);
			Assert.Equal(new Vector3(1, 1, 1), load.GetChild(i).localScale);
		}
		// Spawn 0 is at (100, 0, 50) with no turn.
		Assert.Equal(Find("vehiclePositions/0").position, Find("vehicles2").position);
		Assert.Same(Find("vehicles2/target"), Camera(1).target);
		Assert.True(Find("mappoints4").GetComponent<MapMarker>().isActive);
		Assert.True(On("arrows4") && On("highLightPoints2") && On("statusBar") && On("constractionCollider"));
		Assert.Equal("Unload The Clay on Under-Construction Road!!!", Dialogue());
	}

	[Fact]
	public void LevelFiveAimsTheDrivingCameraAtTheBulldozer()
	{
		Level(5);
		Assert.True(On("vehicles4"));
		Assert.Same(Find("vehicles4/target"), Camera(1).target);
		Assert.Same(Find("vehicles4/fixedPosition"), Camera(1).targetFixedPosition);
		Assert.Same(Find("vehicles4"), MapPlayer());
		Assert.Equal("constractionMaterials0", Material("constractionArea"));
	}

	[Fact]
	public void LevelElevenShowsTheColliderAsAnAnimatedStrip()
	{
		Level(11);
		Transform strip = Find("constractionCollider");
		Assert.True(strip.gameObject.activeSelf);
		Assert.True(strip.GetComponent<MeshRenderer>().enabled);
		// The builder leaves the strip off, unrendered and at scale (6, 1, 1), so each of these
		// values has to be set by level 11.
		Assert.Equal(new Vector3(6, 0.5f, 3.2f), strip.localScale);
		Assert.Equal(15.5f, strip.position.y);
		Assert.True(strip.GetComponent<Animation>().isPlaying);
		Assert.False(strip.GetChild(0).gameObject.activeSelf);
		Assert.False(On("constractionArea"));
		Assert.True(On("StreetBlack"));
		Assert.Same(Find("vehicles5/target"), Camera(1).target);
	}

	[Fact]
	public void LevelTwelveBringsTheMachineryBackOnTheCompleteStreet()
	{
		Level(12);
		Assert.Equal(Find("vehiclePositions/1").position, Find("vehicles0").position);
		Assert.True(Find("vehicles0").GetComponent<RCCEnterExitCar>().playerIn);
		Assert.True(On("MainCams0"));
		Assert.False(On("constractionArea"));
		Assert.True(On("CompleteStreet"));
		Assert.Equal("Transport Machinery Back To Base!!!", Dialogue());
	}

	[Fact]
	public void LoadingStageSwapsInTheArmControls()
	{
		Level(2, "LevelManager.nextObjects");
		Assert.Equal(VehicleCameraController.Mode.MouseOrbit, Camera(1).mode);
		Assert.True(On("vCanvas3"));
		Assert.False(On("vCanvas1"));
		Assert.True(Find("mappoints0").GetComponent<MapMarker>().isActive);
		Assert.False(Find("mappoints5").GetComponent<MapMarker>().isActive);
		Assert.True(On("arrows0"));
		Assert.False(On("arrows5"));
		Assert.True(On("bucketCollider") && On("statusBar"));
	}

	[Fact]
	public void LevelNineHandsTheLoadFromTheExcavatorToTheTruck()
	{
		Level(9, "LevelManager.nextObjects", "vehicles1.backUpBoom:true", "frame");
		// The slider is filled directly to 0.8 before the stage change, so the later check that it
		// reads 0 shows the change resets it.
		Find("statusBar").GetComponent<Slider>().value = 0.8f;
		Transform boom = Find("Arrow2");
		// While the hold stays set on an enabled arm, each frame turns Arrow2 by 0.6 degrees, so
		// an unchanged rotation after the next frame shows the stage change released the hold or
		// switched the arm off.
		Quaternion held = boom.rotation;
		Act("LevelManager.levelnextObjects", "frame");
		Assert.Equal(held, boom.rotation);
		Assert.Equal(VehicleCameraController.Mode.SmoothFollow, Camera(1).mode);
		Assert.Same(Find("vehicles2/target"), Camera(1).target);
		Assert.Same(Find("vehicles2"), MapPlayer());
		Assert.Equal("Drive Truck To Under-Construction Road\nThen Spread Coal-Tar!!!", Dialogue());
		Assert.Equal(0f, Find("statusBar").GetComponent<Slider>().value);
		Assert.True(On("levels8/nextStage"));
		Assert.False(On("levels8/finishedStage"));
		Assert.False(On("vCanvas3"));
		Assert.True(On("vCanvas2") && On("truckThings1"));
		Assert.False(Find("mappoints1").GetComponent<MapMarker>().isActive);
		Assert.False(Find("mappoints3").GetComponent<MapMarker>().isActive);
		Assert.True(Find("mappoints4").GetComponent<MapMarker>().isActive);
	}

	[Fact]
	public void LevelFinishFreezesTheActiveVehiclesAndShowsTheEndScreen()
	{
		// A load piece has a Collider, but neither it nor its parents carry a Rigidbody; entering
		// with it is expected to leave the scene unchanged.
		Level(4, "LevelEnd.OnTriggerEnter:truckThings0/piece0");
		Assert.Equal("GamePlay", ActiveScene());

		Level(2);
		// The bodies are fetched now because once the end screen is built, Find searches only its
		// objects.
		Rigidbody[] bodies = Enumerable.Range(0, 6).Select(i => Find("vehicles" + i).GetComponent<Rigidbody>()).ToArray();
		// Two vehicle colliders enter in one physics step, before the end screen loads.
		GameObject finish = Scenes.Find("LevelEnd");
		// Console output is captured to count the load messages that SceneManager.LoadScene
		// prints, and restored before asserting so a failure still reports normally.
		TextWriter stdout = Console.Out, log = new StringWriter();
		Console.SetOut(log);
		finish.SendMessage("OnTriggerEnter", Find("vehicles1").GetComponent<Collider>());
		finish.SendMessage("OnTriggerEnter", Find("vehicles2").GetComponent<Collider>());
		Console.SetOut(stdout);
		// SendMessage here bypasses Scenes.Act, so nothing is rebuilt between the two entries;
		// exactly one load is expected across both.
		Assert.Single(Regex.Matches(log.ToString(), "LoadScene: LevelComplete"));
		// The frame updates the old scene's objects, then Follow builds the end screen; the saved
		// bodies show vehicles1 and vehicles2 frozen.
		Act("frame");
		Assert.Equal(new[] { false, true, true, false, false, false }, bodies.Select(b => b.isKinematic));
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("LevelEnd"));
		Assert.Equal("LevelComplete", ActiveScene());
		Assert.True(On("CompleteText"));
	}

	[Fact]
	public void EndScreenShowsTheOutcomeAndCountsWins()
	{
		PlayerPrefs.SetString("LevelEnd", "GameOver");
		PlayerPrefs.SetInt("timeUp", 1);
		Play("LevelComplete");
		Assert.True(On("overText") && On("TimesUptext"));
		Assert.False(On("CompleteText") || On("NextButton"));

		PlayerPrefs.SetString("LevelEnd", "GameEnd");
		Play("LevelComplete");
		Assert.True(On("overText"));
		Assert.False(On("TimesUptext") || On("CompleteText") || On("NextButton"));

		PlayerPrefs.SetString("LevelEnd", "LevelComplete");
		PlayerPrefs.SetInt("unlocking_tractor_pref", 9);
		// The win count is expected to go from 9 to 10 on this load, and a second load with the
		// same recorded win is expected to leave it at 10.
		Play("LevelComplete");
		Assert.True(On("CompleteText") && On("NextButton"));
		Assert.False(On("overText"));
		Assert.Equal(10, PlayerPrefs.GetInt("unlocking_tractor_pref"));
		Play("LevelComplete");
		Assert.Equal(10, PlayerPrefs.GetInt("unlocking_tractor_pref"));
	}

	[Fact]
	public void RateDialogShowsOnOneEndScreenInThree()
	{
		// The constructor cleared the prefs, so the four loads start with nothing stored; the
		// dialog is expected on the first and fourth, and exactly one of RateDialog and dialogue
		// is on each time.
		bool[] shown = Enumerable.Range(0, 4).Select(_ =>
		{
			Play("LevelComplete");
			Assert.NotEqual(On("RateDialog"), On("dialogue"));
			return On("RateDialog");
		}).ToArray();
		Assert.Equal(new[] { true, false, false, true }, shown);
	}

	[Fact]
	public void EndScreenButtonsLoadTheirScenesAndAnswerTheRateDialog()
	{
		Play("LevelComplete", "LevelCompleteScript.RateDialogNoButton_NoButton_OnClickListener");
		Assert.False(On("RateDialog"));
		Assert.True(On("dialogue"));
		Assert.Equal(0, PlayerPrefs.GetInt("rate"));

		PlayerPrefs.SetInt("Rate_us_bool_manager", 0);
		Play("LevelComplete", "LevelCompleteScript.RateDialogYesButton_YesButton_OnClickListener");
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
		Assert.False(On("RateDialog"));
		Assert.True(On("dialogue"));

		Act("LevelCompleteScript.homeButton_OnClickListener");
		Assert.True(On("Loading"));
		// Home is not one of the three built scenes, so Follow keeps the end screen's objects and
		// Loading can still be looked up after the switch.
		Assert.Equal("Home", ActiveScene());
		Play("LevelComplete", "LevelCompleteScript.NextButton_OnClickListener");
		Assert.Equal("Home", ActiveScene());
		PlayerPrefs.SetInt("Level", 3);
		Play("LevelComplete", "LevelCompleteScript.RefreshButton_OnClickListener");
		Assert.Equal("GamePlay", ActiveScene());
		// The tests pair level n with levels(n-1): level 1 with levels0 and here level 3 with
		// levels2.
		Assert.True(On("levels2"));
	}
}
