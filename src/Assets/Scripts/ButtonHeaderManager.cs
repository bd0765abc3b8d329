/*
 * Drives the header tab buttons of the skin list. Each tab mirrors its selected flag into its
 * background object and sprite every frame, clears its two sibling tabs on press, and marks itself
 * selected on release. The three home buttons instead close the open skin detail view: they
 * destroy every object tagged Sample, reset their detail manager's loader, tell GuiManager no skin
 * is selected and restart GetFavoriteImage on SystemManager. The favorite, all-skin and popular
 * tabs also reload favorites or log an analytics screen on release.
 */
using UnityEngine;

public class ButtonHeaderManager : MonoBehaviour {

	public SystemManager sistem;

	public bool selected;
	public GameObject backgroundButton;
	
	public ButtonHeaderManager otherButton1;
	public ButtonHeaderManager otherButton2;
	
	public SelectedSkinManager selectSkin;
	
	private GuiManager guiManager;
	
	public ScrollManager scrollManager;

	public Sprite selectedSprite;
	public Sprite notSelectedSprite;

	public SelectedSkinManagerKorean korean;
	public SelectedSkinManagerPush push;

	// Use this for initialization
	void Start () {
		// This is looked up by object name at start, so a camera named Main Camera carrying a
		// GuiManager must exist before the first press.
		guiManager = GameObject.Find("Main Camera").GetComponent<GuiManager>();
	}
	
	// Update is called once per frame
	void Update () {

		// Home buttons skip the selection visuals, so their backgroundButton and sprite fields can
		// be left unset.
		if(gameObject.name!="btn_home" && gameObject.name!="btn_home_korean" && gameObject.name!="btn_home_push")
			{
				
				backgroundButton.SetActive(selected);
			
				if(selected)
					gameObject.GetComponent<SpriteRenderer>().sprite = selectedSprite;
			
				else
					gameObject.GetComponent<SpriteRenderer>().sprite = notSelectedSprite;
			}

	}

	void OnMouseDown() {

		if(gameObject.name!="btn_home" && gameObject.name!="btn_home_korean" && gameObject.name!="btn_home_push"){
			guiManager.searchOption = false;

			// Pressing a tab deselects the other two here; the tab's own flag is only set on
			// release, in OnMouseUp.
			otherButton1.SetSelected(false);
			otherButton2.SetSelected(false);
		}
	}

	void OnMouseUp() {

		if(gameObject.name!="btn_home" && gameObject.name!="btn_home_koran")
			selected = true;

		if(scrollManager)
			scrollManager.first = true;

		if(gameObject.name == "btn_home")
		{
			GameObject[] sampleGameObject = GameObject.FindGameObjectsWithTag("Sample");
			foreach(GameObject objectDestroyed in sampleGameObject)
				Destroy(objectDestroyed);
			
			selectSkin.StopCoroutine("LoadImageSample");
			// Clearing start, getData, loadingTime and one returns the detail manager to idle, so
			// its Update hides the spinner and does not launch another image load.
			selectSkin.start = false;
			selectSkin.getData = false;
			selectSkin.loadingTime = 0;
			selectSkin.one = false;
			
			GameObject.Find("Main Camera").GetComponent<GuiManager>().skinSelected = false;
			
			sistem.StartCoroutine("GetFavoriteImage");
			
		}
		
		if(gameObject.name == "btn_home_korean")
		{
			GameObject[] sampleGameObject = GameObject.FindGameObjectsWithTag("Sample");
			foreach(GameObject objectDestroyed in sampleGameObject)
				Destroy(objectDestroyed);
			
			korean.StopCoroutine("LoadImageSample");
			korean.start = false;
			korean.getData = false;
			korean.loadingTime = 0;
			korean.one = false;
			
			GameObject.Find("Main Camera").GetComponent<GuiManager>().skinSelected = false;
			
			sistem.StartCoroutine("GetFavoriteImage");
			
		}

		if(gameObject.name == "btn_home_push")
		{
			GameObject[] sampleGameObject = GameObject.FindGameObjectsWithTag("Sample");
			foreach(GameObject objectDestroyed in sampleGameObject)
				Destroy(objectDestroyed);
			
			push.StopCoroutine("LoadImageSample");
			push.start = false;
			push.getData = false;
			push.loadingTime = 0;
			push.one = false;
			
			GameObject.Find("Main Camera").GetComponent<GuiManager>().skinSelected = false;
			
			sistem.StartCoroutine("GetFavoriteImage");
			
		}

		if(gameObject.name == "btn_favorite") {
			sistem.DeleteObject("Favorite");
			sistem.StartCoroutine("GetFavoriteImage");
		}
		
		if(gameObject.name == "btn_allSkins")
			GoogleAnalytics.instance.LogScreen("All Skin");

		if(gameObject.name == "btn_popular")
			GoogleAnalytics.instance.LogScreen("Popular Skin");

	}
	
	/// <summary>
	/// This also clears GuiManager.search, so pressing any tab leaves search mode.
	/// </summary>
	public void SetSelected(bool condition) {
		guiManager.search = false;
		selected = condition;
	}
}
