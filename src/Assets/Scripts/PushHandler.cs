/*
 * Opens a skin detail view from a push payload string. It shows the string in debugText, switches
 * GuiManager to the push header and passes the string to the push detail manager's StartGetData.
 * Setting doTest runs the same path once with skinQuery on the next frame.
 */
using UnityEngine;

public class PushHandler : MonoBehaviour {

	public SelectedSkinManagerPush pushHeader;
	public GuiManager guiManager;
	public string skinQuery;

	public bool doTest = false;

	public TextMesh debugText;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(doTest)
		{
			TestPush(skinQuery);
		}
	}

	public void PushHandle(string datastring)
	{

		debugText.text = datastring;

		guiManager.SkinSelect("push");
		pushHeader.gameObject.SetActive(true);
		pushHeader.StartGetData(datastring);
	}

	public void TestPush(string datastring)
	{
		debugText.text = datastring;

		doTest = false;
		
		guiManager.SkinSelect("push");
		pushHeader.gameObject.SetActive(true);
		pushHeader.StartGetData(datastring);
	}

}
