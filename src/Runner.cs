/*
 * Drives the player in a lane runner. Swipes, or the W, A, S and D keys, change a lane index or
 * start a jump or a fall. FixedUpdate steers the rigidbody toward that lane's x position and
 * pushes it along z at a speed that grows with distance. Trigger and collision callbacks add bonus
 * score, start a timed flying power-up, land jumps and end the run on a barrier hit. Most
 * per-frame work runs only while NGameMenu reports GameState.Game, and the externally set can-move
 * flags decide which inputs take effect.
 */
using UnityEngine;

public class Runner : MonoBehaviour
{
	public BarrierGenerator barrierGenerator;
	public GUIStyle textStyle;
		
	/// <summary>
	/// Holds the x position of each lane center, one per barrierGenerator column; track indexes
	/// into it.
	/// </summary>
	private float[] tracks;
	/// <summary>
	/// Static, so it is shared and readable without an instance; Start resets it and each Bonus
	/// pickup adds 10.
	/// </summary>
	public static int score;
	
	public float speed;
	
	public float speedInc;
	
	public float jumpImpuls;
	
	public int track;
	
	/// <summary>
	/// True from StartJump until a ground collision lands the jump; while it is true, new jumps and
	/// falls are blocked.
	/// </summary>
	private bool jump = false;
	
	/// <summary>
	/// jumpUp stays true while the jump rises and switches to the endjump clip once vertical
	/// velocity turns negative; isFall lasts until fallDelay runs out.
	/// </summary>
	private bool jumpUp = false;
	private bool isFall = false;
	
	private float fallDelay = 0f;
	
	public float fallTime;
	
	public float gameovertimer = 0f;

    public Animation anim;
    public bool isJumpable = false;
    public bool isFallable = false;
    public string runAnimation;
    public string jumpAnimation;
    public string fallAnimation;
    public float jumpCenter;
    public AnimationClip jumpleft;
    public AnimationClip jumpright;
    public AnimationClip flying;
    public UISprite rewardSprite;
	
	private SwipeControl sc;
	
	private Transform tform;
	private Quaternion originalRotation;
	private float originalHeight;
	/// <summary>
	/// Velocity saved when play leaves the Game state and restored when it returns.
	/// </summary>
	private Vector3 tempVelocity;
	
	public Vector3 rayorigin;
	
	private Vector3 upperrayorigin;

	
	/// <summary>
	/// World distance moved so far; it selects the speedInc band in Update.
	/// </summary>
	private float distanceTravelled = 0.0f;
	
	private Vector3 lastPosition;
	
	
public Transform chest;
	private Vector3 chestvector;
	private Vector3 headvector;
	public Transform head;
	
	/// <summary>
	/// True when any of the four short raycasts in FixedUpdate hit something; a Barrier collision
	/// only ends the run while this is set.
	/// </summary>
	private bool raycastcollided;
	private Vector3 fwd;
	public GameObject BonusParticle;
	
	public bool canMoveRight = false;
	public bool canMoveLeft = false;
	public bool canMoveUp= false;
	public bool canMoveDown= false;

	
	/// <summary>
	/// Speed bands and all input handling in Update run only while this is true.
	/// </summary>
	public bool bcanmove = false;
	public float PowerUpTimer;
	public bool isFlying;
	public float PowerUpTime;
	public float runningspeed;
	public AnimationClip crashanim;
	public bool gameover = false;

public GameObject PigHit;
public GameObject PigHit2;
	
