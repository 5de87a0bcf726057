/*
 * Sets the tutorial object's RightTutorial flag whenever any collider enters this trigger.
 */
using UnityEngine;

public class RightTutorial : MonoBehaviour 
{
	public TutorialScript tutor;

	void Start () 
	{
		tutor = GameObject.FindWithTag("Tutorial").GetComponent<TutorialScript>();
	}


    void OnTriggerEnter(Collider col)
    {
		tutor.RightTutorial = true;
	}
}
