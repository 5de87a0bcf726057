using UnityEngine;

public class LifetimeDestroyer : MonoBehaviour {
	public float LifeTime; 
	private float timer; 
	// Update is called once per frame
	void Update () 
	{
		// The timer counts scaled time, so a paused game keeps the object alive.
		if (timer > LifeTime) 
		{
			Destroy(gameObject);
		} else 
		{
			timer +=  Time.deltaTime;
		}
	}
}