	void Start ()
	{ 
		score = 0;
		
		lastPosition = transform.position;	
		track = 1;
		
		tracks = new float[barrierGenerator.columnCount];
		
		// Lanes split the segment width evenly and sit centered in their slice. With segmentWidth
		// 9, columnCount 3 and the generator at x 0, trackWidth is 3, xPos is -4.5, and the lanes
		// are at -3, 0 and 3.
		float trackWidth = barrierGenerator.segmentWidth / barrierGenerator.columnCount;
		float xPos = barrierGenerator.transform.position.x - barrierGenerator.segmentWidth * 0.5f;
		
		for(int i = 0; i < barrierGenerator.columnCount; i++){
			tracks[i] = xPos + i * trackWidth + trackWidth * 0.5f;
		}
		
		tform = transform;
		originalRotation = tform.rotation;
		originalHeight = tform.position.y;
		
		sc = gameObject.GetComponent<SwipeControl>();
		
        anim.Play(runAnimation);

        if (isJumpable)
        {
            // Splits the jump clip at the jumpCenter fraction. For a 1 s clip at 30 fps with
            // jumpCenter 0.5, middleframe is 15, so startjump covers frames 0 to 15 and endjump
            // covers 15 to 30.
            int middleframe = Mathf.FloorToInt(anim.GetClip(jumpAnimation).frameRate * anim.GetClip(jumpAnimation).length * jumpCenter);
            anim.AddClip(anim.GetClip(jumpAnimation), "startjump", 0, middleframe);
            anim.AddClip(anim.GetClip(jumpAnimation), "endjump", middleframe, Mathf.FloorToInt(anim.GetClip(jumpAnimation).frameRate * anim.GetClip(jumpAnimation).length));
            jump = false;
        }
		
		
		// The run begins targeting lane 0, the leftmost lane, replacing the earlier assignment.
		track = 0;
	}
	
	void Update()
	{
		if (NGameMenu.Instance.State == GameState.Game)
		{
			if(gameover)
			{
			gameovertimer = gameovertimer +Time.deltaTime;
			}
			// While flying, speed rises by 0.15 every rendered frame. Once PowerUpTimer reaches
			// PowerUpTime, the speed saved at pickup is restored and flight ends.
			if(isFlying)
			{
				speed = speed + 0.15f;
				PowerUpTimer += Time.deltaTime;
				if(PowerUpTimer >= PowerUpTime)
				{
					speed = runningspeed;
					BarrierGenerator.isFlying = false;
					OnPowerUpEnd();
				}
			}
			// When no clip is playing and no jump or fall is in progress, the flying clip or the
			// run clip is restarted.
			if(!anim.isPlaying && !jump && !isFall)
			{
				if(isFlying)
				{	
					
					anim.animation[flying.name].speed = 5;
					anim.wrapMode = WrapMode.Once;
					anim.animation.CrossFade(flying.name,.2f);
				}
				else
				{
	        		anim.Play(runAnimation);
				}
			}
		
			if(bcanmove){
			// Picks speedInc by distance band. A distance exactly on a boundary such as 500, or
			// below 250, matches no branch, so speedInc keeps its previous value.
			if(distanceTravelled >= 250 && (distanceTravelled < 500)){
				speedInc = 0.001f;
			}
			else if(distanceTravelled > 500 && (distanceTravelled < 1000)){
				speedInc = 0.0015f;
			}
			else if(distanceTravelled > 1000 && (distanceTravelled < 1500)){
				speedInc = 0.0000f;
			}else if(distanceTravelled > 1500 && (distanceTravelled < 2000)){
				speedInc = -0.0002f;
			}else if(distanceTravelled > 2000 && (distanceTravelled < 2500)){
				speedInc = 0.0000f;
			}else if(distanceTravelled > 2500 && (distanceTravelled < 3000)){
				speedInc = 0.001f;
			}else if(distanceTravelled > 3000 && (distanceTravelled < 3500)){
				speedInc = 0.002f;
			}else if(distanceTravelled > 3500){
				speedInc = 0.0000f;
			}
			// Each swipe is handled once, because the flag is cleared afterwards. Lane changes
			// also call StartJump, so the runner hops when it is grounded and not flying.
			if (sc.wasASwipe)
			{	
				
				if (sc.swipeDirection == SwipeDirection.Right)
				{	
					if(canMoveRight == true){
						TutorialScript.RightTutorialEnd = true;
					StartJump();
        			MoveRight();
					
						}
				} 
				else if(sc.swipeDirection == SwipeDirection.Left)
				{
					if(canMoveLeft == true){
						TutorialScript.LeftTutorialEnd = true;
						StartJump();
			
						MoveLeft();
						}
				}
				else if(sc.swipeDirection == SwipeDirection.Up && isJumpable)
				{
					if(canMoveUp == true){
						TutorialScript.UpTutorialEnd = true;
         				 StartJump();
						}
				}
				else if(sc.swipeDirection == SwipeDirection.Down && isFallable && canMoveDown == true)
				{	
					TutorialScript.DownTutorialEnd = true;				
				    StartFall();
				}
				
				sc.wasASwipe = false;
			}
			
			// Keyboard equivalents of the swipes; unlike swipes, they also increment the tutorial
			// counters.
			if(Input.GetKeyDown(KeyCode.W) && isJumpable && canMoveUp == true){
				TutorialScript.upcount++;
				TutorialScript.UpTutorialEnd = true;
				StartJump();
				}
			if(Input.GetKeyDown(KeyCode.D)&& (canMoveRight == true))
			{
				TutorialScript.rightcount++;
				TutorialScript.RightTutorialEnd = true;
				StartJump();
				MoveRight();
				
				
				

			}
			
			if(Input.GetKeyDown(KeyCode.A)&& canMoveLeft == true)
			{ 
				TutorialScript.leftcount++;
				TutorialScript.LeftTutorialEnd = true;
				StartJump();
			
				MoveLeft();
				
			}
			
			if(Input.GetKeyDown(KeyCode.S) && isFallable && canMoveDown == true)
			{	
				TutorialScript.downcount++;
				TutorialScript.DownTutorialEnd = true;
				StartFall();
			}
			
			// At the top of a jump, when vertical velocity goes negative, the second half of the
			// split jump clip plays.
			if(jump && jumpUp){
				if(gameObject.rigidbody.velocity.y < 0) {
					jumpUp = false;
					anim.Play("endjump");
				}
			}
			
			// When fallDelay drops below zero the fall ends, and the idle check above can resume
			// the run clip.
			if(isFall){
				fallDelay -= Time.deltaTime;
				if(fallDelay < 0){
					isFall = false;
				}
			}
			}
		}
		
	}
	
	
	
