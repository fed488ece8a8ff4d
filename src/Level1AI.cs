using UnityEngine;

/// <summary>
/// On level 1's Main object: counts the cut trees and completes the level when all of them are cut.
/// </summary>
public class Level1AI : MonoBehaviour
{
	public int trees;
	int count;

	public void treeCounter ()
	{
		count++;
		if (count == trees)
			GameManager.Instance.LevelComplete ();
	}
}
