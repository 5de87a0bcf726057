/*
 * Keeps one persistent instance across scene loads, destroying any later duplicate's GameObject.
 */
using UnityEngine;

public class CharactersMagaz : MonoBehaviour {
	public static CharactersMagaz Instance;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			transform.parent = null;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
