/*
 * Hides the assigned button on Awake. A click starts loading scene index 2 asynchronously in a
 * coroutine and deactivates the NMenu instance's object.
 */
using UnityEngine;
using System.Collections;

public class ScoreButton : MonoBehaviour
{

	public GameObject scoreButton;
	private bool isActive;
	
	void Awake ()
	{
		isActive = false;
		scoreButton.SetActive(isActive);
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void OnButtonClick()
	{
		StartCoroutine(LoadScoresLevel());
		NMenu.Instance.gameObject.SetActive(false);
	}
	private IEnumerator LoadScoresLevel()
	{

		AsyncOperation async = Application.LoadLevelAsync(2);
		
		while (!async.isDone)
		{
			yield return null;
		}
		
	}
}
