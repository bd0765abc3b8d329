/*
 * Answers the quit dialog: btn_no hides it through GuiManager, and btn_yes quits the application.
 */
using UnityEngine;

public class ButtonQuit : MonoBehaviour {

	public GuiManager guiManager;

	void OnMouseUp() {
		
		if(name=="btn_no")
			guiManager.wantToQuit = false;

		else if(name=="btn_yes")
			Application.Quit();
	}

}