	void FixedUpdate()
	{
		
		if (NGameMenu.Instance.State == GameState.Game)
		{
		// Distance comes from actual position change, so sideways and vertical motion count too;
		// CharFabric receives it rounded.
		distanceTravelled += Vector3.Distance(transform.position, lastPosition);
		lastPosition = transform.position;
		CharFabric.distancetravelled = Mathf.RoundToInt(distanceTravelled);

		
	chestvector = chest.transform.position;
	headvector = head.transform.position;
	rayorigin = new Vector3(chestvector.x, chestvector.y, chestvector.z);
	upperrayorigin = new Vector3(headvector.x, headvector.y+.5f, headvector.z);
			
	Ray right = new Ray(rayorigin, transform.right);
	Ray left = new Ray(rayorigin, -transform.right);
	Ray raycast = new Ray(rayorigin, transform.forward);
	Ray upraycast = new Ray(upperrayorigin, transform.forward);
	
	Debug.DrawRay(rayorigin, transform.forward * 50, Color.green);
	Debug.DrawRay(rayorigin, transform.forward * 50, Color.red);
	Debug.DrawRay(rayorigin, transform.right * 50, Color.green);
	Debug.DrawRay(rayorigin, -transform.right * 50, Color.red);
	
		
	RaycastHit rayhit;
	RaycastHit uprayhit;
	RaycastHit rayhitright;
	RaycastHit rayhitleft;
	
	// All rays are one unit long. The upper ray starts half a unit above the head, so it reaches
	// obstacles above the chest rays. The || chain stops at the first hit.
	if(Physics.Raycast(raycast, out rayhit, 1) || Physics.Raycast(upraycast, out uprayhit, 1) || Physics.Raycast(right, out rayhitright, 1) || Physics.Raycast(left, out rayhitleft, 1)){
    raycastcollided = true;
	}
		else{
		raycastcollided = false;
		}
		
	Debug.DrawRay(rayorigin, transform.forward, Color.red);
	}
	if(NGameMenu.Instance.State == GameState.Game)
	{	
	// On returning to the Game state, the body made kinematic in the else branch below is
	// released, and its velocity and animation are restored.
	if(!isFlying)
	{	
		if(rigidbody.isKinematic){
			rigidbody.isKinematic = false;
			rigidbody.velocity = tempVelocity;
			anim.Play();
		}
		}
		var position = tform.position;
		// Each step covers a fixed fraction of the gap to the target lane. With fixedDeltaTime
		// 0.02 the factor is 0.16, so a 3 unit gap shrinks by 0.48 to 2.52.
		var moveLocation = Vector3.Lerp(position, new Vector3(tracks[track], position.y, position.z), Time.fixedDeltaTime * 8);
		if(!isFlying)
		{
        tform.position = new Vector3(moveLocation.x, position.y, moveLocation.z);
		}
		else
		{
			 // While flying, height is pinned at 3 instead of following physics.
			 tform.position = new Vector3(moveLocation.x, 3, moveLocation.z);
		}
        float dif = moveLocation.x - position.x;

		// Yaw follows this step's sideways move: the 0.48 example gives a 43.2 degree turn, which
		// returns to the original rotation as the gap closes.
		tform.rotation = originalRotation;
		tform.Rotate(Vector3.up, 90 * dif);
		
		Vector3 vel = gameObject.rigidbody.velocity;
		// Forward velocity uses speed before this step's increment, so the change shows on the
		// next step.
		vel.z = speed;
		// Slower runners gain more per step: speedInc is applied once above 20, twice above 10, 10
		// times above 5 and 20 times otherwise. With speedInc 0.001 and speed 8, speed grows by
		// 0.01 per step.
		if(speed > 20) {
			speed += speedInc;
		} 
		else if(speed > 10) {
			speed += 2 * speedInc;
		}
		else if(speed > 5){
			speed += 10 * speedInc;
		}else {
			speed += 20 * speedInc;
		}
		
		gameObject.rigidbody.velocity = vel;
		
		// The run clip plays at normal rate at speed 7.5 and scales linearly with speed.
		anim [runAnimation].speed = speed / 7.5f;
	} else {
		// Outside the Game state the body is made kinematic once, and its velocity is kept for the
		// restore above.
		if(!rigidbody.isKinematic){
			tempVelocity = rigidbody.velocity;	
			rigidbody.isKinematic = true;
			anim.Stop();
		}
	}
	
	}

	
	/// <summary>
	/// Starts flight and keeps the current speed so that Update can restore it later; the
	/// constraint change waits 0.1 s.
	/// </summary>
	void OnPowerUpPick()
	{
		isFlying = true;
		runningspeed = speed;
		Invoke("OnBecomeKinematic", .1f);
	}
	
	
	void OnBecomeKinematic()
	{
		// Freezes both X and Y.
		transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionX;
		transform.rigidbody.constraints |= RigidbodyConstraints.FreezePositionY;
	}
	
