/*
 * Holds the central UI state of the skin browser and sits on the main camera. Every frame, Update
 * pins the header, buttons, logo, home button and description panel to screen corners converted to
 * world space. It then shows either the list view or the detail view according to skinSelected; in
 * the list view, one panel is chosen by search mode or the selected tab. Other scripts drive it by
 * writing its public flags, Escape unwinds those flags, and OnGUI draws the search box while
 * searchOption is set.
 */
using UnityEngine;

public class GuiManager : MonoBehaviour {

	public SystemManager sistemManager;

	public GameObject header;
	public GameObject background;
	public GameObject buttons;
	public float buttonsX;
	public float buttonsY;
	public GameObject kakaoSkinShop;
	public float kakaoSkinShopX;
	public float kakaoSkinShopY;
	
	private Camera mainCamera;
	
	public GameObject homeButton;
	public float homeButtonX;
	public float homeButtonY;
	
	public GameObject skinName;
	public GameObject line;
	
	public GameObject[] loading;
	public float loadingX;
	public float loadingY;
	public float loadingX2;
	public float loadingY2;
	
	public GameObject headerList;
	public GameObject panelAllSkin;
	public GameObject panelPopular;
	public GameObject panelFavorite;
	
	public GameObject descPanel;
	public GameObject headerSelected;
	public GameObject headerSelectedNoKorean;
	public GameObject headerSelectedPush;
	
	public GameObject quit;
	public GameObject option;

	public GameObject searchPanel;
	public GameObject batasKanan;
	
	public ButtonHeaderManager btn_allSkin;
	public ButtonHeaderManager btn_popular;
	public ButtonHeaderManager btn_favorite;
	
	public bool skinSelected;

	public bool wantToQuit;
	public bool optionOpen;

	public bool search;
	public bool searchOption;

	public GUISkin guiskin;
	public string searchText;
	public bool focused;
	public float fontSize;
	public float contentOffset;

	public GameObject TapToClose;

	// Use this for initialization
	void Start () {
		mainCamera = gameObject.GetComponent<Camera>();
	}
	

