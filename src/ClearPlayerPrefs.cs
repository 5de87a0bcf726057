using UnityEngine;

public class ClearPlayerPrefs : MonoBehaviour {
	public bool Clear; 
	// Use this for initialization
	void Start () 
	{
		// When Clear is set, every saved preference, HighScore included, is wiped at start.
		if (Clear) 
		{
			PlayerPrefs.DeleteAll(); 
		}

	}
	
}
