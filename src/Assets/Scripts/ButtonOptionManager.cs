/*
 * Handles the option-menu and search buttons by their object names. Hovering swaps to spriteDown
 * and leaving swaps back to spriteUp. Releasing a button opens the contact mail link, opens the
 * search box, runs a search through SystemManager, or opens the option menu. Each action works by
 * setting GuiManager flags that GuiManager's Update and OnGUI act on.
 */
using UnityEngine;

public class ButtonOptionManager : MonoBehaviour {

	public SystemManager sistem;

	public GuiManager guiManager;
	
	public Sprite spriteDown;
	public Sprite spriteUp;
	
	private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	}
	
	void OnMouseEnter() {
		if(name == "[OPTION]"){ }
		else if(name!="btn_optionOpen" && name!="SEARCH")
			spriteRenderer.sprite = spriteDown;
	}

	void OnMouseDown() {
		if(name == "[OPTION]")
			guiManager.optionOpen = false;
	}
	
	void OnMouseExit() {
		
		if(name == "[OPTION]" || name=="SEARCH"){ }
		
		else
			spriteRenderer.sprite = spriteUp;
		
	}
	
	void OnMouseUp() {
		
		if(name == "btn_dropContact") {
			spriteRenderer.sprite = spriteUp;
			Application.OpenURL("mailto:support@skins.example");
			guiManager.optionOpen = false;
		}
		
		else if(name == "btn_dropSearch") {
			guiManager.searchText = string.Empty;
			guiManager.searchOption = true;
			spriteRenderer.sprite = spriteUp;
			guiManager.optionOpen = false;
			guiManager.focused = false;
		}

		else if(name == "SearchButton") {
			// An empty query starts no request, but search mode is still entered and all three
			// list tabs are deselected, so the search panel shows.
			if(guiManager.searchText != string.Empty) {
				sistem.StartCoroutine("GetDataSearch");
				guiManager.searchOption = false;
			}

			guiManager.search = true;
			guiManager.btn_allSkin.selected = false;
			guiManager.btn_favorite.selected = false;
			guiManager.btn_popular.selected = false;
			
		}

		else if(name == "btn_optionOpen")
		{
			guiManager.searchOption = false;
			guiManager.optionOpen = true;
		}

	}
}
