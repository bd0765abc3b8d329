using UnityEngine;

public class Button : MonoBehaviour {

	public GuiManager guiManager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clicking this object closes the search text field drawn by GuiManager.
	/// </summary>
	void OnMouseDown() {
		guiManager.searchOption = false;
	}
}
