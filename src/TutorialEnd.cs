/*
 * Ends the tutorial when something enters its trigger. It looks up the Runner and BarrierGenerator
 * on the Player-tagged object and sets every barrier chance to 1. It then raises the static
 * tutorial-ended flag, enables all moves and the speed bands, hides the Tutorial object and calls
 * SkipTutorial.
 */
using UnityEngine;

public class TutorialEnd : MonoBehaviour 
{
	private Runner runner;
	private BarrierGenerator barrier;
	public TutorialScript tutor;

	public GameObject Tutorial;

	void Start () 
	{
		// The lookup waits 0.1 s; GrabRunnerScript also enables all moves and clears the four
		// tutorial flags.
		Invoke("GrabRunnerScript", .1f);
	}
	
	void Update () 
	{
		if(barrier == null || runner == null)
		{
		// Nothing to look in until the player exists.
		GameObject player = GameObject.FindWithTag("Player");
		if(player == null)
			return;
		runner = player.GetComponent<Runner>();
		barrier = player.GetComponent<BarrierGenerator>();
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		for (int i = 0; i < barrier.barrierChance.Length; i++)
		{
			barrier.barrierChance[i] = 1f;	
		}
		
		BarrierGenerator.bIsTutorialEnded = true;
		runner.canMoveUp = true;
		runner.canMoveDown = true;
		runner.canMoveLeft = true;
		runner.canMoveRight = true;
		
        Tutorial.SetActive(false);

		tutor.SkipTutorial();
		runner.bcanmove = true;
	}
	
		
	void GrabRunnerScript()
	{
		runner = GameObject.FindWithTag("Player").GetComponent<Runner>();
		barrier = GameObject.FindWithTag("Player").GetComponent<BarrierGenerator>();
		runner.canMoveUp = true;
		runner.canMoveDown = true;
		runner.canMoveLeft = true;
		runner.canMoveRight = true;
		tutor.DownTutorial = false;
		tutor.LeftTutorial = false;
		tutor.UpTutorial = false;
		tutor.RightTutorial= false;
	}
}
