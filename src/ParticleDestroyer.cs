using UnityEngine;

public class ParticleDestroyer : MonoBehaviour {
	Transform player;
	// Use this for initialization
	void Start () 
	{
		player = GameObject.FindWithTag("Player").transform; 

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Destroyed once more than 10 units from the player in any direction.
		if (Vector3.Distance (transform.position, player.transform.position) > 10f) 
		{
			Destroy(gameObject);
		}
	}
}
