/*
 * Loads the skin catalogue and builds the thumbnail grids. Start fetches the date-sorted and
 * download-sorted lists, and InputData parses each pipe-separated reply into DatabaseType records.
 * The image coroutines download thumbnails for the first initialAllSkin or initialPopular records,
 * 15 more each time SetInitial raises the limit. SpawnImage places each sprite in a three-column
 * grid under its panel and tags it with the list name so SkinListManager and DeleteObject can find
 * it. Favorites come from PlayerPrefs and search results from searchURL, both reusing any sprite
 * already downloaded before fetching a new one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// One catalogue record, filled from ten consecutive pipe-separated fields; releaseDate is numeric
/// while dateRelese holds the text shown in the detail header.
/// </summary>
[System.Serializable]
public class DatabaseType {
	public string skinID;
	public string skinName;
	public long releaseDate;
	public string author;
	public string skinDesc;
	public int totalDownload;
	public string market;
	public int totalImage;
	public string dateRelese;
}

public class SystemManager : MonoBehaviour {
	
	[HideInInspector]
	public int coloumnAllSkin = 1;
	[HideInInspector]
	public int rowAllSkin = 1;
	
	[HideInInspector]
	public int coloumnPopular = 1;
	[HideInInspector]
	public int rowPopular = 1;
	
	[HideInInspector]
	public int coloumnFavorite = 1;
	[HideInInspector]
	public int rowFavorite = 1;
	
	[HideInInspector]
	public int coloumnSearch = 1;
	[HideInInspector]
	public int rowSearch = 1;
	
	public string sortByDateURL;
	
	public string sortByDownloadURL;
	
	public string searchURL;
	
	public GameObject panelAllSkin;
	public GameObject panelPopular;
	public GameObject panelFavorite;
	public GameObject panelSearch;
	
	public bool allSkinLoaded = false;
	public bool popularLoaded = false;
	public List<DatabaseType> dataAllSkin;
	public List<DatabaseType> dataPopular;
	public List<DatabaseType> dataSearch;
	public List<DatabaseType> dataFavorite;
	
	public bool imageAllSkinDone = true;
	public bool imagePopularDone = true;
	public bool imageFavoriteDone = true;

	public bool imageSearchDone = true;
	
	public List<Sprite> imagesAllSkin;
	public List<Sprite> imagesPopular;
	public List<Sprite> imagesFavorite;
	[HideInInspector]
	public List<Sprite> imagesSearch;
	
	/// <summary>
	/// Number of thumbnails each grid tries to load; Update clamps it to the list size and
	/// SetInitial adds 15.
	/// </summary>
	public float initialAllSkin = 15;
	public float initialPopular = 15;
	
	[HideInInspector]
	public float posisiPalingBawah;

	public List<GameObject> allSkinGameObject;
	
	// Use this for initialization
	void Start () {
		GoogleAnalytics.instance.LogScreen("All Skin");
		StartCoroutine(GetAllSkinDatabase());

		StartCoroutine(GetPopularDatabase());
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Marks the grid finished once a sprite exists for every record, which also lets
		// SetInitial request the next batch.
		if(allSkinLoaded && imagesAllSkin.ToArray().Length >= dataAllSkin.ToArray().Length) {
			imageAllSkinDone = true;
			StopCoroutine("GetAllSkinImage");
		}
		
		if(popularLoaded && imagesPopular.ToArray().Length >= dataPopular.ToArray().Length) {
			imagePopularDone = true;
			StopCoroutine("GetPopularImage");
		}
		
		if(initialAllSkin >= dataAllSkin.ToArray().Length && allSkinLoaded) {
			initialAllSkin = dataAllSkin.ToArray().Length;
		}

		if(initialPopular >= dataPopular.ToArray().Length && popularLoaded) {
			initialPopular = dataPopular.ToArray().Length;
		}
		
	}
	
	IEnumerator GetAllSkinDatabase() {
		allSkinLoaded = false;
		imageAllSkinDone = false;
		WWW loadUrl = new WWW(sortByDateURL);
		yield return loadUrl;
		
		string[] data = loadUrl.text.Split('|');

		InputData(dataAllSkin, data);
		
		// An empty parse restarts this coroutine, so it retries until the server returns at least
		// one record.
		if(dataAllSkin.ToArray().Length > 0) {
			allSkinLoaded = true;
			StartCoroutine("GetAllSkinImage");
			StopCoroutine("GetAllSkinDatabase");
		}
		else {
			StartCoroutine("GetAllSkinDatabase");
		}
	}
	
	IEnumerator GetAllSkinImage() {
		imageAllSkinDone = false;
		// An index already in imagesAllSkin is skipped, and an index past its end throws and
		// counts as missing, so each call resumes after the sprites already loaded.
		for(int i = 0; i < initialAllSkin; i ++) {
			bool exist = false;
			try {
				if(imagesAllSkin[i]) {
					exist = true;
				}
			}
			catch {
				exist = false;
			}
			if(!exist && imagesAllSkin.ToArray().Length < dataAllSkin.ToArray().Length) {
				string imageUrl = "http://themeshop.example/kakaocontent/login/image/";
				
				WWW loadUrl = new WWW(imageUrl + dataAllSkin[i].skinID + "_main.png");
				
				yield return loadUrl;
				
				Texture2D texture = loadUrl.texture;
				// Crops from the bottom-left corner to at most 164 by 310 pixels, with the pivot
				// centred and 87 pixels per unit.
				Sprite image = Sprite.Create(texture, new Rect(0,0,Mathf.Min(164, texture.width),Mathf.Min(310, texture.height)), new Vector2(0.5f, 0.5f), 87);
				image.name = dataAllSkin[i].skinID;
				imagesAllSkin.Add(image);
				SpawnImage(panelAllSkin, image, "AllSkin", i);
				
			}
		}
		imageAllSkinDone = true;
	}

	IEnumerator RefreshAllSkin() {

		if(allSkinLoaded) {
			StopCoroutine("GetAllSkinImage");

			// Resets the panel's lowest point before the old tiles are destroyed and the list is
			// fetched again from the start.
			panelAllSkin.GetComponent<ScrollManager>().SetPalingBawah(0);
			
			imagesAllSkin.Clear();
			dataAllSkin.Clear();
			DeleteObject("AllSkin");
			
			allSkinLoaded = false;
			initialAllSkin = 15;
			WWW loadUrl = new WWW(sortByDateURL);
			yield return loadUrl;
			
			string[] data = loadUrl.text.Split('|');
			
			InputData(dataAllSkin, data);
			
			if(dataAllSkin.ToArray().Length > 0) {
				allSkinLoaded = true;
				StartCoroutine("GetAllSkinImage");
				StopCoroutine("RefreshAllSkin");
			}
			else {
				// On an empty reply control passes to GetAllSkinDatabase, which keeps retrying.
				StartCoroutine("GetAllSkinDatabase");
			}
		}

	}
	
	IEnumerator GetPopularDatabase() {
		popularLoaded = false;
		imagePopularDone = false;
		WWW loadUrl = new WWW(sortByDownloadURL);
		yield return loadUrl;
		
		string[] data = loadUrl.text.Split('|');

		InputData(dataPopular, data);
		
		if(dataPopular.ToArray().Length > 0) {
			popularLoaded = true;
			StartCoroutine("GetPopularImage");
			StopCoroutine("GetPopularDatabase");
		}
		else {
			StartCoroutine("GetPopularDatabase");
		}
	}
	
	IEnumerator GetPopularImage() {
		imagePopularDone = false;
		for(int i = 0; i < initialPopular; i ++) {
			bool exist = false;
			try {
				if(imagesPopular[i]) {
					exist = true;
				}
			}
			catch {
				exist = false;
			}
			if(!exist && imagesPopular.ToArray().Length < dataPopular.ToArray().Length) {
				string imageUrl = "http://themeshop.example/kakaocontent/login/image/";
				
				WWW loadUrl = new WWW(imageUrl + dataPopular[i].skinID + "_main.png");
				
				yield return loadUrl;

				Texture2D texture = loadUrl.texture;
				Sprite image = Sprite.Create(texture, new Rect(0,0,Mathf.Min(164, texture.width),Mathf.Min(310, texture.height)), new Vector2(0.5f, 0.5f), 87);
				image.name = dataPopular[i].skinID;
				imagesPopular.Add(image);
				SpawnImage(panelPopular, image, "Popular", i);
			}
		}
		imagePopularDone = true;
	}

	IEnumerator RefreshPopular() {
		
		if(popularLoaded) {
			panelPopular.GetComponent<ScrollManager>().SetPalingBawah(0);
			
			StopCoroutine("GetPopularImage");
			
			imagesPopular.Clear();
			dataPopular.Clear();
			DeleteObject("Popular");
			popularLoaded = false;
			initialPopular = 15;
			WWW loadUrl = new WWW(sortByDownloadURL);
			yield return loadUrl;
			
			string[] data = loadUrl.text.Split('|');
			
			InputData(dataPopular, data);
			
			if(dataPopular.ToArray().Length > 0) {
				popularLoaded = true;
				StartCoroutine("GetPopularImage");
				StopCoroutine("RefreshPopular");
			}
			else {
				StartCoroutine("GetPopularDatabase");
			}
		}
		
	}
	
	string skinId;
	int totalDownload;
	
	public void UpdateDownload(string id, int downloadCount) {
		skinId = id;
		totalDownload = downloadCount;
		// The coroutine builds its URL before its first yield, so the values stored just above are
		// read at once.
		StartCoroutine("UpdateDownloadCount");
	}
	
	IEnumerator UpdateDownloadCount() {
		string url = "http://themeshop.example/kakaocontent/app/change-download.php?id=" + skinId + "&download=" + totalDownload;
		WWW loadUrl = new WWW(url);
		yield return loadUrl;
	}
	
	IEnumerator GetFavoriteImage() {
		
		// Waits, polling every 0.1 s, until the favorite panel is shown.
		while(!panelFavorite.activeSelf) {
			yield return new WaitForSeconds(0.1f);
		}
		
		DeleteObject("Favorite");
		
		string favoriteText = PlayerPrefs.GetString("favoriteData");
		
		// Favorite IDs are stored pipe-separated, so empty entries from leading or trailing
		// separators are skipped below.
		string[] favoriteData = favoriteText.Split('|');
		
		int count = 0;
		
		imageFavoriteDone = false;
		
		foreach(string id in favoriteData) {
			if(id != string.Empty) {
				
				Sprite imageFromExisting = null;
				
				if(!imageFromExisting) {
					imageFromExisting = SearchImage(id);
				}
				
				if(!imageFromExisting) {
					string imageUrl = "http://themeshop.example/kakaocontent/login/image/";
					
					WWW loadUrl = new WWW(imageUrl + id + "_main.png");
					
					yield return loadUrl;
					
					Texture2D texture = loadUrl.texture;
					imageFromExisting = Sprite.Create(texture, new Rect(0,0,Mathf.Min(164, texture.width),Mathf.Min(310, texture.height)), new Vector2(0.5f, 0.5f), 87);
					imageFromExisting.name = id;
				}
				
				if(imageFromExisting) {
					imagesFavorite.Add(imageFromExisting);

					// The record is added only when the full list has loaded and contains the ID,
					// and only once.
					if(allSkinLoaded) {
						foreach(DatabaseType data in dataAllSkin) {
							if(data.skinID == id) {
								if(!dataFavorite.Contains(data)) {
									dataFavorite.Add(data);
								}
								break;
							}
						}
					}
					SpawnImage(panelFavorite, imageFromExisting, "Favorite", count);
				// count advances only for spawned tiles, so the grid has no gaps.
				count ++;
				}
			}
		}
		
		imageFavoriteDone = true;
	}

	IEnumerator GetDataSearch() {
		string sText = GameObject.Find("Main Camera").GetComponent<GuiManager>().searchText;
		
		// Spaces in the query become % before it is appended to searchURL.
		string searchText = sText.Replace(" ", "%");

		int count = 0;

		imageSearchDone = false;
		
		while(!panelSearch.activeSelf) {
			yield return new WaitForSeconds(0.5f);
		}
		
		DeleteObject("Search");
		
		
		dataSearch.Clear();
		WWW loadUrl = new WWW(searchURL + searchText);
			
		yield return loadUrl;
		
		string[] data = loadUrl.text.Split('|');
		
		InputData(dataSearch, data);


		foreach (DatabaseType dt in dataSearch) {
			
			Sprite imageFromExisting = null;
			
			if(!imageFromExisting) {
				imageFromExisting = SearchImage(dt.skinID);
			}
			
			if(!imageFromExisting) {
				string imageUrl = "http://themeshop.example/kakaocontent/login/image/";
				
				WWW loadUrl2 = new WWW(imageUrl + dt.skinID + "_main.png");
				
				yield return loadUrl2;
				
				Texture2D texture = loadUrl2.texture;
				imageFromExisting = Sprite.Create(texture, new Rect(0,0,Mathf.Min(164, texture.width),Mathf.Min(310, texture.height)), new Vector2(0.5f, 0.5f), 87);
				imageFromExisting.name = dt.skinID;
			}
			
			if(imageFromExisting) {
				imagesSearch.Add(imageFromExisting);
				SpawnImage(panelSearch, imageFromExisting, "Search", count);
				count ++;
			}
		}

		imageSearchDone = true;
	}
	
	/// <summary>
	/// Checks favorites, then the full list, then popular. Within a list the last sprite with the
	/// matching name wins, and null means the image must be downloaded.
	/// </summary>
	Sprite SearchImage(string imageName) {
		Sprite imageFromExisting = null;
		if(!imageFromExisting) {
			foreach(Sprite image in imagesFavorite) {
				if(image.name == imageName) {
					imageFromExisting = image;
				}
			}
		}

		if(!imageFromExisting) {
			foreach(Sprite image in imagesAllSkin) {
				if(image.name == imageName) {
					imageFromExisting = image;
				}
			}
		}

		if(!imageFromExisting) {
			foreach(Sprite image in imagesPopular) {
				if(image.name == imageName) {
					imageFromExisting = image;
				}
			}
		}
		return imageFromExisting;
	}
	
	/// <summary>
	/// Called with a panel's name; another 15 thumbnails are requested only when the previous batch
	/// has finished.
	/// </summary>
	public void SetInitial(string name) {
		if(name == "[PANEL ALL SKIN]" && imageAllSkinDone) {
			initialAllSkin += 15;
			StartCoroutine("GetAllSkinImage");
		}
		else if(name == "[PANEL POPULAR]" && imagePopularDone) {
			initialPopular += 15;
			StartCoroutine("GetPopularImage");
		}
	}
	
	public void DeleteObject(string nameTag) {
		// FindGameObjectsWithTag returns only active objects, so tiles under a hidden panel are
		// not destroyed.
		GameObject[] deleteThis = GameObject.FindGameObjectsWithTag(nameTag);
		foreach(GameObject obj in deleteThis) {
			Destroy(obj);
		}
	}
	
	void SpawnImage(GameObject parent, Sprite image, string nameTag, int number) {
		GameObject go = new GameObject(image.name);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<SkinListManager>();
		go.AddComponent<BoxCollider2D>();
		go.GetComponent<SpriteRenderer>().sprite = image;
		// The 1.8 by 3.5 collider is what gives SkinListManager its OnMouseDown and OnMouseUp
		// events.
		go.GetComponent<BoxCollider2D>().size = new Vector2(1.8f, 3.5f);
		
		go.transform.parent = parent.transform;
		
		go.tag = nameTag;
		
		// Grid slot: the column gives an x of -1.98, 0 or 1.98, and each row steps 3.67 down from
		// -2.95. Number 4 is column 1, row 1, at (0, -6.62).
		go.transform.localPosition = new Vector3(-1.98f + 1.98f * GetColoumn(number), -2.95f + -3.67f * GetRow(number), -5);
		
		parent.GetComponent<ScrollManager>().SetPalingBawah(go.transform.localPosition.y);
	}
	
	/// <summary>
	/// Cycles count through 1, 2, 3 and returns count - 1, which equals number % 3 for non-negative
	/// input; 4 gives 1.
	/// </summary>
	int GetColoumn (int number) {
		int count = 0;
		for(int i = 0; i < number + 1; i ++) {
			count ++;
			if(count > 3) {
				count = 1;
			}
		}
		return count - 1;
	}
	
	/// <summary>
	/// Starts a new row after every third step, giving number / 3; 2 gives 0 and 3 gives 1.
	/// </summary>
	int GetRow (int number) {
		int row = 0;
		int count = 1;
		for(int j = 0; j < number; j ++) {
			if(count > 2) {
				row ++;
				count = 1;
			}
			else {
				count ++;
			}
		}
		return row;
	}
	
	void InputData(List<DatabaseType> arrayBase, string[] data) {
		
		// Each record takes ten fields with field 0 skipped. A reply split into 21 parts yields
		// two records, from indexes 1-9 and 11-19, and the remainder is ignored.
		int totalData = Mathf.FloorToInt(data.Length / 10);
		
		for (int i = 0; i < totalData; i ++) {
			DatabaseType dt = new DatabaseType();
			
			dt.skinID = data[1 + (10 * i)];
			dt.skinName = data[2 + (10 * i)];

			// An unparsable number leaves 0 in the field.
			long.TryParse(data[3 + (10 * i)], out dt.releaseDate);

			dt.author = data[4 + (10 * i)];
			dt.skinDesc = data[5 + (10 * i)];

			int.TryParse(data[6 + (10 * i)], out dt.totalDownload);

			dt.market = data[7 + (10 * i)];

			int.TryParse(data[8 + (10 * i)], out dt.totalImage);

			dt.dateRelese = data[9 + (10 * i)];

			if(!arrayBase.Contains(dt)) {
				arrayBase.Add(dt);
			}
		}
		
	}
}
