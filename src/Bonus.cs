/*
 * Floats a bonus 2.5 units above its spawn point while BarrierGenerator.isFlying is true, and
 * eases it back down otherwise.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {
	private Transform tform;
	public Vector3 UpPosition; 
	public Vector3 StartPosition;
	public Transform player;
	// Use this for initialization
	void Start () {
		tform = transform;
		StartPosition = transform.position;
		transform.position = StartPosition;
		UpPosition = StartPosition;
		UpPosition.y = UpPosition.y +2.5f;
		player = GameObject.FindWithTag ("Player").transform;
	}
	
	void FixedUpdate () 
	{
		// Each step closes a deltaTime-scaled share of the gap, so rising (7) outpaces settling
		// (3).
		if(BarrierGenerator.isFlying)
			tform.position = Vector3.Lerp(transform.position, UpPosition, Time.deltaTime *7f);
		if (!BarrierGenerator.isFlying) 
			tform.position = Vector3.Lerp(transform.position, StartPosition, Time.deltaTime *3f);



	}
}
