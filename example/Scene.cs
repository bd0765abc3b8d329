// The scene that Unity would load, built in code: the objects, names, tags, components and wiring
// that the scripts expect. Every object starts active, as in a loaded scene; the art is a blank placeholder.
using UnityEngine;

public static class Scene {

	/// <summary>
	/// Base of the three list addresses below, which add a page name to it, so the skin server's
	/// routes must keep the same path.
	/// </summary>
	const string app = "http://themeshop.example/kakaocontent/app/";
	/// <summary>
	/// Shared by every sprite renderer and by the option and tab sprites; Make reads it when it is
	/// called, so it must be set before the first object with a sprite is made.
	/// </summary>
	static Sprite blank;

	public static void Load() {
		// Clear empties every object and coroutine, resets the input and GUI state and hasQuit, so
		// Load can run again for a fresh scene; anything made before this call would be thrown
		// away.
		Player.Clear();
		// A 1 x 1 rect inside a 1 x 1 texture, so Create gives a sprite rather than null; Show
		// prints only renderers whose sprite is set.
		blank = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100);

		GameObject mainCamera = Make("Main Camera", null);
		mainCamera.AddComponent<Camera>();
		GuiManager gui = mainCamera.AddComponent<GuiManager>();
		// GUISkin is not marked Serializable, so AddComponent leaves this field null and it has to
		// be filled here.
		gui.guiskin = new GUISkin();

		SystemManager sistem = Make("[SYSTEM]", null).AddComponent<SystemManager>();
		sistem.sortByDateURL = app + "sort-date.php";
		sistem.sortByDownloadURL = app + "sort-download.php";
		// The search term is appended after key=, the query parameter the skin server reads.
		sistem.searchURL = app + "search.php?key=";
		gui.sistemManager = sistem;

		gui.background = Make("background", null, true);
		gui.header = Make("[HEADER]", null, true);
		gui.kakaoSkinShop = Make("kakaoSkinShop", gui.header, true);
		gui.buttons = Make("buttons", gui.header);
		Option("btn_optionOpen", gui.buttons, gui, sistem);

