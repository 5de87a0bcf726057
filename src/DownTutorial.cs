/*
 * Sets the tutorial object's DownTutorial flag when any collider enters this trigger.
 */
using UnityEngine;

public class DownTutorial : MonoBehaviour 
{
	public TutorialScript tutor;
	
	void Start () 
	{
		tutor = GameObject.FindWithTag("Tutorial").GetComponent<TutorialScript>();
	}

    void OnTriggerEnter(Collider col)
    {
		tutor.DownTutorial = true;
	}
}
