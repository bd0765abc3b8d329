/*
 * Runs the favorite and download buttons of a skin detail view. Favorites live in the PlayerPrefs
 * key favoriteData as one string of IDs, each prefixed by '|'. The favorite button toggles the
 * value in url there and greys itself while it is present. The download button opens url and, the
 * first time a skin ID is seen in downloadedSkinID, records it and asks SystemManager to raise the
 * download count by one.
 */
using UnityEngine;

public class ButtonSelectedManager : MonoBehaviour {
	
	public string skinName;
	public string url;
	public SystemManager sistem;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		

	}
	
	void OnMouseUp() {
		
		if(gameObject.name == "btn_addFave")
		{
			if(!CekFavorite())
			{
				// New entries are prepended: with stored "|a" and url "b", the string becomes
				// "|b|a".
				PlayerPrefs.SetString("favoriteData", "|"+url+PlayerPrefs.GetString("favoriteData"));
				
				GoogleAnalytics.instance.LogScreen("Favourite :"+skinName);
			}
			
			else if(CekFavorite())
			{
				Unfavorited();

				RefreshFavorite();
			}
			
			CekFavoriteActive();
		}
			
		else if(gameObject.name == "btn_download")
		{
			Application.OpenURL(url);
			
			CekDownloaded();
		}
	}
	
	public void CekFavoriteActive()
	{
		if(CekFavorite() && gameObject.name == "btn_addFave")
		{
			gameObject.GetComponent<SpriteRenderer>().color = new Color(0.6f,0.6f,0.6f,1);
			
		}
		
		else
		{
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		}
	}
	
	public void Unfavorited()
	{
		string datanya = PlayerPrefs.GetString("favoriteData");
		
		// The leading separator makes the first split element empty, and it is dropped; every
		// element equal to url is dropped too, so duplicates all go.
		string[] arraynya = datanya.Split('|');
		
		string dataFix = string.Empty;
		
		foreach(string data in arraynya)
			if(data!=url && data!=string.Empty)
				dataFix+="|"+data;

		PlayerPrefs.SetString("favoriteData", dataFix);
	}
	
	private bool CekFavorite()
	{
		string datanya = PlayerPrefs.GetString("favoriteData");
		
		string[] arraynya = datanya.Split('|');
		
		bool ada = false;
		
		foreach(string data in arraynya)
			if(data==url)
				ada = true;
		
		return ada;
	}

	void RefreshFavorite()
	{
		if(sistem.imageFavoriteDone)
		{
			sistem.StartCoroutine("GetFavoriteImage");
		}
	}

	private void CekDownloaded()
	{
		string data = PlayerPrefs.GetString("downloadedSkinID");
		
		string[] datanya = data.Split('|');
		
		bool sdhOke = false;
		
		GameObject header = transform.parent.parent.gameObject;

		// The skin data comes from whichever detail manager sits on the grandparent object,
		// checked in order: standard, Korean, then push.
		DatabaseType skin = header.GetComponent<SelectedSkinManager>() ? header.GetComponent<SelectedSkinManager>().data : header.GetComponent<SelectedSkinManagerKorean>() ? header.GetComponent<SelectedSkinManagerKorean>().data : header.GetComponent<SelectedSkinManagerPush>().data;

		string skinID = skin.skinID;
			
		int total = skin.totalDownload;
		
		foreach(string id in datanya)
		{
			if(id==skinID)
			{
				sdhOke = true;
				break;
			}
		}
		
		if(!sdhOke)
		{
			PlayerPrefs.SetString("downloadedSkinID", "|"+skinID+data);
			sistem.UpdateDownload(skinID, total+1);
		}
	}
}