		gui.headerList = Make("[HEADER LIST]", null);
		// One refresh text shared by all four lists.
		TextMesh release = Text("releaseToRefresh", gui.headerList);
		release.text = "Release to refresh";
		// The order matters: indexes 0 to 2 are also the three header tabs below, so tab i drives
		// list i, and index 3 is the search list.
		string[] panels = { "[PANEL ALL SKIN]", "[PANEL POPULAR]", "[PANEL FAVORITE]", "[PANEL SEARCH]" };
		ScrollManager[] scrolls = new ScrollManager[4];
		gui.loading = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			scrolls[i] = Make(panels[i], null).AddComponent<ScrollManager>();
			scrolls[i].sistem = sistem;
			scrolls[i].releaseToRefresh = release;
			scrolls[i].lastPost = Make("lastPost", scrolls[i].gameObject);
			// The same bar object becomes both the list's refresh bar and gui.loading[i], and it
			// sits under the header list rather than under the panel.
			scrolls[i].reFreshBar = gui.loading[i] = Make("reFreshBar", gui.headerList, true);
		}
		gui.panelAllSkin = sistem.panelAllSkin = scrolls[0].gameObject;
		gui.panelPopular = sistem.panelPopular = scrolls[1].gameObject;
		gui.panelFavorite = sistem.panelFavorite = scrolls[2].gameObject;
		gui.searchPanel = sistem.panelSearch = scrolls[3].gameObject;

		// btn_allSkins: the name under which ButtonHeaderManager logs the All Skin screen.
		string[] tabs = { "btn_allSkins", "btn_popular", "btn_favorite" };
		ButtonHeaderManager[] tab = new ButtonHeaderManager[3];
		for (int i = 0; i < 3; i++) {
			tab[i] = Button<ButtonHeaderManager>(tabs[i], gui.headerList);
			tab[i].sistem = sistem;
			tab[i].scrollManager = scrolls[i];
			tab[i].backgroundButton = Make("selected", tab[i].gameObject, true);
			tab[i].selectedSprite = tab[i].notSelectedSprite = blank;
		}
		// Each tab gets the other two: tab 0 gets 1 and 2, tab 1 gets 2 and 0, and tab 2 gets 0
		// and 1.
		for (int i = 0; i < 3; i++) {
			tab[i].otherButton1 = tab[(i + 1) % 3];
			tab[i].otherButton2 = tab[(i + 2) % 3];
		}
		// The All Skin tab starts selected, matching the list shown at start.
		tab[0].selected = true;
		gui.btn_allSkin = tab[0];
		gui.btn_popular = tab[1];
		gui.btn_favorite = tab[2];

		ButtonHeaderManager home;
		// home is reused as the out variable for all three detail headers, and each home button is
		// wired to its header before the next call.
		SelectedSkinManager latin = Detail<SelectedSkinManager>("[HEADER SELECTED]", "btn_home", sistem, false, out home);
		home.selectSkin = latin;
		gui.homeButton = home.gameObject;
		// The name and description texts and the line are made here for this header; GuiManager
		// keeps them as objects.
		latin.skinName = Text("skinName", latin.gameObject);
		latin.descText = Text("desc", latin.gameObject);
		gui.skinName = latin.skinName.gameObject;
		gui.descPanel = latin.descText.gameObject;
		gui.line = Make("line", latin.gameObject, true);
		gui.headerSelected = latin.gameObject;
		SelectedSkinManagerKorean korean = Detail<SelectedSkinManagerKorean>("[HEADER SELECTED KOREAN]", "btn_home_korean", sistem, true, out home);
		home.korean = korean;
		gui.headerSelectedNoKorean = korean.gameObject;
		SelectedSkinManagerPush push = Detail<SelectedSkinManagerPush>("[HEADER SELECTED PUSH]", "btn_home_push", sistem, true, out home);
		home.push = push;
		gui.headerSelectedPush = push.gameObject;

		// The [OPTION] object is itself an option button; the two drop buttons are its children,
		// so hiding it also hides them from Find.
		gui.option = Option("[OPTION]", null, gui, sistem).gameObject;
		Option("btn_dropContact", gui.option, gui, sistem);
		Option("btn_dropSearch", gui.option, gui, sistem);

		gui.TapToClose = Make("TapToClose", null, true);
		// The search button sits under the tap-to-close layer, so Find reaches it only while that
		// layer is active.
		gui.TapToClose.AddComponent<Button>().guiManager = gui;
		Option("SearchButton", gui.TapToClose, gui, sistem);

		gui.quit = Make("[QUIT]", null, true);
		Button<ButtonQuit>("btn_yes", gui.quit).guiManager = gui;
		Button<ButtonQuit>("btn_no", gui.quit).guiManager = gui;

		// Host's push command and the tests look this object up by the name PushHandler, so that
		// name must stay.
		PushHandler pushHandler = Make("PushHandler", null).AddComponent<PushHandler>();
		pushHandler.pushHeader = push;
		pushHandler.guiManager = gui;
		pushHandler.debugText = Text("debugText", pushHandler.gameObject);
	}

	// A detail header: its texts, loading spinner, PanelScroll, buttons two levels below it and home button.
	static T Detail<T>(string name, string homeName, SystemManager sistem, bool korean, out ButtonHeaderManager home) where T : Component, new() {
		GameObject header = Make(name, null);
		T manager = header.AddComponent<T>();
		// The three header types are filled by member name at run time, so each must have
		// authorText, releasedText, downloadText, loading, ssM, buttonFavourite and
		// buttonDownload; a missing or mistyped member throws only when Load runs.
		dynamic fields = manager;
		fields.authorText = Text("author", header);
		fields.releasedText = Text("released", header);
		fields.downloadText = Text("download", header);
		fields.loading = Make("loading", header, true);
		fields.ssM = Make("PanelScroll", header).AddComponent<ScrollSelectedManager>();
		// This reads back through the field set just above, so ssM has to be assigned first.
		fields.ssM.korean = korean;
		GameObject buttons = Make("buttons", header);
		fields.buttonFavourite = Button<ButtonSelectedManager>("btn_addFave", buttons);
		fields.buttonDownload = Button<ButtonSelectedManager>("btn_download", buttons);
		fields.buttonFavourite.sistem = sistem;
		fields.buttonDownload.sistem = sistem;
		// The home button is a direct child of the header, not of buttons.
		home = Button<ButtonHeaderManager>(homeName, header);
		home.sistem = sistem;
		return manager;
	}

	static ButtonOptionManager Option(string name, GameObject parent, GuiManager gui, SystemManager sistem) {
		ButtonOptionManager option = Button<ButtonOptionManager>(name, parent);
		option.guiManager = gui;
		option.sistem = sistem;
		// The pressed and released looks are the same blank sprite.
		option.spriteUp = option.spriteDown = blank;
		return option;
	}

	static T Button<T>(string name, GameObject parent) where T : Component, new() {
		// Buttons always carry a sprite renderer; texts made by Text never do.
		return Make(name, parent, true).AddComponent<T>();
	}

	static TextMesh Text(string name, GameObject parent) {
		return Make(name, parent).AddComponent<TextMesh>();
	}

	static GameObject Make(string name, GameObject parent, bool sprite = false) {
		// The constructor adds the object to the world list, so Find can see it at once; setting
		// transform.parent also adds it to the parent's children, which Show and Remove walk.
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		if (sprite)
			go.AddComponent<SpriteRenderer>().sprite = blank;
		return go;
	}
}
