/*
 * Tests the level scripts that react to contacts, such as the hooks, detectors, parking, fuel,
 * timer and water scripts. Each test calls the contact handler directly with Send or Enter instead
 * of running physics. It then moves the clock with Engine.Step or Engine.Run and checks parents,
 * tags, active flags and the GameManager's two panels. Timed effects are usually bracketed: one
 * run stops just short of the expected moment and a second run goes just past it, which pins the
 * delay within a fraction of a second.
 */
using System.IO;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// SceneTest's constructor resets the scene and adds a fresh GameManager with both panels hidden,
/// so LevelCompleted and GameIsOver start false in every test.
/// </summary>
public class ContactTests : SceneTest
{
	/// <summary>
	/// The load (mass 50) and the target share one yard parent, so the drop test can compare
	/// parents. The target's local position (3, 0, 4) is where the drop test expects the load to
	/// settle. One frame runs before the hook is returned, so the scene has stepped once before any
	/// contact arrives.
	/// </summary>
	static AttachOnCollision_QR2 Hook (out Collider load, out Collider target)
	{
		var hook = Add<AttachOnCollision_QR2> ();
		hook.gameObject.AddComponent<Rigidbody> ();
		hook.pick_collider = hook.gameObject.AddComponent<BoxCollider> ();
		hook.drop_collider = hook.gameObject.AddComponent<BoxCollider> ();
		hook.ropend = Obj ();
		hook.ropend.AddComponent<Rigidbody> ().mass = 5;
		hook.btnDrop = Obj (active: false);
		hook.btnDrop.AddComponent<Button> ();
		hook.drop = Obj (active: false);
		hook.tagToAttach = "Load";
		hook.newtag = "Carried";
		hook.droptag = "Target";
		var yard = Obj ();
		load = Add<BoxCollider> ("Load", yard);
		load.gameObject.AddComponent<Rigidbody> ().mass = 50;
		target = Add<BoxCollider> ("Target", yard);
		target.transform.localPosition = new Vector3 (3, 0, 4);
		Engine.Step ();
		return hook;
	}

	[Fact]
	public void AttachCarriesALoadAndDropsItOnATarget ()
	{
		var hook = Hook (out var load, out var target);
		hook.transform.position = new Vector3 (1, 5, 1);
		// Picking up reparents the load under the hook and removes its rigidbody. The load's mass
		// of 50 is moved onto the rope end, which started at 5.
		Enter (hook, load);
		Assert.Same (hook.transform, load.transform.parent);
		Assert.Null (load.GetComponent<Rigidbody> ());
		Assert.Equal (50, hook.ropend.GetComponent<Rigidbody> ().mass);
		Assert.Equal ("Carried", load.tag);
		Assert.True (hook.btnDrop.activeSelf && hook.drop.activeSelf);
		// The carried load is expected at the hook's world position (1, 5, 1) after 0.3 s.
		Engine.Run (0.3f);
		Near (new Vector3 (1, 5, 1), load.transform.position);
		// Touching the target moves the load under the target's parent and restores a rigidbody
		// with the carried mass. The rope end goes back to 5, and the target and drop UI are
		// hidden while the pick collider stays on.
		Enter (hook, target);
		Assert.Same (target.transform.parent, load.transform.parent);
		Assert.Equal (50, load.GetComponent<Rigidbody> ().mass);
		Assert.Equal (5, hook.ropend.GetComponent<Rigidbody> ().mass);
		Assert.False (target.gameObject.activeSelf || hook.btnDrop.activeSelf || hook.drop.activeSelf || !hook.pick_collider.enabled);
		Engine.Run (0.3f);
		// The local x and z match the target's local position (3, 0, 4), so the load ends where
		// the target stood. Its tag returns to "Load" here; the next test sets oldtag to false and
		// gets "Untagged" instead.
		Assert.Equal (3, load.transform.localPosition.x, 3);
		Assert.Equal (4, load.transform.localPosition.z, 3);
		Assert.Equal ("Load", load.tag);
	}

