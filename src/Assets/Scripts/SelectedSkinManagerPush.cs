/*
 * Works like the Korean detail header but can also fetch its own record: StartGetData requests a
 * single record from the server by key, parses the reply into data and calls SetData. gotData then
 * lets Update start LoadImageSample, which downloads the numbered sample images into PanelScroll
 * and advances the scroll limit in ssM. The spinner turns while start is true. It is hidden when
 * loading ends, or 5 seconds into loading once a sample has appeared.
 */
using UnityEngine;
using System.Collections;

public class SelectedSkinManagerPush : MonoBehaviour {
	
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

	public bool gotData;

	private string[] datas;
	
	// Use this for initialization
	void Start () {
		getData = false;
		start = false;
	}

	public void StartGetData(string datastring) {
		StartCoroutine(GetData(datastring));
	}

	IEnumerator GetData(string datastring) {
		WWW request = new WWW("http://themeshop.example/kakaocontent/app/search2.php?key=" + datastring);
		yield return request;
		
		Debug.Log(request.text);
		// The reply is pipe-separated with the same ten-field layout that InputData in
		// SystemManager reads: field 0 is skipped and fields 1 to 9 fill the record. A shorter
		// reply leaves data unchanged and nothing starts.
		datas = request.text.Split('|');
		if(datas.Length < 10)
			yield break;
		data.skinID = datas[1];
		data.skinName = datas[2];
		int result;
		// Parsed as an int and widened into the long releaseDate; an unparsable value gives 0.
		int.TryParse(datas[3], out result);
		data.releaseDate = result;
		data.author = datas[4];
		data.skinDesc = datas[5];

		int.TryParse(datas[6], out data.totalDownload);
		data.market = datas[7];

		int.TryParse(datas[8], out data.totalImage);

		data.dateRelese = datas[9];

		SetData(data);
		gotData = true;
		getData = false;
		start = true;
	}

	// Update is called once per frame
	void Update () {
		
		if (gameObject.activeSelf && !getData && start && gotData) {
			// Starting by name lets SetData stop a running load with StopCoroutine(string).
			StartCoroutine("LoadImageSample");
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
		
		// Stops a sample load still running for the previous record before the fields are
		// replaced.
		StopCoroutine("LoadImageSample");
		ssM.posisiAkhir = 0;
		
		data = dataFromArray;
		authorText.text = ": " + data.author;
		releasedText.text = ": " + data.dateRelese;
		downloadText.text = "Download : " + data.totalDownload;
		buttonFavourite.url = data.skinID;
		buttonFavourite.skinName = data.skinName;
		buttonDownload.url = "market://details?id=" + data.market;
		
		start = true;
	}
	
	IEnumerator LoadImageSample() {
		for (int i = 1; i <= data.totalImage; i ++) {
			
			string url = "http://themeshop.example/kakaocontent/login/image/" + data.skinID + "_sample" + i + ".png";               
			
			WWW loadURL = new WWW(url);
			
			yield return loadURL;
			
			Texture2D texture = loadURL.texture;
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
				// x = -0.7 + 4i - 1, so samples are 4 units apart: 2.3 for the first and 6.3 for
				// the second.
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
