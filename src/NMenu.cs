using UnityEngine;

/// <summary>
/// The main menu panel.
/// </summary>
public class NMenu : MonoBehaviour {
	public static NMenu Instance;

	void Awake()
	{
		Instance = this;
	}
}