	void Freeze()
	{
		transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionX;
		transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
		transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
	}


		/// <summary>
		/// Clears the constraints set at pickup, schedules Freeze after 0.1 s, and resets
		/// PowerUpTimer so the next power-up gets its full duration.
		/// </summary>
		void OnPowerUpEnd()
	{	
		isFlying = false;
		if(rigidbody.isKinematic){
			rigidbody.isKinematic = false;
		}
		transform.rigidbody.constraints = RigidbodyConstraints.None;
		Invoke("Freeze", .1f);
		PowerUpTimer = 0;
	}
	
	/// <summary>
	/// Lane 0 is the lower bound, so at the edge nothing changes and no sound plays; the sideways
	/// motion itself happens in FixedUpdate.
	/// </summary>
	void MoveLeft() 
	{
		if(NGameMenu.Instance.State == GameState.Game)
	{	
			if(track > 0 ) {
				track--;
				if(!isFlying)
				{
				anim.animation[jumpleft.name].speed = 5;
				anim.wrapMode = WrapMode.Once;
				anim.animation.CrossFade(jumpleft.name,.2f);
				}
				else if(isFlying)
				{	
					
					anim.animation[flying.name].speed = 5;
					anim.wrapMode = WrapMode.Once;
					anim.animation.CrossFade(flying.name,.2f);
				}
				SoundPlayer.Instance.Play("slide");
				}
		}
	}

