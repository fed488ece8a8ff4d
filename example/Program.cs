// The start. Unity hosts these scripts and can't run here, so this program does the host's part for
// one scene: it builds the scene's objects as the editor would, moves a stick as the touch screen
// would, delivers a trigger contact as the physics engine would, and runs the engine's frames.
using ControlFreak2;
using UnityEngine;

// The level's GameManager with its two panels, hidden until the level ends.
var levelComplete = new GameObject ("LevelCompletePanel");
var gameOver = new GameObject ("GameOverPanel");
levelComplete.SetActive (false);
gameOver.SetActive (false);
var manager = new GameObject ("GameManager").AddComponent<GameManager> ();
manager.levelCompletePanel = levelComplete;
manager.gameOverPanel = gameOver;

// An excavator: body, bow, arm and hand, each a child of the one before.
var excavator = new GameObject ("Excavator").AddComponent<ExcavatorControl> ();
Transform Part (string name, Transform parent)
{
	var part = new GameObject (name).transform;
	part.parent = parent;
	return part;
}
excavator.body = Part ("Body", excavator.transform);
excavator.lBow = Part ("Bow", excavator.body);
excavator.arm = Part ("Arm", excavator.lBow);
excavator.hand = Part ("Hand", excavator.arm);
excavator.minLBow = -30;
excavator.maxLBow = 20;
excavator.minArm = -40;
excavator.maxArm = 40;
excavator.value = new Vector3 (0, 0, 0.5f);

// A wall with one slot, the last, and a block that is let into it.
var wall = new GameObject ("Wall");
var slot = new GameObject ("Slot");
slot.transform.parent = wall.transform;
slot.AddComponent<Renderer> ();
slot.AddComponent<BoxCollider> ();
var detector = slot.AddComponent<BlockDetector> ();
detector.Animat = new GameObject ("SeatedAnimation");
detector.Animat.SetActive (false);
detector.isLast = true;
detector.Px = 1.5f;
detector.Py = 0.5f;
detector.Ry = 90;
var block = new GameObject ("Block") { tag = "Connect" };
block.transform.localPosition = new Vector3 (4, 3, 0);
block.AddComponent<Rigidbody> ().isKinematic = true;
block.AddComponent<CharacterJoint> ();
var blockCollider = block.AddComponent<BoxCollider> ();
Part ("Marker", block.transform);

Engine.Step ();
System.Console.WriteLine ("Bow angle before: " + excavator.lBow.localEulerAngles.z);
CF2Input.SetAxis ("ExcvatorArm", 1);
Engine.Run (1);
CF2Input.SetAxis ("ExcvatorArm", 0);
System.Console.WriteLine ("Bow angle after the stick was held 1 s: " + excavator.lBow.localEulerAngles.z
	+ " (arm: " + excavator.arm.localEulerAngles.z + ")");

slot.SendMessage ("OnTriggerEnter", blockCollider);
Engine.Run (1.1f);
System.Console.WriteLine ("Block seated at " + block.transform.localPosition + ", rotation " + block.transform.localEulerAngles);
Engine.Run (3);
System.Console.WriteLine ("Panel shown: " + (levelComplete.activeSelf ? levelComplete.name : gameOver.activeSelf ? gameOver.name : "none"));