	[Fact]
	public void AttachRefusesASecondLoadAndUntagsADropWithoutOldtag ()
	{
		var hook = Hook (out var load, out var target);
		hook.oldtag = false;
		// The second load sits in the same yard under the same tag, so only the hook's own state
		// can make it refuse this contact.
		var second = Add<BoxCollider> ("Load", target.transform.parent.gameObject);
		Enter (hook, load);
		// A contact while already carrying is ignored: picked still holds the first load.
		Enter (hook, second);
		Assert.Same (load.gameObject, hook.picked);
		Enter (hook, target);
		Engine.Run (0.3f);
		Assert.Equal ("Untagged", load.tag);
	}

	[Fact]
	public void BlockDetectingTruckLoadsBlocksInTurnAndCompletesAfterTheLast ()
	{
		var truck = Obj ();
		// The detect collider's renderer acts as a marker, and the test expects it to be turned
		// off once the last block arrives.
		var detect = Add<BoxCollider> ("TruckDetect", truck);
		var marker = detect.gameObject.AddComponent<Renderer> ();
		var first = Add<BlockDetectingTruck> ();
		var last = Add<BlockDetectingTruck> ();
		// The last block starts with its collider off and its child hidden. Seating the first
		// block must enable both, which is how the next block in the chain is armed.
		var lastCollider = last.gameObject.AddComponent<BoxCollider> ();
		lastCollider.enabled = false;
		Obj (parent: last.gameObject, active: false);
		first.next = last.gameObject;
		// Px and Ry give the seated pose, a local position of (1, 0, 0) and a yaw of 90, which is
		// checked after 1.1 s.
		first.Px = 1;
		first.Ry = 90;
		last.isLast = true;
		Enter (first, detect);
		Assert.Same (truck.transform, first.transform.parent);
		Assert.True (lastCollider.enabled && last.transform.GetChild (0).gameObject.activeSelf);
		Engine.Run (1.1f);
		Near (new Vector3 (1, 0, 0), first.transform.localPosition);
		Near (new Vector3 (0, 90, 0), first.transform.localEulerAngles);
		Enter (last, detect);
		Assert.False (marker.enabled);
		// The level completes between 2.9 s and 3.1 s after the last block arrives.
		Engine.Run (2.9f);
		Assert.False (LevelCompleted);
		Engine.Run (0.2f);
		Assert.True (LevelCompleted);
	}

	/// <summary>
	/// Builds a slot parented to the wall, with a renderer, a collider and a hidden Animat object
	/// that is shown once a block is seated.
	/// </summary>
	static BlockDetector Slot (GameObject wall, GameObject slot)
	{
		slot.transform.parent = wall.transform;
		slot.AddComponent<Renderer> ();
		slot.AddComponent<BoxCollider> ();
		var detector = slot.AddComponent<BlockDetector> ();
		detector.Animat = Obj (active: false);
		return detector;
	}

