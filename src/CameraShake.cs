using System.Collections;
using UnityEngine;

/// <summary>
/// Tilts ShakedObject randomly each frame while the player is flying in the Game state, scaled by
/// the runner's speed.
/// </summary>
public class CameraShake : MonoBehaviour
{
public float shake_intensity;
public Runner runner;
public float PlayerSpeed;
public Transform ShakedObject;
private Vector3 originPosition; 
private Quaternion originRotation;
public float shakecoef;


	private IEnumerator GrabRunnerScript()
	{

		// Looks up the Player only after 0.1 s; Update also looks it up itself while runner is
		// still null.
		yield return new WaitForSeconds (0.1f);
	 runner = GameObject.FindWithTag("Player").GetComponent<Runner>();
	}


	void Start ()
{
		 StartCoroutine(GrabRunnerScript());
    originPosition = ShakedObject.transform.position; 
    originRotation = ShakedObject.transform.rotation;
  
	


}
	void Update ()
{
	if (runner == null)
		{
			// Nothing to shake by until the player exists.
			GameObject player = GameObject.FindWithTag("Player");
			if (player == null)
				return;
			runner = player.GetComponent<Runner>();
		}
	PlayerSpeed = runner.speed; 

		// The rotation origin stays the one read at Start: each shake starts from it, and it is
		// restored once the shake ends.
		originPosition = ShakedObject.transform.position; 

		if (NGameMenu.Instance.State == GameState.Game && BarrierGenerator.isFlying ) 
		{
			// For example, speed 10 with shakecoef 0.01 gives intensity 0.1, so each component
			// moves by at most 0.02.
			shake_intensity = PlayerSpeed * shakecoef; 

			ShakedObject.transform.rotation = new Quaternion (originRotation.x + Random.Range (-shake_intensity, shake_intensity) * .2f, originRotation.y + Random.Range (-shake_intensity, shake_intensity) * .2f, originRotation.z + Random.Range (-shake_intensity, shake_intensity) * .2f, originRotation.w + Random.Range (-shake_intensity, shake_intensity) * .2f);


		}
		else
		{
			ShakedObject.transform.rotation = originRotation;
		}

}
}