	void Update () {
		
		// Screen corners are mapped to world points, and the offset fields below are added to
		// them, so the layout follows any screen size.
		Vector3 kiriAtas = mainCamera.ScreenToWorldPoint(new Vector3(0,Screen.height,0));
		
		Vector3 kananAtas = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		
		Vector3 kiriBawah = mainCamera.ScreenToWorldPoint(new Vector3(0,0,0));

		Vector3 tengah = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2,0));

		Vector3 kananBawah = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width,0,0));
		
		header.transform.position=new Vector3(kiriAtas.x, kiriAtas.y, -10);
		
		background.transform.position = new Vector3(kiriAtas.x, kiriAtas.y, 0);
		
		buttons.transform.position=new Vector3(kananAtas.x+buttonsX, kananAtas.y+buttonsY, -11);
		
		kakaoSkinShop.transform.position=new Vector3(kiriAtas.x+kakaoSkinShopX, kiriAtas.y+kakaoSkinShopY, -11);
		
		homeButton.transform.position=new Vector3(kiriAtas.x+homeButtonX, kiriAtas.y+homeButtonY, -11);

		descPanel.transform.position=new Vector3(kiriBawah.x, kiriBawah.y, -11);

		skinName.transform.position = new Vector3(tengah.x, skinName.transform.position.y, -11.5f);

		line.transform.position = new Vector3(tengah.x, line.transform.position.y, -11.5f);

		option.transform.position = new Vector3(kananAtas.x, kananAtas.y, -30f);
		
		if(!skinSelected)
		{
			headerSelected.SetActive(false);
			headerSelectedNoKorean.SetActive(false);
			headerSelectedPush.SetActive(false);
			headerList.SetActive(true);

			// Search mode is applied first, but a tab still marked selected overrides it in the
			// same frame, so the tabs must be cleared for search results to show.
			if(search) {
				panelAllSkin.SetActive(false);
				panelPopular.SetActive(false);
				panelFavorite.SetActive(false);
				searchPanel.SetActive(true);
				
				// Indexes 0 to 3 of loading are used, so the array needs four entries; search
				// leaves index 3 alone, and each tab leaves its own index (0, 1 or 2) alone.
				loading[0].SetActive(false);
				loading[1].SetActive(false);
				loading[2].SetActive(false);
			}
			
			if(btn_allSkin.selected)
			{
				panelAllSkin.SetActive(true);
				panelPopular.SetActive(false);
				panelFavorite.SetActive(false);
				searchPanel.SetActive(false);
				
				loading[1].SetActive(false);
				loading[2].SetActive(false);
				loading[3].SetActive(false);
			}
			
			else if(btn_popular.selected)
			{
				panelAllSkin.SetActive(false);
				panelPopular.SetActive(true);
				panelFavorite.SetActive(false);
				searchPanel.SetActive(false);
				
				loading[0].SetActive(false);
				loading[2].SetActive(false);
				loading[3].SetActive(false);
			}
			
			else if(btn_favorite.selected)
			{
				panelAllSkin.SetActive(false);
				panelPopular.SetActive(false);
				panelFavorite.SetActive(true);
				searchPanel.SetActive(false);
					
				loading[0].SetActive(false);
				loading[1].SetActive(false);
				loading[3].SetActive(false);
			}
		}
		
		else
		{
			// Opening a skin closes any quit prompt and hides every list panel; the detail headers
			// are turned on by SkinSelect, not here.
			wantToQuit = false;
			searchPanel.SetActive(false);
			headerList.SetActive(false);
			panelAllSkin.SetActive(false);
			panelPopular.SetActive(false);
			panelFavorite.SetActive(false);
		}
		
		// Escape steps back one level: from a skin to the list, or it closes the option menu,
		// search box or search results, and only when none of these is open does it ask to quit.
		// Leaving search results reselects the All Skin tab.
		if (Input.GetKeyDown(KeyCode.Escape))
			{
				if(skinSelected)
					skinSelected = false;

				else if(!skinSelected && !optionOpen && !searchOption && !search){
					wantToQuit = true;
				}

				if(optionOpen)
					optionOpen = false;

				if(searchOption)
					searchOption = false;

				if(search) {
					search = false;
					searchOption = false;

					btn_allSkin.selected = true;
				}
				
			}
		
		if(optionOpen)
			option.SetActive(true);
		else
			option.SetActive(false);
		
		if(wantToQuit)
			quit.SetActive(true);
		else
			quit.SetActive(false);
	}
	
	/// <summary>
	/// Only "push" also hides the other two headers and sets skinSelected; "korean" and every other
	/// value just activate one header.
	/// </summary>
	public void SkinSelect(string selSkin)
	{
		if(selSkin=="korean")
			headerSelectedNoKorean.SetActive(true);

		else if(selSkin=="push") {
			headerSelectedPush.SetActive(true);
			headerSelectedNoKorean.SetActive(false);
			headerSelected.SetActive(false);
			skinSelected = true;
		}

		else
			headerSelected.SetActive(true);
	}

	/// <summary>
	/// Sizes are fractions of the screen: for example, fontSize 5 on a screen 1080 pixels wide
	/// gives (int)(1080 * 0.05) = 54.
	/// </summary>
	void OnGUI () {
		// Make a text area that modifies the string.

		if(searchOption) {
			// Guiskin
			GUI.skin = guiskin;
			
			// Get Width
			float width = Screen.width;
			
			// Set Font size
			guiskin.textArea.fontSize = (int)(width * (fontSize/100));
			
			// Set content offset
			guiskin.textArea.contentOffset = new Vector2(width*(contentOffset/100), 1.77f);
			
			// Naming the control lets FocusControl below focus it once per opening; the search
			// drop button resets focused, so the next opening refocuses the box.
			GUI.SetNextControlName("textarea");
			searchText = GUI.TextArea (new Rect (0, Screen.height*0.11f, Screen.width*0.80f, Screen.height*0.08f), searchText);
			
			// Set the buttonto invisible
			if (GUI.Button (new Rect (Screen.width*0.80f, Screen.height*0.11f, Screen.width*0.20f, Screen.height*0.08f), string.Empty))
			{
				if(searchText != string.Empty) {
					// Stopping first leaves only one GetDataSearch running when the button is
					// pressed again.
					sistemManager.StopCoroutine("GetDataSearch");
					sistemManager.StartCoroutine("GetDataSearch");
					searchOption = false;
				}
				
				search = true;
				
				btn_allSkin.selected = false;
				btn_favorite.selected = false;
				btn_popular.selected = false;
			}

			TapToClose.SetActive(true);
			
			if(!focused) {
				GUI.FocusControl("textarea");
				focused = true;
			}
		}

		else {
			TapToClose.SetActive(false);
		}

		
	}
}
