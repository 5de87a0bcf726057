using UnityEngine;

public class Road : MonoBehaviour
{
	// assigned by generator
	public Transform player;
	private Transform tform;
	
	// Use this for initialization
	void Start ()
	{
		// Replaces whatever transform the generator assigned.
		player = GameObject.FindWithTag("Player").transform;
		tform = transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// destroy road when it's behind player
		// 20 metres should be enough when looking behind
		if (player.position.z > tform.position.z + 20)
		{
			// Removed once the player is more than 20 units past its z.
			Destroy(gameObject);
		}
	}
}
