/*
 * Adds vertical drag scrolling, pull-to-refresh and a load-more trigger to one list panel. Update
 * follows the pointer while it is held, keeps drifting after release, and eases the panel toward a
 * target Y that is clamped between a top rest of 5 and a bottom limit taken from palingBawah. The
 * object's name picks which SystemManager flags drive the spinner and which coroutine refreshes
 * the list. SetPalingBawah moves the bottom marker and counts its calls in groups of 16.
 */
using UnityEngine;

public class ScrollManager : MonoBehaviour {

	public SystemManager sistem;

	private float targetPosisiY = 5;
	private float targetPosisiYPlus = 5;
	
	private Vector3 posisiMouseAwal;
	private float jarak;
	
	private Camera mainCamera;
	
	public float palingBawah;
	
	public TextMesh releaseToRefresh;
	public GameObject reFreshBar;

	public bool first;

	public int count;

	public GameObject lastPost;//bawah

	public float mouseY;
	public float mouseYnow;
	public bool readyToRefresh;

	int number = 1;

	private float scrollSpeed;
	private Vector3 bottom;
	private float plusBawah;

	// Use this for initialization
	void Start () {

		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {

		lastPost.transform.localPosition = new Vector3(0,palingBawah,0);

		bottom = mainCamera.ScreenToWorldPoint(new Vector3(0,0,0));

		float tinggi = Screen.height;
		float lebar = Screen.width;

		// The height-to-width ratio, formatted to two decimals, picks a scale and a bottom margin;
		// for example, 1920 by 1080 gives "1.78", so the margin is 0.7 minus 1.1 per count. Other
		// ratios keep the last values.
		if((tinggi/lebar).ToString("F2") == "1.67")
		{
			transform.localScale = new Vector3(1f,1f,1f);
			plusBawah = 1.9f;
		}
		else if((tinggi/lebar).ToString("F2") == "1.50")
		{
			transform.localScale = new Vector3(1.1f,1.1f,1.1f);
			plusBawah = 3.9f + (1.89f * count);				
		}
		else if((tinggi/lebar).ToString("F2") == "1.78")
		{
			transform.localScale = new Vector3(0.94f,0.94f,0.94f);
			plusBawah = 0.7f - (1.1f * count);				
		}
		else if((tinggi/lebar).ToString("F2") == "1.71")
		{
			transform.localScale = new Vector3(0.98f,0.98f,0.98f);
			plusBawah = 1.5f - (0.35f * count);				
		}
		else if((tinggi/lebar).ToString("F2") == "1.60")
		{
			transform.localScale = new Vector3(1.04f,1.04f,1.04f);
			plusBawah = 2.7f + (0.73f * count);				
		}
		
		if(first && targetPosisiY!=5)
			targetPosisiY = 5f;

		// The refresh label becomes more opaque as the panel is pulled below 4.5: at Y 4 the alpha
		// is 0.5, and at 3.5 it is fully opaque.
		float lebih = 4.5f - transform.position.y;
		
		releaseToRefresh.color = new Color(releaseToRefresh.color.r,releaseToRefresh.color.g,releaseToRefresh.color.b,lebih);
		
		if(Input.GetMouseButtonDown(0))// Ketika pertama kali di klik
		{
			first = false;

			posisiMouseAwal = mainCamera.ScreenToWorldPoint(Input.mousePosition);//Mengubah ke World Point
			
			jarak = posisiMouseAwal.y - transform.position.y;
		}
		
		if(Input.GetMouseButton(0))// Ketika tombol mouse ditekan
		{
			scrollSpeed = 0.9f;
			
			Vector3 posisiMouse = mainCamera.ScreenToWorldPoint(Input.mousePosition);//Mengubah ke World Point
			
			targetPosisiY = posisiMouse.y - jarak;
			
		}
		
		if(Input.GetMouseButtonUp(0))
			scrollSpeed = 0.3f;
		
		if(Input.GetMouseButtonDown(0))
		{
			mouseY = Input.mousePosition.y ;
		}

		if(Input.GetMouseButton(0)) {
			mouseYnow = Input.mousePosition.y;
		}
		
		// mouseY trails mouseYnow, so their difference is the recent drag speed; after release it
		// keeps being added to the target, giving momentum that fades as mouseY catches up.
		mouseY = Mathf.Lerp(mouseY, mouseYnow, 0.3f);

		float hasil = mouseYnow - mouseY;

		if(!Input.GetMouseButton(0))
		{
			targetPosisiY += hasil/50;
		}

		// scrollSpeed is 0.9 while dragging and 0.3 after release, so the panel tracks the finger
		// closely but settles softly.
		targetPosisiYPlus = Mathf.Lerp(targetPosisiYPlus, targetPosisiY, scrollSpeed);
			
		transform.position = new Vector3(transform.position.x, targetPosisiYPlus, transform.position.z);

		//Agar tidak menambah atas
		if(targetPosisiY <= 5)
			targetPosisiY = 5;

		// Below -9 the list is taller than the screen; once the bottom marker is more than 1.88
		// above the screen bottom, the target is pinned, e.g. palingBawah -20 with plusBawah 1.9
		// gives 16.9.
		if(palingBawah < -9)
		{
			if((lastPost.transform.position.y - bottom.y) > 1.88f)
				targetPosisiY = Mathf.Abs(palingBawah) - 5 + plusBawah;
		}

		if(palingBawah>=-9)
		{
			if(transform.position.y >= 5)
				targetPosisiY = 5;
		}
		
		if(name == "[PANEL ALL SKIN]")
		{
			if(!sistem.imageAllSkinDone || !sistem.allSkinLoaded) {
				reFreshBar.transform.Rotate(0,0,-5f);
				reFreshBar.SetActive(true);

			}
			if(sistem.imageAllSkinDone && sistem.allSkinLoaded)
			{
				reFreshBar.SetActive(false);
			}
			
			// Pulling below 4 arms a refresh, which fires on release at or under 5 and is disarmed
			// on release above 5; count and number restart for the reloaded list.
			if(transform.position.y<4 && sistem.allSkinLoaded)
				readyToRefresh = true;
			
			if(readyToRefresh) {
				print(1);
				if(!Input.GetMouseButton(0))
					if(transform.position.y<=5) {
					print(2);
						count = 0;
						number = 1;
						sistem.StartCoroutine("RefreshAllSkin");
						readyToRefresh = false;
					}

				if(!Input.GetMouseButton(0))
					if(transform.position.y>5) {
						print(3);

						readyToRefresh = false;
					}
			}
			
			// Near the end of the list, once images are done, the panel name is passed to
			// SetInitial.
			if((lastPost.transform.position.y - bottom.y)>1.6f && sistem.imageAllSkinDone)
				sistem.SetInitial(name);
		}

		if(name == "[PANEL POPULAR]")
		{
			
			if(!sistem.imagePopularDone || !sistem.popularLoaded) {
				reFreshBar.transform.Rotate(0,0,-5f);
				reFreshBar.SetActive(true);
			}
			else
				reFreshBar.SetActive(false);
			
			if(transform.position.y<4 && sistem.popularLoaded)
				readyToRefresh = true;
			
			if(readyToRefresh) {
				if(!Input.GetMouseButton(0))
					if(transform.position.y<5) {
						count = 0;
						number = 1;
						sistem.StartCoroutine("RefreshPopular");
						readyToRefresh = false;
					}
			}			
			
			if(!Input.GetMouseButton(0))
				if(transform.position.y>5)
					readyToRefresh = false;
			
			if((lastPost.transform.position.y -bottom.y)>1.6f && sistem.imagePopularDone)
				sistem.SetInitial(name);
		}

		if(name == "[PANEL FAVORITE]")
		{
			
			if(!sistem.imageFavoriteDone) {
				reFreshBar.transform.Rotate(0,0,-5f);
				reFreshBar.SetActive(true);
			}
			else
				reFreshBar.SetActive(false);
			
			// Favorites have no arming step: any release while the panel is below 5 reloads them.
			if(transform.position.y<5 && sistem.imageFavoriteDone && Input.GetMouseButtonUp(0))
				sistem.StartCoroutine("GetFavoriteImage");
		}

		if(name == "[PANEL SEARCH]")
		{
			
			if(!sistem.imageSearchDone) {
				reFreshBar.transform.Rotate(0,0,-5f);
				reFreshBar.SetActive(true);
			}
			else
				reFreshBar.SetActive(false);
			
			if(transform.position.y<4 && sistem.imageFavoriteDone && Input.GetMouseButtonUp(0))
				sistem.StartCoroutine("GetDataSearch");
		}
	}

	/// <summary>
	/// count rises on every 16th call and number restarts; for example, the 16th call after a reset
	/// makes count 1. count scales the bottom margin set in Update.
	/// </summary>
	public void SetPalingBawah(float plgbawah)
	{
		palingBawah = plgbawah;
		number++;
		if(number>16){
		count++;
		number = 1;
			}
	}
}