	[Fact]
	public void BlockDetectorSeatsABlockArmsTheNextAndCompletesAfterTheLast ()
	{
		var wall = Obj ();
		var slot = Slot (wall, Obj ());
		var last = Slot (wall, Obj (active: false));
		last.isLast = true;
		slot.Next = last.gameObject;
		slot.NextBlock = Obj ();
		// The hidden child of NextBlock is the marker the test expects to appear once this slot is
		// filled.
		var nextMarker = Obj (parent: slot.NextBlock, active: false);
		var nextBlock = slot.NextBlock.AddComponent<BoxCollider> ();
		slot.Px = 2;
		slot.Rz = 30;
		// The block carries a joint, a rigidbody and a child. Seating it must strip the joint and
		// rigidbody, clear the tag and parent the block to the wall.
		var block = Add<BoxCollider> ("Connect");
		block.gameObject.AddComponent<CharacterJoint> ();
		block.gameObject.AddComponent<Rigidbody> ();
		Obj (parent: block.gameObject);
		Enter (slot, block);
		Assert.Null (block.GetComponent<CharacterJoint> ());
		Assert.Null (block.GetComponent<Rigidbody> ());
		Assert.Equal ("Untagged", block.tag);
		Assert.Same (wall.transform, block.transform.parent);
		// After 40 frames the next slot is still inactive. Only the further 0.3 s brings the block
		// to its Px/Rz pose and shows the next slot, its marker and Animat.
		Engine.Step (40);
		Assert.False (last.gameObject.activeSelf);
		Engine.Run (0.3f);
		Near (new Vector3 (2, 0, 0), block.transform.localPosition);
		Near (new Vector3 (0, 0, 30), block.transform.localEulerAngles);
		Assert.True (slot.Animat.activeSelf && last.gameObject.activeSelf && nextMarker.activeSelf);
		// The next block receives the "Connect" tag, which makes it acceptable to the last slot.
		Assert.Equal ("Connect", nextBlock.tag);
		Enter (last, nextBlock);
		// Completion from the last slot lands between 3.9 s and 4.1 s.
		Engine.Run (3.9f);
		Assert.False (LevelCompleted);
		Engine.Run (0.2f);
		Assert.True (last.Animat.activeSelf && LevelCompleted);
	}

	[Fact]
	public void ConnectableJoinsATaggedContactAndReleasesItOnTheNextFrame ()
	{
		var hook = Add<Connectable> ();
		hook.connectedTag = "Chain";
		var body = hook.gameObject.AddComponent<Rigidbody> ();
		var chain = Obj ("Chain");
		var joint = chain.AddComponent<CharacterJoint> ();
		// A collision with a "Chain"-tagged object links that object's joint to the hook's
		// rigidbody.
		Send (hook, "OnCollisionEnter", new Collision (chain));
		Assert.Same (body, joint.connectedBody);
		// Detach removes the joint only after a frame has run, since Unity's Destroy takes effect
		// at the end of the frame. The chain's tag is then cleared.
		hook.Detach ();
		Assert.NotNull (chain.GetComponent<CharacterJoint> ());
		Engine.Step ();
		Assert.Null (chain.GetComponent<CharacterJoint> ());
		Assert.Equal ("Untagged", chain.tag);
	}

	/// <summary>
	/// Builds a "Tree"-tagged collider with a single child, which is the child Shown checks.
	/// </summary>
	static Collider Tree ()
	{
		var tree = Add<BoxCollider> ("Tree");
		Obj (parent: tree.gameObject);
		return tree;
	}

	static bool Shown (Component c)
	{
		// Reads the first child's own active flag, which stays unaffected by whether its parents
		// are active.
		return c.transform.GetChild (0).gameObject.activeSelf;
	}

