using UnityEngine;
using Xunit;

// The engine stand-in's scene is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test builds its scene as the editor would, in a clean engine.</summary>
public abstract class SceneTest
{
	protected SceneTest ()
	{
		Engine.Reset ();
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

	/// <summary>A GameManager with its two panels, hidden.</summary>
	protected static GameManager Manager ()
	{
		var manager = Add<GameManager> ();
		manager.levelCompletePanel = Obj (active: false);
		manager.gameOverPanel = Obj (active: false);
		return manager;
	}

	/// <summary>An Euler angle of 0..360 as -180..180.</summary>
	protected static float Signed (float angle)
	{
		return angle > 180 ? angle - 360 : angle;
	}

	protected static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True (Vector3.Distance (expected, actual) < 0.01f, $"expected {expected}, got {actual}");
	}
}
