/*
 * Starts the tutorial's up step when any collider enters this trigger.
 */
using UnityEngine;
using AlbeTec;

public class UpTutorial : MonoBehaviour {

	public TutorialScript tutor;

	void Start()
	{
		tutor = GameObject.FindWithTag("Tutorial").GetComponent<TutorialScript>();

	}
	void OnTriggerEnter(Collider col)
	{

		tutor.UpTutorial = true;



	}

}
