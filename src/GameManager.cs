using UnityEngine;

/// <summary>
/// Ends a level: shows the level-complete panel, or the game-over panel.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public GameObject levelCompletePanel;
	public GameObject gameOverPanel;

	void Awake ()
	{
		Instance = this;
	}

	public void LevelComplete ()
	{
		levelCompletePanel.SetActive (true);
	}

	public void GameOver ()
	{
		gameOverPanel.SetActive (true);
	}
}
