/*
 * Shows the detail view for one skin. SetData fills the text fields and button targets from a
 * DatabaseType and sets start. That makes Update launch LoadImageSample once and spin the loading
 * icon. The coroutine downloads samples 1 to totalImage in turn, places each as a sprite under
 * PanelScroll and moves the strip's end limit. ButtonHeaderManager resets these flags to return
 * the view to idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectedSkinManager : MonoBehaviour {

	public DatabaseType data;
	public TextMesh skinName;
	public TextMesh authorText;
	public TextMesh releasedText;
	public TextMesh downloadText;
	public TextMesh descText;
	
	public ButtonSelectedManager buttonDownload;
	public ButtonSelectedManager buttonFavourite;
	
	public GameObject loading;
	
	public List<Sprite> imageSample;
	public bool getData;
	public bool start;
	
	public ScrollSelectedManager ssM;

	public float loadingTime;
	
	public bool one;
	
	// Use this for initialization
	void Start () {
		GoogleAnalytics.instance.LogScreen("View : "+data.skinName);
		getData = false;
		start = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(gameObject.activeSelf && !getData && start)
		{
			StartCoroutine(LoadImageSample());
			getData = true;
		}

		if(start) {
			loadingTime += Time.deltaTime;
			loading.SetActive(true);
			loading.transform.Rotate(0, 0, -5);
		}
		
		else {
			loadingTime = 0;
			loading.SetActive(false);
		}

		// Once a sample has appeared, the spinner stops after 5 seconds, even while later images
		// are still loading.
		if(one && loadingTime > 5)
			start = false;
	}
	
	public void SetData(DatabaseType dataFromArray) {
		
		try{imageSample.Clear();}
		catch{}

		// Zeroing the end limit makes ScrollSelectedManager hold the strip at rest until the first
		// new sample arrives.
		ssM.posisiAkhir = 0;

		data = dataFromArray;
		
		skinName.text = data.skinName;
		
			authorText.text = ": "+data.author;
		
		releasedText.text = ": "+data.dateRelese;
		
		downloadText.text = "Download : "+data.totalDownload;
		
		buttonFavourite.url = data.skinID;
		
		buttonFavourite.skinName = data.skinName;
		
		descText.text = data.skinDesc;
		
		buttonDownload.url = "market://details?id="+data.market;

		start = true;
		getData = false;
	}
	
	IEnumerator LoadImageSample() {
		
		int i = 1;
		
		while(i<=data.totalImage)
		{
			string url = "http://skins.example/kakaocontent/login/image/"+data.skinID+"_sample"+i+".png";

			WWW loadURL = new WWW(url);
			
			yield return loadURL;
			
			Texture2D texture = loadURL.texture;
			// The sprite uses at most the bottom-left 186 by 310 pixels of the texture, at 70
			// pixels per unit.
			Sprite newSprite = Sprite.Create(texture, new Rect(0,0 ,Mathf.Min(186, texture.width),Mathf.Min(310, texture.height) ) , new Vector2(0.5f,0.5f), 70);

			newSprite.name = data.skinID+"_sample"+i;

			if(!imageSample.Contains(newSprite))
			{
				imageSample.Add(newSprite);

				GameObject go = new GameObject(data.skinID);
					
				go.transform.parent = transform.FindChild("PanelScroll");
				
				go.AddComponent<SpriteRenderer>();
				go.GetComponent<SpriteRenderer>().sprite = newSprite;
				go.AddComponent<SkinListManager>();
					
				// Samples are 3.05 units apart (sample 1 at 1.35, sample 2 at 4.4), and the latest
				// x becomes the scroll limit.
				go.transform.localPosition = new Vector3(-0.7f + ((3.05f * i) - 1), 0.05f, -12);
					
				ssM.posisiAkhir = (-0.7f + ((3.05f * i) - 1));

				go.tag = "Sample"; 

				go.name = data.skinID+"_sample"+i;

				one = true;
			}
			
			i++;
		}

		start = false;
		getData = false;

		StopCoroutine("LoadImageSample");
	}
}
