using UnityEngine;

/// <summary>
/// Script for the UI navigation, specific to the game's UI logic.
/// </summary>
public class FacebookUiScript : MonoBehaviour
{
	void Start() {
	}

	void Update() {
	}

	//
	// Visibility/hiding of panels
	//
	
	//Hides the linked panel
	public void ClosePanel() {
		// Deactivates this script's own GameObject, so attach it to the panel.
		gameObject.SetActive(false);
	}
}
