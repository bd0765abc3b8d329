/*
 * Shows the detail header for a skin chosen from a list. SetData fills the author, release and
 * download labels and the two buttons from a DatabaseType record, then sets start so that the next
 * Update launches LoadImageSample. That coroutine downloads each numbered sample image in turn and
 * places it as a sprite in the PanelScroll child, moving the scroll limit in ssM along with it.
 * While start is true a loading spinner turns. It hides when the samples finish, or 5 seconds into
 * loading once at least one sample has been shown.
 */
using UnityEngine;
using System.Collections;

public class SelectedSkinManagerKorean : MonoBehaviour {
	
	public DatabaseType data;
	public TextMesh authorText;
	public TextMesh releasedText;
	public TextMesh downloadText;
	
	public ButtonSelectedManager buttonDownload;
	public ButtonSelectedManager buttonFavourite;
	
	public GameObject loading;

	public System.Collections.Generic.List<Sprite> imageSample;
	
	public bool getData;
	
	public bool start;
	
	public ScrollSelectedManager ssM;

	public float loadingTime;

	public bool one;
	
	// Use this for initialization
	void Start () {
		getData = false;
		start = false;
	}

	// Update is called once per frame
	void Update () {

		// getData latches right after launching, so the coroutine starts once per SetData call.
		if (gameObject.activeSelf && !getData && start) {
			StartCoroutine(LoadImageSample());
			getData = true;
		}

		if (start) {
			loading.SetActive(true);
			loading.transform.Rotate(0, 0, -5);
			loadingTime += Time.deltaTime;
			
		}
		else {
			loadingTime = 0;
			loading.SetActive(false);
		}
		
		if(one && loadingTime > 5) {
			start = false;
		}
	}
	
	public void SetData(DatabaseType dataFromArray) {

		try{
			imageSample.Clear();
		}
		catch{}
		
		ssM.posisiAkhir = 0;
		
		data = dataFromArray;
		authorText.text = ": " + data.author;
		releasedText.text = ": " + data.dateRelese;
		downloadText.text = "Download : " + data.totalDownload;
		buttonFavourite.url = data.skinID;
		buttonFavourite.skinName = data.skinName;
		buttonDownload.url = "market://details?id=" + data.market;
		
		start = true;
		getData = false;
	}
	
	IEnumerator LoadImageSample() {
		for (int i = 1; i <= data.totalImage; i ++) {
			
			string url = "http://themeshop.example/kakaocontent/login/image/" + data.skinID + "_sample" + i + ".png";               
			
			WWW loadURL = new WWW(url);
			
			yield return loadURL;
			
			Texture2D texture = loadURL.texture;
			// Crops from the bottom-left corner to at most 186 by 310 pixels, with the pivot
			// centred and 70 pixels per unit.
			Sprite newSprite = Sprite.Create(texture, new Rect(0,0,Mathf.Min(186, texture.width),Mathf.Min(310, texture.height)), new Vector2(0.5f, 0.5f), 70);
			newSprite.name = data.skinID + "_sample" + i;
			if (!imageSample.Contains(newSprite)) {
				
				imageSample.Add(newSprite);
				GameObject go = new GameObject(data.skinID);
				go.transform.parent = transform.FindChild("PanelScroll");
				go.AddComponent<SpriteRenderer>();
				go.GetComponent<SpriteRenderer>().sprite = newSprite;
				go.AddComponent<SkinListManager>();
				go.transform.localScale = new Vector3(1.31f, 1.31f, 1.31f);
				// Samples sit 4 units apart: x is 2.3 for i = 1 (-0.7 + 3) and 6.3 for i = 2, and
				// the last x becomes the scroll limit in ssM.
				go.transform.localPosition = new Vector3(-0.7f + (4 * i - 1), 0.05f, -12);
				ssM.posisiAkhir = -0.7f + (4 * i - 1);
				go.tag = "Sample";
				go.name = data.skinID + "_sample" + i;
				one = true;
			}
		}
		
		start = false;
		getData = false;
		
		StopCoroutine("LoadImageSample");
		
	}
}
