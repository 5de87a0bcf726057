/*
 * Runs a movement tutorial for the runner during the Game state, in four steps: right, left, up
 * and down. Trigger scripts such as UpTutorial raise a step flag. Update then stops the runner,
 * shows that step's sprite and allows movement only once the speed has dropped to 1 or less. The
 * static End flags, set outside this class, close each step and bring the speed back toward
 * runnerspeed, and each new step clears the previous End flag. A skip button is offered for the
 * first two seconds of play.
 */
using UnityEngine;
using AlbeTec;

public class TutorialScript : MonoBehaviour {

	public Runner runner;
	public bool RightTutorial;
	public bool LeftTutorial;
	public bool UpTutorial;
	public bool DownTutorial;
	public float runnerspeed;
	public static bool RightTutorialEnd;
	public static bool LeftTutorialEnd;
	public static bool UpTutorialEnd;
	public static bool DownTutorialEnd;
	public static int rightcount,leftcount,downcount,upcount;
	public GameObject SpriteLeft,SpriteRight,SpriteUp,SpriteDown,RightTutorialGO,LeftTutorialGO,UpTutorialGO,DownTutorialGO,skiptutorialGO;
	public bool skiptutor;
	public float Timer;
	private bool CanShow;
	// Use this for initialization
	void Start () 
	{

		Time.timeScale = 1;
		// Runner setup is delayed by 0.1 seconds; until then, runner is whatever the inspector
		// assigned.
		Invoke("GrabRunnerScript",0.1f);
		BarrierGenerator.bIsTutorialEnded = false;

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Once TutorialEnd is passed, the steps' End flags, which the runner still sets on each
		// move, no longer reset its speed.
		if(NGameMenu.Instance.State == GameState.Game && !BarrierGenerator.bIsTutorialEnded)
		{
			Timer += Time.deltaTime;
			// Timer is never reset here, so after two seconds of play the skip button stays hidden
			// for the rest of the tutorial.
			if(Timer>2f)
			{
				skiptutor=true;
				skiptutorialGO.SetActive(false);
			}
			CanShow= true;
			if(!skiptutor)
			skiptutorialGO.SetActive(true);


			if(!LeftTutorial)
			{
				if(RightTutorial)
				{
					// A Lerp factor of 1 returns the target, so the right step stops the runner at
					// once.
					runner.speed = Mathf.Lerp(runner.speed,0f,1);

					runner.canMoveUp = false;
					runner.canMoveDown = false;
					runner.canMoveLeft = false;
					if(CanShow)
					SpriteRight.SetActive(true);

					if(runner.speed <= 1)
					{
						runner.bcanmove = true;
						runner.canMoveRight = true;


						if(RightTutorialEnd == true)
						{
							SpriteRight.SetActive(false);
							runner.bcanmove = false;
							RightTutorial = false;

						}



					}

				}

			}

			if(RightTutorialEnd)
			{
				RightTutorial = false;
				// Mathf.Lerp clamps its factor to the range 0 to 1, so once Time.time passes 1
				// second the speed jumps straight to runnerspeed.
				runner.speed = Mathf.Lerp(runner.speed,runnerspeed,Time.time);

			}

			if(LeftTutorial)
			{
				if(leftcount <1)
				{
					RightTutorial = false;
				}
				// Starting the left step clears the right End flag, so the block above stops
				// pulling the speed back up while this step slows the runner.
				RightTutorialEnd = false;
				runner.canMoveRight = false;
				if(CanShow)
				SpriteLeft.SetActive(true);

				runner.speed = Mathf.Lerp(runner.speed,0f,Time.time);

				if(runner.speed <= 1)
				{
					
					runner.bcanmove = true;
					runner.canMoveLeft = true;
				
					
					if(LeftTutorialEnd == true)
					{
						runner.bcanmove = false;
						SpriteLeft.SetActive(false);
						LeftTutorial = false;
						
					}

				}
			}

			if(LeftTutorialEnd)
			{
				LeftTutorial = false;

				runner.speed = Mathf.Lerp(runner.speed,runnerspeed,Time.time);
			}

			if(UpTutorial)
			{

				if(upcount <1)
				{
					LeftTutorial = false;
				}
				LeftTutorialEnd = false;
				runner.canMoveUp= false;
				if(CanShow)
				SpriteUp.SetActive(true);

				runner.speed = Mathf.Lerp(runner.speed,0f,Time.time);

				if(runner.speed <= 1)
				{
					runner.bcanmove = true;
					runner.canMoveUp = true;

					
					
					if(UpTutorialEnd == true)
					{
						runner.bcanmove = false;
						SpriteUp.SetActive(false);
						UpTutorial = false;
						
					}




				}



			}

			if(UpTutorialEnd)
			{
				UpTutorial = false;
				runner.speed = Mathf.Lerp(runner.speed,runnerspeed,Time.time);

			}

			if(DownTutorial)
			{
				if(rightcount <1)
				{
					UpTutorial = false;
				}

				UpTutorialEnd = false;
				runner.canMoveUp = false;
				runner.canMoveDown = false;
				if(CanShow)
				SpriteDown.SetActive(true);

				runner.speed = Mathf.Lerp(runner.speed,0f,Time.time);

				if(runner.speed <= 1)
				{
					runner.bcanmove = true;

					runner.canMoveDown = true;

					
					
					if(DownTutorialEnd == true)
					{
						runner.bcanmove = false;
						SpriteDown.SetActive(false);
						DownTutorial = false;
						
					}




				}




			}

			if(DownTutorialEnd)
			{

				DownTutorial = false;
				runner.speed = Mathf.Lerp(runner.speed,runnerspeed,Time.time);
				runner.bcanmove = true;
			}


		}
		else
		{
			// Outside play, or after the tutorial has ended, every prompt and the skip button are
			// hidden.
			skiptutorialGO.SetActive(false);
			SpriteLeft.SetActive(false);
			SpriteRight.SetActive(false);
			SpriteUp.SetActive(false);
			SpriteDown.SetActive(false);
			CanShow = false;

		}

	}

	void GrabRunnerScript()
	{


		// Locks all four directions and resets every step and End flag, so each step has to be
		// reached again through its trigger.
		runner = GameObject.FindWithTag("Player").GetComponent<Runner>();
		runner.canMoveUp = false;
		runner.canMoveDown = false;
		runner.canMoveLeft = false;
		runner.canMoveRight = false;

		RightTutorial = false;
		LeftTutorial = false;
		UpTutorial = false;
		DownTutorial = false;

		RightTutorialEnd = false;
		LeftTutorialEnd = false;
		UpTutorialEnd = false;
		DownTutorialEnd = false;

		runner.bcanmove = false;





	}

	/// <summary>
	/// Enables every direction and destroys the four trigger objects, so no step can start again.
	/// </summary>
	public void SkipTutorial()
	{

		skiptutor = true;
		runner.bcanmove = true;
		runner.canMoveUp =true;
		runner.canMoveDown = true;
		runner.canMoveRight = true;
		runner.canMoveLeft = true;
		Destroy(RightTutorialGO);
		Destroy(LeftTutorialGO);
		Destroy(UpTutorialGO);
		Destroy(DownTutorialGO);

		skiptutorialGO.SetActive(false);

	}

}
