using UnityEngine;
using Xunit;

// The engine stand-in's scene is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>A clean scene with the level's GameManager and its two panels, hidden.</summary>
public abstract class SceneTest
{
	protected SceneTest ()
	{
		Engine.Reset ();
		var manager = Add<GameManager> ();
		manager.levelCompletePanel = Obj (active: false);
		manager.gameOverPanel = Obj (active: false);
	}

	protected static GameObject Obj (string tag = "Untagged", GameObject parent = null, bool active = true)
	{
		var obj = new GameObject ("") { tag = tag };
		obj.transform.parent = parent ? parent.transform : null;
		obj.SetActive (active);
		return obj;
	}

	protected static T Add<T> (string tag = "Untagged", GameObject parent = null) where T : Component, new()
	{
		return Obj (tag, parent).AddComponent<T> ();
	}

	protected static Transform Part ()
	{
		return Obj ().transform;
	}

	protected static bool LevelCompleted => GameManager.Instance.levelCompletePanel.activeSelf;

	protected static bool GameIsOver => GameManager.Instance.gameOverPanel.activeSelf;

	/// <summary>Delivers a contact to target's scripts, as the physics engine would.</summary>
	protected static void Send (Component target, string message, object other)
	{
		target.gameObject.SendMessage (message, other);
	}

	protected static void Enter (Component target, Component other)
	{
		Send (target, "OnTriggerEnter", other);
	}

	protected static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True (Vector3.Distance (expected, actual) < 0.01f, $"expected {expected}, got {actual}");
	}
}
