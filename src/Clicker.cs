using UnityEngine;

public class Clicker : MonoBehaviour {
	public float speed =1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only the first touch is used.
		if (Input.touchCount > 0)
		{
		Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100))
		{
		// A Bonus-tagged rigidbody hit within 100 units has its velocity replaced by an upward
		// one.
		if (hit.rigidbody != null && hit.rigidbody.gameObject.tag == "Bonus")
		{
		hit.rigidbody.velocity = Vector3.up * speed;
		}
		}
		}
	}
}
