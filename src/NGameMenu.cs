using UnityEngine;

public enum GameState
{
	Menu,
	Game,
	Lost
}

/// <summary>
/// Game flow across the levels: 0 menu, 1 game, 2 scores. Kept across level loads; the lost panel
/// and its record label are its children.
/// </summary>
public class NGameMenu : MonoBehaviour {
	public static NGameMenu Instance;
	public GameState State = GameState.Menu;
	public GameObject lostPanel;
	public UILabel recordLabel;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			transform.parent = null;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void OnRestartButton_Click()
	{
		State = GameState.Game;
		lostPanel.SetActive(false);
		Application.LoadLevel(1);
	}

	public void OnMenuButton_Click()
	{
		State = GameState.Menu;
		lostPanel.SetActive(false);
		Application.LoadLevel(0);
	}

	public void OnLost()
	{
		State = GameState.Lost;
		recordLabel.gameObject.SetActive(false);
		lostPanel.SetActive(true);
		if (Rating.CheckRecord(Runner.score))
		{
			Rating.SetRecord(Runner.score, recordLabel);
		}
	}
}
