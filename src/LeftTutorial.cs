/*
 * Sets the tutorial object's LeftTutorial flag when any collider enters this trigger.
 */
using UnityEngine;

public class LeftTutorial : MonoBehaviour 
{
	public TutorialScript tutor;

	void Start () 
	{
		tutor = GameObject.FindWithTag("Tutorial").GetComponent<TutorialScript>();
	}

    void OnTriggerEnter(Collider col)
    {
		tutor.LeftTutorial = true;
	}
}
