/*
 * Tests the per-frame vehicle and machine control scripts by holding CF2Input axes or calling
 * button methods, then stepping frames and reading local angles, positions and scales. Read-back
 * angles are Euler angles in the 0 to 360 range, so a part turned to -2 reads 358. Many limits are
 * set between whole expected values (for example 4.5 against an expected 5). This pins that
 * movement stops on the first step past the limit rather than clamping exactly at it.
 */
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehicleTests : SceneTest
{
	/// <summary>
	/// The limit 4.5 lies between 4 and 5, and eight frames are more than enough. An expected 5
	/// therefore shows the arm stops one step past its limit, and it is raised even though its axis
	/// is held at -1.
	/// </summary>
	[Fact]
	public void BullDozerRaisesArmAndHandToTheirMax ()
	{
		var dozer = Add<BullDozerControls> ();
		dozer.arm = Part ();
		dozer.hand = Part ();
		dozer.maxArm = 4.5f;
		dozer.maxHand = 2.5f;
		dozer.value = new Vector3 (1, 0, 0);
		CF2Input.SetAxis ("BulldozerArm", -1);
		CF2Input.SetAxis ("BulldozerHand", 1);
		Engine.Step (8);
		Assert.Equal (5, dozer.arm.localEulerAngles.x, 3);
		Assert.Equal (3, dozer.hand.localEulerAngles.x, 3);
	}

	/// <summary>
	/// The boom stops at 3, just past 2.5, and then the forearm moves to 2, just past 1.5. The
	/// hand, limited at 10, moves one unit on each of the six frames.
	/// </summary>
	[Fact]
	public void CompactExcavatorBoomHandsOverToForearmAtItsLimit ()
	{
		var excavator = Add<CompactExcavatorControl> ();
		excavator.lBow = Part ();
		excavator.arm = Part ();
		excavator.hand = Part ();
		excavator.maxLBow = 2.5f;
		excavator.maxArm = 1.5f;
		excavator.maxHand = 10;
		excavator.value = new Vector3 (1, 0, 0);
		CF2Input.SetAxis ("ExcvatorArm", 1);
		CF2Input.SetAxis ("ExcvatorHand", 1);
		Engine.Step (6);
		Assert.Equal (3, excavator.lBow.localEulerAngles.x, 3);
		Assert.Equal (2, excavator.arm.localEulerAngles.x, 3);
		Assert.Equal (6, excavator.hand.localEulerAngles.x, 3);
	}

	[Fact]
	public void DrillerPitchesArmThenDrillAndYawsOnlyWhenControllable ()
	{
		var driller = Add<Driller> ();
		driller.arm = Part ();
		driller.drill = Part ();
		driller.arm_ver = "DrillArm";
		driller.drill_hor = "DrillYaw";
		driller.arm_max_limit = 3;
		driller.drill_max_limit = 3;
		// With canControll off, one frame leaves the arm at zero.
		driller.canControll = false;
		CF2Input.SetAxis ("DrillArm", -1);
		CF2Input.SetAxis ("DrillYaw", 1);
		Engine.Step ();
		Near (Vector3.zero, driller.arm.localEulerAngles);
		driller.canControll = true;
		Engine.Step (5);
		// Over five controllable frames the arm reaches 4, one step past the limit of 3. The drill
		// is both pitched and yawed to 4.
		Assert.Equal (4, driller.arm.localEulerAngles.x, 3);
		Near (new Vector3 (4, 4, 0), driller.drill.localEulerAngles);
	}

	static ExcavatorControl Excavator ()
	{
		var excavator = Add<ExcavatorControl> ();
		excavator.body = Part ();
		excavator.lBow = Part ();
		excavator.arm = Part ();
		excavator.hand = Part ();
		// value turns the bow, arm and hand about z, and bodyvalue turns the body about y.
		excavator.value = new Vector3 (0, 0, 1);
		excavator.bodyvalue = new Vector3 (0, 1, 0);
		return excavator;
	}

	[Fact]
	public void ExcavatorYawsBodyMovesBowThenArmEachWayHandTwiceAndKeepsTheProjectorOnPos ()
	{
		var excavator = Excavator ();
		excavator.minBody = -9.5f;
		excavator.minLBow = excavator.minArm = -1.5f;
		excavator.maxLBow = 2.5f;
		excavator.maxArm = 1.5f;
		excavator.maxHand = 30;
		excavator.projector = Part ();
		excavator.pos = Part ();
		excavator.pos.position = new Vector3 (1, 2, 3);
		CF2Input.SetAxis ("ExcvatorBody", -1);
		CF2Input.SetAxis ("ExcvatorArm", 1);
		CF2Input.SetAxis ("ExcvatorHand", 1);
		Engine.Step (12);
		// The body is driven to -10, past the minimum of -9.5, and so reads 350. The hand reaches
		// 24 over 12 frames, which is two units per frame, still under its limit of 30.
		Assert.Equal (350, excavator.body.localEulerAngles.y, 3);
		Assert.Equal (3, excavator.lBow.localEulerAngles.z, 3);
		Assert.Equal (2, excavator.arm.localEulerAngles.z, 3);
		Assert.Equal (24, excavator.hand.localEulerAngles.z, 3);
		// The projector is kept at pos's world position.
		Near (excavator.pos.position, excavator.projector.position);
		CF2Input.SetAxis ("ExcvatorArm", -1);
		CF2Input.SetAxis ("ExcvatorHand", 0.9f);
		Engine.Step (12);
		// Reversing the stick drives the boom and arm to -2, past their -1.5 minimums, so both
		// read 358. A hand axis of 0.9 leaves the hand at 24.
		Assert.Equal (358, excavator.lBow.localEulerAngles.z, 3);
		Assert.Equal (358, excavator.arm.localEulerAngles.z, 3);
		Assert.Equal (24, excavator.hand.localEulerAngles.z, 3);
	}

	[Fact]
	public void ExcavatorHandTakesAPickAbleContactOnlyWhileTaggedHand ()
	{
		var excavator = Excavator ();
		excavator.handObj = Obj ("Hand");
		excavator.objPosition = Part ();
		excavator.objPosition.position = new Vector3 (0, 1, 2);
		var handCollider = excavator.hand.gameObject.AddComponent<BoxCollider> ();
		var load = Obj ("PickAble");
		load.AddComponent<Rigidbody> ();
		// While handObj is tagged "Hand", a "PickAble" contact is reparented to it, loses its
		// rigidbody and is placed at objPosition. The hand's collider is switched off for about
		// five seconds.
		Send (excavator, "OnCollisionEnter", new Collision (load));
		Assert.Same (excavator.handObj.transform, load.transform.parent);
		Assert.Null (load.GetComponent<Rigidbody> ());
		Near (new Vector3 (0, 1, 2), load.transform.position);
		Assert.False (handCollider.enabled);
		Engine.Run (5.1f);
		Assert.True (handCollider.enabled);

		// Retagging handObj stops any further pickups.
		excavator.handObj.tag = "Untagged";
		var other = Obj ("PickAble");
		Send (excavator, "OnCollisionEnter", new Collision (other));
		Assert.Null (other.transform.parent);
	}

	[Fact]
	public void ExcavatorCutterBowStopsAtItsLimitWithoutHandingOver ()
	{
		var cutter = Add<ExcavatorCutterControl> ();
		cutter.body = Part ();
		cutter.lBow = Part ();
		cutter.arm = Part ();
		cutter.maxBody = 2.5f;
		cutter.maxLBow = 2.5f;
		cutter.maxArm = 1.5f;
		cutter.value = new Vector3 (0, 0, 1);
		cutter.bodyvalue = new Vector3 (0, 1, 0);
		CF2Input.SetAxis ("ExcvatorBody", 1);
		CF2Input.SetAxis ("ExcvatorArm", 1);
		Engine.Step (6);
		Assert.Equal (3, cutter.body.localEulerAngles.y, 3);
		Assert.Equal (3, cutter.lBow.localEulerAngles.z, 3);
		// The boom stops at 3, but the arm stays at 0, so reaching the limit does not pass motion
		// on here. Only the separate ExcvatorForeArm axis moves the arm, which stops at 2 past
		// 1.5.
		Assert.Equal (0, cutter.arm.localEulerAngles.z, 3);
		CF2Input.SetAxis ("ExcvatorForeArm", 1);
		Engine.Step (6);
		Assert.Equal (2, cutter.arm.localEulerAngles.z, 3);
	}

	[Fact]
	public void FollowCameraSitsBehindTheTargetPulledInByABoxAndSwitchesViews ()
	{
		var follow = Add<FollowCamera> ();
		follow.target = Part ();
		var view = Part ();
		view.position = new Vector3 (9, 9, 9);
		follow.cameraSwitchView = new[] { view };
		Engine.Step ();
		// With the target at the origin and no obstacle, the camera sits behind and above it at
		// this default offset.
		Near (new Vector3 (0, 2.71f, -4.698f), follow.transform.position);

		var wall = Add<BoxCollider> ();
		wall.gameObject.layer = 8;
		// The box spans z from -2.5 to -1.5, so the camera ends on the face nearer the target at z
		// -1.5. The layer-8 mask makes the box block line of sight.
		wall.transform.position = new Vector3 (0, 1.5f, -2);
		wall.size = new Vector3 (4, 4, 1);
		follow.lineOfSightMask = 1 << 8;
		Engine.Step ();
		Near (new Vector3 (0, 1.546f, -1.5f), follow.transform.position);
		// Each CameraSwitch call toggles between the listed view and the follow position.
		follow.CameraSwitch ();
		Engine.Step ();
		Near (view.position, follow.transform.position);
		follow.CameraSwitch ();
		Engine.Step ();
		Near (new Vector3 (0, 1.546f, -1.5f), follow.transform.position);
	}

	[Fact]
	public void LoaderRaisesAtStartAndUnloadsDownShowingSandAboveFiftyParticles ()
	{
		var loader = Add<Loader> ();
		loader.body = Part ();
		loader.door = Part ();
		loader.sandParticles = Add<ParticleSystem> ();
		loader.minBody = -1.8f;
		loader.maxBody = 1;
		loader.maxparticles = 100;
		Engine.Step (5);
		// At start the body rises to 1.2, past its maximum of 1, and the door turns twice as far.
		Assert.Equal (1.2, loader.body.localEulerAngles.z, 3);
		Assert.Equal (2.4, loader.door.localEulerAngles.z, 3);
		loader.UnloadLoader ();
		Engine.Step (5);
		// Five frames into unloading the particle count is 22 and the sand is hidden. Five frames
		// later it is 88 and shown, as the test name puts it, above fifty.
		Assert.Equal (22, loader.sandParticles.maxParticles);
		Assert.False (loader.sandParticles.gameObject.activeSelf);
		Engine.Step (5);
		// The body ends at -2 and the door at -4, which read 358 and 356.
		Assert.Equal (358, loader.body.localEulerAngles.z, 3);
		Assert.Equal (356, loader.door.localEulerAngles.z, 3);
		Assert.Equal (88, loader.sandParticles.maxParticles);
		Assert.True (loader.sandParticles.gameObject.activeSelf);
	}

	[Fact]
	public void LookAtFacesTheTargetAsItMoves ()
	{
		var look = Add<LookAt> ();
		look.target = Part ();
		look.target.position = new Vector3 (5, 0, 0);
		Engine.Step ();
		Near (new Vector3 (1, 0, 0), look.transform.forward);
		look.target.position = new Vector3 (0, 3, -3);
		Engine.Step ();
		// For a target at (0, 3, -3) the unit direction is 3 / √18 ≈ 0.7071 on y and -0.7071 on z.
		Near (new Vector3 (0, 0.7071f, -0.7071f), look.transform.forward);
	}

	[Fact]
	public void MagnetPullsOnlyABodyWithinItsDistance ()
	{
		var magnet = Part ();
		var near = Add<Rigidbody> ();
		var far = Add<Rigidbody> ();
		near.transform.position = new Vector3 (3, 0, 0);
		far.transform.position = new Vector3 (12, 0, 0);
		near.gameObject.AddComponent<Magnet> ().magnet = magnet;
		far.gameObject.AddComponent<Magnet> ().magnet = magnet;
		Engine.Step (10);
		// The near body, 3 from the magnet at the origin, gains velocity toward it. The far body
		// at 12 does not move.
		Assert.True (near.velocity.x < 0 && near.transform.position.x < 3);
		Near (new Vector3 (12, 0, 0), far.transform.position);
	}

	[Fact]
	public void MixturePoursOnTheStickAndMixesOnItsButtons ()
	{
		var mixer = Add<Mixture> ();
		mixer.body = Part ();
		mixer.body2 = Part ();
		mixer.body3 = Part ();
		mixer.onbtn = Add<Button> ();
		mixer.offbtn = Add<Button> ();
		mixer.unloadbtn = Add<Button> ();
		mixer.particle = Add<ParticleSystem> ();
		mixer.minBody = -60;
		mixer.maxBody = -0.2f;
		CF2Input.SetAxis ("Mixture", 1);
		Engine.Step (110);
		// After 110 frames of stick input the body reads 316, the particle count is 101 and
		// emission is on. Releasing the stick for 110 frames returns all three to rest.
		Assert.Equal (316, mixer.body.localEulerAngles.z, 2);
		Assert.Equal (101, mixer.particle.maxParticles);
		Assert.True (mixer.particle.enableEmission);
		CF2Input.SetAxis ("Mixture", 0);
		Engine.Step (110);
		Assert.Equal (0, mixer.body.localEulerAngles.z, 2);
		Assert.Equal (0, mixer.particle.maxParticles);
		Assert.False (mixer.particle.enableEmission);

		// On shows the off button, and after 2 s body3 reaches a fixed local position. Unload then
		// starts emission and spins body2 to about 10 within one frame.
		mixer.On ();
		Assert.True (mixer.offbtn.gameObject.activeSelf);
		Engine.Run (2);
		Near (new Vector3 (0.05f, 1.52f, -0.37f), mixer.body3.localPosition);
		mixer.Unload ();
		Engine.Step ();
		Assert.True (mixer.unloadbtn.gameObject.activeSelf && mixer.particle.enableEmission);
		float spun = mixer.body2.localEulerAngles.x;
		Assert.InRange (spun, 9, 11);
		// Off stops the spin, so the angle stays the same over ten frames. It also shows the on
		// button, hides the unload button and stops emission.
		mixer.off ();
		Engine.Step (10);
		Assert.Equal (spun, mixer.body2.localEulerAngles.x);
		Assert.True (mixer.onbtn.gameObject.activeSelf);
		Assert.False (mixer.unloadbtn.gameObject.activeSelf || mixer.particle.enableEmission);
	}

	[Fact]
	public void MobileCranTurnsNegatedExtendsItsBoomAndKeepsTheRopeOnPosition ()
	{
		var crane = Add<MobileCran> ();
		crane.body = Part ();
		crane.cranRod = Obj ();
		crane.rope = Obj (active: false);
		crane.controls = Obj ();
		crane.position = Part ();
		crane.position.position = new Vector3 (1, 2, 3);
		crane.bodycontroll = "CranBody";
		crane.RopeTrollycontroll = "CranRod";
		crane.maxBody = 1;
		crane.maxrod = 1.1f;
		CF2Input.SetAxis ("CranBody", -1);
		CF2Input.SetAxis ("CranRod", 1);
		Engine.Step (5);
		// A body axis of -1 turns the body to +1.2, so the body input is negated. The rod's y
		// scale stops at 1.12, just past 1.1.
		Assert.Equal (1.2, crane.body.localEulerAngles.y, 3);
		Assert.Equal (1.12, crane.cranRod.transform.localScale.y, 3);
		// The rope is activated and held at the position transform's world point.
		Near (new Vector3 (1, 2, 3), crane.rope.transform.position);
		Assert.True (crane.rope.activeSelf);
	}

	[Fact]
	public void MobileCraneLowersItsRopeAtStartAndMovesOnItsNamedSticksWhileControllable ()
	{
		var crane = Add<RCC_CarControllerV3> ();
		crane.gameObject.AddComponent<Rigidbody> ();
		var controls = crane.gameObject.AddComponent<MobileCrane> ();
		var rope = Add<RopeController> ();
		controls.Rope = rope.gameObject;
		controls.body = Part ();
		controls.lBow = Part ();
		controls.arm2 = Part ();
		controls.arm3 = Part ();
		controls.maxBody = 1;
		controls.maxLBow = 1;
		controls.maxArmEx = -0.025f;
		controls.bodycontroll = "CraneBody";
		controls.LBowRotation = "CraneBoom";
		controls.ArmEx = "CraneArm";
		// During the first two seconds the rope's y scale grows to about 2 without any input.
		Engine.Run (2);
		Assert.Equal (2, rope.transform.localScale.y, 1);
		CF2Input.SetAxis ("CraneBody", 1);
		CF2Input.SetAxis ("CraneBoom", 1);
		CF2Input.SetAxis ("CraneArm", 1);
		Engine.Step (5);
		Assert.Equal (1.2, controls.body.localEulerAngles.y, 3);
		Assert.Equal (1.2, controls.lBow.localEulerAngles.x, 3);
		// The arm extension runs negative: arm2 stops at -0.03, past the -0.025 limit, while arm3
		// is at -0.02.
		Assert.Equal (-0.03, controls.arm2.localPosition.z, 3);
		Assert.Equal (-0.02, controls.arm3.localPosition.z, 3);
		// Once canControl is off, arm3 stays where it was.
		crane.canControl = false;
		Engine.Step (5);
		Assert.Equal (-0.02, controls.arm3.localPosition.z, 3);
	}

	[Fact]
	public void PalletJackLiftsOnItsButtonsAndOnTheStickEachWithinItsLimits ()
	{
		var jack = Add<PalletJack> ();
		jack.lifter = Obj (parent: Obj ());
		jack.lifter.transform.localPosition = new Vector3 (0, 0.02f, 0);
		jack.minHand = -1;
		jack.maxHand = 0.12f;
		jack.UpPointerDown ();
		Engine.Run (1.2f);
		// Holding up for 1.2 s lifts the lifter from 0.02 to 2.22. Holding down for 1.3 s brings
		// it to -0.22.
		Assert.Equal (2.22, jack.lifter.transform.localPosition.y, 3);
		jack.UpPointerUp ();
		jack.DownPointerDown ();
		Engine.Run (1.3f);
		Assert.Equal (-0.22, jack.lifter.transform.localPosition.y, 3);
		jack.DownPointerUp ();
		CF2Input.SetAxis ("PalletHand", 1);
		Engine.Run (0.4f);
		// The stick raises it to 0.14, just past maxHand 0.12.
		Assert.Equal (0.14, jack.lifter.transform.localPosition.y, 3);
	}

	[Fact]
	public void RoadRollerSettlesOnTheWheelsYawThroughOther ()
	{
		var roller = Add<RoadRoller> ();
		roller.wheel = Part ();
		roller.roller = Part ();
		roller.other = Part ();
		roller.wheel.eulerAngles = new Vector3 (0, 40, 0);
		roller.roller.eulerAngles = new Vector3 (0, 90, 0);
		Engine.Run (10);
		// After 10 s, other carries only a yaw equal to the wheel's (its quaternion has zero x and
		// z). The roller's yaw has moved from 90 to the wheel's 40.
		Assert.Equal (0, roller.other.rotation.x);
		Assert.Equal (0, roller.other.rotation.z);
		Assert.Equal (roller.wheel.rotation.y, roller.other.rotation.y, 4);
		Assert.Equal (roller.wheel.rotation.w, roller.other.rotation.w, 4);
		Assert.Equal (40, roller.roller.eulerAngles.y, 1);
	}

	[Fact]
	public void ShipBuildingCraneMovesAlongTheCameraClampedAndScalesItsRope ()
	{
		var crane = Add<ShipBuildingCrane> ();
		crane.body1 = Part ();
		crane.body2 = Part ();
		crane.rope = Part ();
		crane.cam = Part ();
		// A yaw of 90 turns the camera's forward to +x and its right to -z. The gantry's expected
		// motion lies on x and the trolley's on -z.
		crane.cam.eulerAngles = new Vector3 (0, 90, 0);
		crane.followpoint = Obj (parent: crane.body1.gameObject).transform;
		crane.followpoint.localPosition = new Vector3 (0, -1, 0);
		crane.follower = Part ();
		crane.body1_min = crane.body2_min = new Vector3 (-1, -1, -1);
		crane.body1_max = new Vector3 (0.1f, 1, 1);
		crane.body2_max = new Vector3 (1, 1, 1);
		crane.rope_min = new Vector3 (1, 0.5f, 1);
		crane.rope_max = new Vector3 (1, 1.5f, 1);
		crane.rope_direction = new Vector3 (0, 1, 0);
		crane.speed = 1;
		crane.body1_axis = "Gantry";
		crane.body2_axis = "Trolley";
		crane.rope_axis = "Rope";
		CF2Input.SetAxis ("Gantry", 1);
		CF2Input.SetAxis ("Trolley", 1);
		CF2Input.SetAxis ("Rope", 1);
		Engine.Step (10);
		// The gantry is clamped at body1_max.x 0.1. The trolley reaches -0.2 and the rope's y
		// scale 1.2, both within their bounds.
		Near (new Vector3 (0.1f, 0, 0), crane.body1.localPosition);
		Near (new Vector3 (0, 0, -0.2f), crane.body2.localPosition);
		Near (new Vector3 (1, 1.2f, 1), crane.rope.localScale);
		// The follower sits at followpoint's world position: body1 at (0.1, 0, 0) plus the local
		// offset (0, -1, 0).
		Near (new Vector3 (0.1f, -1, 0), crane.follower.position);
	}
}
