using UnityEngine;

/// <summary>
/// Follows the runner at a fixed height above its starting ground level, so jumps do not move the
/// camera vertically.
/// </summary>
public class RunnerFollowingCamera : MonoBehaviour
{
    public Transform Runner;
    private Transform Target;
    private float startHeight;
    

    public Runner runner;

	private Vector3 CameraOffset;

    public int TrackNumber;
 
    public float Distance = 10.0f;
    public float Height = 5.0f;
    public float HeightDamping = 2.0f;
    public float RotationDamping = 3.0f;
    
    void Start() {
		startHeight = Runner.position.y;
        // A helper object is created because the followed point ignores the runner's vertical
        // motion.
        Target = new GameObject("target").transform;
        
    }
 
    void LateUpdate()
    {
		if(Runner == null) {
			return;
		}
        // startHeight is the runner's height when the camera starts, not the current one.
        Target.transform.position = new Vector3(Runner.transform.position.x, startHeight, Runner.transform.position.z);

        // Calculate the current rotation angles
        float wantedRotationAngle = Target.eulerAngles.y;
        float wantedHeight = Target.position.y + Height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, RotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, HeightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target

        if (TrackNumber == 1)
        {
            // Moves to the target, then back Distance along the damped heading.
            transform.position += Target.position - transform.position;
            transform.position -= currentRotation * Vector3.forward * Distance;
            // Set the height of the camera
            transform.position += new Vector3(0, currentHeight - transform.position.y, 0);
        }

        else
            Debug.Log("sssss");

        // Track 2 is the same placement with a 0.1 sideways offset; any other TrackNumber leaves
        // the position unchanged.
        if (TrackNumber == 2)
        {

            transform.position += Target.position - transform.position;
            transform.position -= currentRotation * Vector3.forward * Distance;
            // Set the height of the camera
            transform.position += new Vector3(0.1f, currentHeight - transform.position.y, 0);
        }

        // Always look at the target
        transform.LookAt(Target);
    }
}