	void MoveRight() 
	{
		if(NGameMenu.Instance.State == GameState.Game)
	{	
			// The upper bound is the last column index, columnCount - 1.
			if(track < barrierGenerator.columnCount-1) {
				track++;
				if(!isFlying)
				{	
				anim.animation[jumpright.name].speed = 5;
				anim.wrapMode = WrapMode.Once;
				anim.animation.CrossFade(jumpright.name,.2f);
				}
				else if(isFlying)
				{	
					
					anim.animation[flying.name].speed = 5;
					anim.wrapMode = WrapMode.Once;
					anim.animation.CrossFade(flying.name,.2f);
				}
				SoundPlayer.Instance.Play("slide");

				}	
		}
	}
	
	/// <summary>
	/// Ignored while already jumping or flying. Unfreezing Y lets the upward velocity jumpImpuls
	/// take effect until a ground collision freezes Y again.
	/// </summary>
	void StartJump() 
	{
		if(NGameMenu.Instance.State == GameState.Game)
	{
			if(!jump && !isFlying){
				rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
				jump = true;
				jumpUp = true;
				
				anim.animation.CrossFade( jumpAnimation, 0.1f);

					Vector3 v = gameObject.rigidbody.velocity;
					v.y = jumpImpuls;
					gameObject.rigidbody.velocity = v;
				}
			}
	}

    /// <summary>
    /// Starts only when neither jumping nor already falling; the fall lasts fallTime seconds and
    /// plays its clip at double speed.
    /// </summary>
    void StartFall(){
        if(!jump && !isFall){
            isFall = true;
			fallDelay = fallTime;
            anim.Stop();


            anim[fallAnimation].speed = 2f;
            anim.Play(fallAnimation);
        }
    }

        /// <summary>
        /// Only acts in the Game state. A Bonus adds 10 points and removes the pickup; a PowerUp
        /// raises the static BarrierGenerator.isFlying flag and starts flight.
        /// </summary>
        void OnTriggerEnter(Collider col) {
			if(NGameMenu.Instance.State == GameState.Game)
	{	
		if(col.collider.tag == "Bonus"){
			score += 10;
			SpawnParticle(col.transform.position);
			Destroy(col.gameObject);
			SoundPlayer.Instance.Play("bonus");
		}
		if(col.collider.tag == "PowerUp")
		{
			BarrierGenerator.isFlying = true;
			OnPowerUpPick();
			Destroy(col.gameObject);
			SoundPlayer.Instance.Play("bonus");
		}
		}
	}
	
	void SpawnParticle(Vector3 ParticlePosition)
	{
		GameObject particle = Instantiate(BonusParticle) as GameObject;
		particle.transform.position= ParticlePosition;
	}
	
	void OnCollisionEnter (Collision col){ 
        // On landing, Y is frozen again and the height snaps back to the value recorded in Start.
        if (col.collider.tag =="ground" && jump) {
			rigidbody.constraints |= RigidbodyConstraints.FreezePositionY;
			tform.position = new Vector3(tform.position.x, originalHeight, tform.position.z);
		
        anim.Play(runAnimation);

		SoundPlayer.Instance.Play("jump");
        jump = false;
        jumpUp = false;
		}
			if(NGameMenu.Instance.State == GameState.Game && (col.collider.tag == "Barrier"))
		{
			// A barrier contact counts only if the raycasts in FixedUpdate also saw an obstacle
			// near; the first such hit ends the run, later ones are ignored.
			if(raycastcollided == true && !gameover)
			{
			// Disables every input and zeroes speed. The crash clip is held on its last frame, and
			// the loss is reported 1.5 s later.
			gameover = true;
			canMoveUp = false;
			canMoveDown = false;
			canMoveRight = false;
			canMoveLeft = false;
			speed = 0;
			
			PigHit.SetActive(true); 
			PigHit2.SetActive(true); 
			anim.Stop();
			anim.wrapMode = WrapMode.ClampForever;
			anim.Play(crashanim.name);
			Invoke ("gamelost", 1.5f);
			}
		}
	}
	
	/// <summary>
	/// Marks the game as ended for CharFabric, then passes control to the menu's loss handling.
	/// </summary>
	public void gamelost()
	{
		
					CharFabric.isGameEnded = true;
		SoundPlayer.Instance.Play("loose");
		NGameMenu.Instance.OnLost();

	}
	
}