	[Fact]
	public void ExcPickDetectorDropsTwoTreesThenHandsOverToTheTruck ()
	{
		var bucket = Add<ExcPickDetector> ();
		bucket.Arm = Obj ();
		var pile = Obj ();
		var dropPoint = Add<BoxCollider> ("DropPoint", pile);
		Collider tree1 = Tree (), tree2 = Tree ();
		bucket.tree1 = tree1.gameObject;
		bucket.tree2 = tree2.gameObject;
		// The second tree starts disabled and hidden, so the test can check that the first drop
		// reveals it.
		tree2.enabled = false;
		tree2.transform.GetChild (0).gameObject.SetActive (false);
		var fader = Add<Animator> ();
		bucket.Fader = fader.gameObject;
		var truck = Add<RCC_CarControllerV3> ();
		truck.canControl = false;
		var truckBody = truck.gameObject.AddComponent<Rigidbody> ();
		// The truck starts frozen and uncontrollable; the handover is expected to release it and
		// freeze the excavator instead.
		truckBody.constraints = RigidbodyConstraints.FreezeAll;
		bucket.truck = truck.gameObject;
		var excavator = Add<RCC_CarControllerV3> ();
		var excavatorBody = excavator.gameObject.AddComponent<Rigidbody> ();
		bucket.Excatavtor = excavator.gameObject;
		bucket.ExcavatorCam = Obj ();
		bucket.CompactControlls = Obj ();
		bucket.TruckCam = Obj (active: false);
		var follow = bucket.TruckCam.AddComponent<FollowCamera> ();
		bucket.InternalTrees = Obj (active: false);
		bucket.Arrows = Obj (active: false);
		bucket.RuntimeInst = Obj (active: false);
		var text = Add<Text> (parent: bucket.RuntimeInst);

		// A drop point reached with nothing carried changes nothing visible; the drop point stays
		// active.
		Enter (bucket, dropPoint);
		Assert.True (dropPoint.gameObject.activeSelf);
		Enter (bucket, tree1);
		Assert.Same (bucket.transform, tree1.transform.parent);
		// Dropping tree1 reparents it to the pile and re-enables tree2. The drop point stays
		// active for the second tree.
		Enter (bucket, dropPoint);
		Assert.Same (pile.transform, tree1.transform.parent);
		Assert.True (dropPoint.gameObject.activeSelf && tree2.enabled && Shown (tree2));
		Engine.Run (2.1f);
		// Within 2.1 s the dropped tree settles at the pile's origin.
		Near (Vector3.zero, tree1.transform.localPosition);
		Enter (bucket, tree2);
		Enter (bucket, dropPoint);
		// The second drop hides the drop point, which starts the timed handover.
		Assert.False (dropPoint.gameObject.activeSelf);
		// After 3.1 s both trees are hidden and control has moved from the excavator to the truck.
		// The cameras are swapped, and the follow camera targets the truck at distance 10.
		Engine.Run (3.1f);
		Assert.False (tree1.gameObject.activeSelf || tree2.gameObject.activeSelf || excavator.canControl);
		Assert.False (bucket.ExcavatorCam.activeSelf || bucket.CompactControlls.activeSelf);
		Assert.True (truck.canControl && bucket.TruckCam.activeSelf && bucket.InternalTrees.activeSelf);
		Assert.Equal (RigidbodyConstraints.None, truckBody.constraints);
		Assert.Equal (RigidbodyConstraints.FreezeAll, excavatorBody.constraints);
		Assert.Same (truck.transform, follow.target);
		Assert.Equal (10, follow.distance);
		// Three seconds later the arrows appear, the fader's "FadeOut" bool is set and the
		// instruction text changes.
		Engine.Run (3);
		Assert.True (bucket.Arrows.activeSelf && fader.GetBool ("FadeOut"));
		Assert.Equal ("Go to the Factory now", text.text);
	}

	[Fact]
	public void HookTakesOnlyAPickAbleContact ()
	{
		var hook = Add<Hook> ();
		var load = Add<Rigidbody> ("PickAble");
		var rock = Add<Rigidbody> ();
		Send (hook, "OnCollisionEnter", new Collision (load.gameObject));
		Send (hook, "OnCollisionEnter", new Collision (rock.gameObject));
		Assert.Same (hook.transform, load.transform.parent);
		// A destroyed Unity object converts to false, so this checks that the picked load's
		// rigidbody was destroyed while the rock's was kept.
		Assert.False (load);
		Assert.Null (rock.transform.parent);
		Assert.True (rock);
	}

	[Fact]
	public void LoadingObjectsCountsTheNamedObjectsInAndOut ()
	{
		var loading = Add<LoadingObjects> ();
		loading.objectName = "Sand";
		Collider sand = Tree (), more = Tree (), rock = Tree ();
		// Objects are matched by name, not tag: two of the three are named "Sand" and all three
		// keep the "Tree" tag.
		sand.name = more.name = "Sand";
		foreach (var other in new[] { sand, more, rock })
			Enter (loading, other);
		// Only the two "Sand" objects are counted, and each counted object has its child hidden.
		Assert.Equal (2, loading.no);
		Assert.False (Shown (sand));
		Assert.True (Shown (rock));
		// An exit decrements the count and shows the child again.
		Send (loading, "OnTriggerExit", sand);
		Assert.Equal (1, loading.no);
		Assert.True (Shown (sand));
	}

