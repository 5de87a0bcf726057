/*
 * Spawns the first character prefab, aims the follow camera at its PointForCamera child, and each
 * frame shows distance and Runner.score.
 */
using UnityEngine;

public class CharFabric : MonoBehaviour {

	public UILabel DistanceLabel;

	public GameObject[] prefubs;
	 public static float distancetravelled = 0;
	public RunnerFollowingCamera cam;
	public int Score;
	public int highscore; 
	public UILabel scoreLabel;

	public static bool isGameEnded;

	void Start()
	{
		highscore = PlayerPrefs.GetInt ("HighScore");

		distancetravelled = 0; 
		GameObject robotobj = Instantiate(prefubs[0]) as GameObject;
		cam.Runner = robotobj.transform.FindChild("PointForCamera");

	}
	void Update () 
	{


		// Outside the Game state, a score beating the stored high score is saved; Score here still
		// holds the previous frame's value.
		if (NGameMenu.Instance.State != GameState.Game && Score > highscore) 
		{
			PlayerPrefs.SetInt("HighScore", Score);
		}


		DistanceLabel.text = distancetravelled.ToString ();

		Score = Runner.score;
		scoreLabel.text = Localizator.GetString ("Scores") + ": " + Score.ToString ();


		if (isGameEnded && Score > highscore) {
			highscore = Score;
		}

	}
}