	[Fact]
	public void MachineSeatsTreesAndWoodCutterCutsTwoThenCompletesTheLevel ()
	{
		var cutter = Add<WoodCutter> ();
		// The machine is a child of the cutter, and each camera, lifter and button field of the
		// two scripts is set to the same object.
		var machine = Add<MachineDetectionTree> (parent: cutter.gameObject);
		machine.cutBtn = cutter.cutButton = Obj (active: false);
		machine.Lifter = cutter.Lifter = Obj ();
		machine.LifterCam = cutter.LifterCam = Obj ();
		machine.AnimCam = cutter.AnimCam = Obj (active: false);
		machine.LifterControlls = cutter.LifterControlls = Obj ();
		cutter.Dust = Obj (active: false);
		cutter.Cutter = Obj ();
		Obj (parent: cutter.Cutter);
		cutter.woodenBlock1 = Obj (active: false);
		cutter.woodenBlock2 = Obj (active: false);
		for (int cut = 0; cut < 2; cut++)
		{
			var tree = Obj ();
			tree.name = "tree";
			// The contact object is both named and tagged "tree".
			Enter (machine, Add<BoxCollider> ("tree", tree));
			Assert.False (cutter.Lifter.activeSelf || cutter.LifterCam.activeSelf || cutter.LifterControlls.activeSelf);
			Assert.True (cutter.AnimCam.activeSelf && cutter.cutButton.activeSelf);
			// After 1.1 s the tree is parented to the cutter at a fixed local spot.
			Engine.Run (1.1f);
			Assert.Same (cutter.transform, tree.transform.parent);
			Near (new Vector3 (0.0932f, 0, 0.0207f), tree.transform.localPosition);
			cutter.Cut ();
			// After Cut, 21.2 s later, the tree is destroyed and the first wooden block is shown.
			// The second block appears only on the second cut, which is what cut == 1 checks.
			Engine.Run (21.2f);
			Assert.False (tree);
			Assert.True (cutter.woodenBlock1.activeSelf);
			Assert.Equal (cut == 1, cutter.woodenBlock2.activeSelf);
			Engine.Run (1.1f);
			Assert.True (cutter.Lifter.activeSelf && cutter.LifterCam.activeSelf && cutter.LifterControlls.activeSelf && !cutter.AnimCam.activeSelf);
			Assert.False (LevelCompleted);
		}
		// The level completes within 2 s after the second cut's lifter handback.
		Engine.Run (2);
		Assert.True (LevelCompleted);
	}

	[Fact]
	public void OnTriggerAndCollisionFiresInItsPhaseForItsTagAndHidesTheTagged ()
	{
		var player = Add<BoxCollider> ("Player");
		var rock = Add<BoxCollider> ();
		int fired = 0, expected = 0;
		OnTriggerAndCollision trigger = null;
		// Each phase gets a fresh trigger object, and Send delivers only to that object. Earlier
		// triggers therefore never receive the later messages.
		foreach (var phase in System.Enum.GetValues<OnTriggerAndCollision.CaseTrigger> ())
		{
			trigger = Add<OnTriggerAndCollision> ();
			trigger.onTrigger = phase;
			trigger.useTag = true;
			trigger.On_Trigger.AddListener (() => fired++);
			foreach (var message in new[] { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" })
				foreach (var other in new[] { player, rock })
					Send (trigger, message, other);
			// Three messages from two colliders yield exactly one new firing per phase. So each
			// phase answers only its own message and, with useTag on, only the "Player" collider.
			Assert.Equal (++expected, fired);
		}
		// The last trigger is reused with the tag check off, so both the rock and the player fire
		// (expected + 2), and hide_otherobect hides the collider that entered.
		trigger.useTag = false;
		trigger.onTrigger = OnTriggerAndCollision.CaseTrigger.OnTriggerEnter;
		trigger.hide_otherobect = true;
		Enter (trigger, rock);
		Enter (trigger, player);
		Assert.Equal (expected + 2, fired);
		Assert.False (player.gameObject.activeSelf);
	}

	[Fact]
	public void ParkingFreezesATruckOrACraneThenSnapsALoaderUnloadsItAndCompletes ()
	{
		var parking = Add<Parking> ();
		parking.Pointer = Obj ();
		var truck = Add<RCC_CarControllerV3> ();
		var crane = Add<RCC_CarControllerV3> ();
		truck.gameObject.AddComponent<Rigidbody> ();
		crane.gameObject.AddComponent<Rigidbody> ();
		// The truck's collider sits on a child of the truck, while the crane's "Moblie Crane"
		// collider sits on the crane itself; both must lose control.
		Enter (parking, Add<BoxCollider> ("Truck", Obj (parent: truck.gameObject)));
		Enter (parking, Add<BoxCollider> ("Moblie Crane", crane.gameObject));
		Assert.False (truck.canControl || crane.canControl || parking.Pointer.activeSelf);
		// Completion falls between 2.9 s and 3.1 s after parking.
		Engine.Run (2.9f);
		Assert.False (LevelCompleted);
		Engine.Run (0.2f);
		Assert.True (LevelCompleted);
		// The complete panel is hidden again so the loader half can observe its own completion.
		GameManager.Instance.levelCompletePanel.SetActive (false);

		parking.transform.position = new Vector3 (5, 0, 5);
		parking.transform.eulerAngles = new Vector3 (0, 90, 0);
		parking.UnloadBtn = Obj (active: false);
		parking.Door = Obj ();
		parking.Trail = Obj ();
		var follow = Add<FollowCamera> ();
		follow.enabled = false;
		parking.camera = follow.gameObject;
		var loader = Add<RCC_CarControllerV3> ();
		var body = loader.gameObject.AddComponent<Rigidbody> ();
		parking.Blocks = Obj (parent: loader.gameObject);
		// The loader is snapped to the parking pose (5, 0, 5) with yaw 90 and frozen. Its Blocks
		// are detached from it, the unload button is shown and the camera distance is set to 10.
		Enter (parking, Add<BoxCollider> ("Loader", Obj (parent: loader.gameObject)));
		Assert.False (loader.canControl);
		Assert.Equal (RigidbodyConstraints.FreezeAll, body.constraints);
		Near (new Vector3 (5, 0, 5), loader.transform.position);
		Near (new Vector3 (0, 90, 0), loader.transform.eulerAngles);
		Assert.True (parking.UnloadBtn.activeSelf);
		Assert.Null (parking.Blocks.transform.parent);
		Assert.Equal (10, follow.distance);
		Engine.Run (1.1f);
		// Over 1.1 s the camera distance rises from 10 to just under 15.
		Assert.InRange (follow.distance, 14.85f, 15);
		parking.Unload ();
		// After Unload, completion lands between 10.5 s and 11.5 s, and the trail ends at a local
		// yaw of 90.
		Engine.Run (10.5f);
		Assert.False (LevelCompleted);
		Near (new Vector3 (0, 90, 0), parking.Trail.transform.localEulerAngles);
		Engine.Run (1);
		Assert.True (LevelCompleted);
	}

	static Petrol Gauge (out RCC_CarControllerV3 car)
	{
		var petrol = Add<Petrol> ();
		// The needle has a parent so that the pulse can be read from the parent's scale.
		petrol.FuelNeedle = Obj (parent: Obj ()).transform;
		petrol.time = Add<Text> ();
		car = Add<RCC_CarControllerV3> ();
		petrol.car = car.gameObject.AddComponent<Rigidbody> ();
		// The Vertical axis is held at full for the whole test.
		CF2Input.SetAxis ("Vertical", 1);
		return petrol;
	}

	[Fact]
	public void PetrolNeedleTurnsWithSpeedPulsesFromSixtyAndEndsTheGameAtEighty ()
	{
		var petrol = Gauge (out var car);
		Engine.Run (1);
		// After one second the clock text reads "00:00:01".
		Assert.Equal ("00:00:01", petrol.time.text);
		// The needle's z angle grows over time: 5 to 20 after 1 s, then 60 to 80 after 2.1 s.
		Assert.InRange (petrol.FuelNeedle.eulerAngles.z, 5, 20);
		Engine.Run (1.1f);
		Assert.InRange (petrol.FuelNeedle.eulerAngles.z, 60, 80);
		Engine.Step ();
		// One frame later the needle's parent is scaled above 1, and the game ends within a
		// further 0.5 s.
		Assert.True (petrol.FuelNeedle.parent.localScale.x > 1);
		Assert.False (GameIsOver);
		Engine.Run (0.5f);
		Assert.True (GameIsOver);
	}

	[Fact]
	public void PetrolAfterReachedKillsTheEngineAndStopsPulsingInsteadOfGameOver ()
	{
		var petrol = Gauge (out var car);
		int ended = 0;
		petrol.onFuelEnd.AddListener (() => ended++);
		// After Reached, onFuelEnd fires once within 2.6 s and the game is not over.
		petrol.Reached ();
		Engine.Run (2.6f);
		Assert.Equal (1, ended);
		Assert.False (GameIsOver);
		float speed = car.speed;
		Engine.Run (1.1f);
		// Afterwards the car's speed no longer changes and the pulse scale is back at 1.
		Assert.Equal (speed, car.speed);
		Assert.Equal (1, petrol.FuelNeedle.parent.localScale.x);
	}

	[Fact]
	public void PhattayDetectorEndsTheGameOnAPhattayOnly ()
	{
		var detector = Add<PhattayDetector> ();
		Enter (detector, Add<BoxCollider> ());
		Assert.False (GameIsOver);
		Enter (detector, Add<BoxCollider> ("Phattay"));
		Assert.True (GameIsOver);
	}

	[Fact]
	public void PickObjectsPrintsMissionDoneForALoaderAndFailedOtherwise ()
	{
		var pick = Add<PickObjects> ();
		var output = new StringWriter ();
		// Console output is redirected so the script's printed lines can be compared in order.
		System.Console.SetOut (output);
		Send (pick, "OnCollisionEnter", new Collision (Obj ("Loader")));
		Send (pick, "OnCollisionEnter", new Collision (Obj ()));
		Assert.Equal ("Mission Done\nMission Failed\n", output.ToString ());
	}

	[Fact]
	public void TimerCountsDownEachSecondAndEndsTheGameAtZero ()
	{
		var timer = Add<Timer> ();
		timer.time = 2;
		timer.timeTxt = Add<Text> ();
		// Counting down from 2, the text reads "1" after 1.1 s and "0" after a further second. The
		// game ends one more second later.
		Engine.Run (1.1f);
		Assert.Equal ("1", timer.timeTxt.text);
		Engine.Run (1);
		Assert.Equal ("0", timer.timeTxt.text);
		Assert.False (GameIsOver);
		Engine.Run (1);
		Assert.True (GameIsOver);
	}

	[Fact]
	public void TreeCuttingDropsTheUpperThenTheLowerBranchAndCountsTreesToCompleteTheLevel ()
	{
		var main = Add<Level1AI> ();
		main.trees = 2;
		var particle = Add<ParticleSystem> ();
		var cutter = Add<BoxCollider> ("Cutter");
		// Each detector has one kinematic rigidbody serving as both its upper and lower branch, so
		// either cut can be read from the same body.
		TreeCuttingDetector Detector (bool active)
		{
			var detector = Obj (active: active).AddComponent<TreeCuttingDetector> ();
			detector.gameObject.AddComponent<Renderer> ();
			detector.gameObject.AddComponent<BoxCollider> ();
			detector.particle = particle.gameObject;
			detector.Main = main.gameObject;
			var branch = Add<Rigidbody> ();
			branch.isKinematic = true;
			detector.Upperbranch = detector.LowerBranch = branch.gameObject;
			return detector;
		}
		// Sends OnTriggerStay from the "Cutter" collider the given number of times, standing in
		// for that many frames of contact.
		void Stay (TreeCuttingDetector detector, int steps)
		{
			for (int i = 0; i < steps; i++)
				Send (detector, "OnTriggerStay", cutter);
		}
		var upper = Detector (true);
		var lower = Detector (false);
		upper.Upper = lower.Lower = true;
		upper.LowerDetector = lower.gameObject;
		// Ninety-nine stays leave the upper branch kinematic and the lower detector hidden. The
		// hundredth releases the branch and shows the lower detector.
		Stay (upper, 99);
		Assert.True (upper.Upperbranch.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (lower.gameObject.activeSelf);
		Stay (upper, 1);
		Assert.False (upper.Upperbranch.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (lower.gameObject.activeSelf);
		Stay (lower, 100);
		Engine.Step ();
		Assert.False (lower.LowerBranch.GetComponent<Rigidbody> ().isKinematic);
		// After the lower cut and one frame, the branch is released and has the z angle 17.377.
		Assert.Equal (17.377, lower.LowerBranch.transform.localEulerAngles.z, 3);
		Assert.False (LevelCompleted);
		var second = Detector (true);
		second.Lower = true;
		// The second tree's lower cut brings the count to main.trees = 2, which completes the
		// level.
		Stay (second, 100);
		Assert.True (LevelCompleted);
	}

	[Fact]
	public void WaterDetectorEndsTheGameTwoSecondsAfterAVehicleEnters ()
	{
		var water = Add<WaterDetector> ();
		// An untagged collider never ends the game. A "Loader" ends it between 1.9 s and 2.1 s
		// after entering.
		Enter (water, Add<BoxCollider> ());
		Engine.Run (2.5f);
		Assert.False (GameIsOver);
		Enter (water, Add<BoxCollider> ("Loader"));
		Engine.Run (1.9f);
		Assert.False (GameIsOver);
		Engine.Run (0.2f);
		Assert.True (GameIsOver);
	}

	[Fact]
	public void WaterflowStopsTheTruckTurnsTheHosePutsOutTheFireAndCompletes ()
	{
		var flow = Add<Waterflow> ();
		var truck = Add<RCC_CarControllerV3> ();
		var truckBody = truck.gameObject.AddComponent<Rigidbody> ();
		// The truck starts moving at 3 on z, so the zero magnitude shows that entry stopped it.
		truckBody.velocity = new Vector3 (0, 0, 3);
		flow.firettruck = truck.gameObject;
		flow.water_thrower = Part ();
		flow.water = Add<ParticleSystem> ();
		flow.fire = Obj ();
		flow.fireLookAt = Part ();
		// The fire sits on +x from the thrower at the origin, so after 3.7 s the hose faces (1, 0,
		// 0).
		flow.fireLookAt.position = new Vector3 (10, 0, 0);
		flow.truckCamera = Obj ();
		flow.AnimationCamera = Obj (active: false);
		Enter (flow, Add<BoxCollider> ("Player"));
		Assert.False (truck.canControl);
		Assert.Equal (0, truckBody.velocity.magnitude);
		Engine.Run (3.7f);
		Near (new Vector3 (1, 0, 0), flow.water_thrower.forward);
		Assert.True (flow.water.enableEmission && flow.fire.activeSelf);
		// The fire goes out by 11.2 s. Emission stops by 11.4 s, and the level completes within 5
		// s more.
		Engine.Run (7.5f);
		Assert.False (flow.fire.activeSelf);
		Engine.Run (0.2f);
		Assert.False (flow.water.enableEmission || LevelCompleted);
		Engine.Run (5);
		Assert.True (LevelCompleted);
	}
}
