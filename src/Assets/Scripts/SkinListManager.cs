/*
 * Drives each skin thumbnail sprite in the lists: it fades the sprite in, hides it outside a
 * vertical band, and turns a tap into a selection. On tap release it searches the SystemManager
 * list picked by the object's tag for the record whose skinID matches the object's name. It then
 * sends that record to the latin or the Korean detail header through GuiManager, depending on
 * whether the name and description contain any syllable from koreanLetter.
 */
using UnityEngine;

public class SkinListManager : MonoBehaviour {
	
	public SystemManager sistem;
	
	public SpriteRenderer sRen;
	
	private float targetA;
	
	private bool clicked;
	
	private Vector2 posisiMouseAwal;
	
	private GuiManager guiManager;
	
	// Use this for initialization
	void Start () {
		// Collaborators are looked up by object name, so a [SYSTEM] object with SystemManager and
		// a Main Camera with GuiManager are needed when the sprite starts.
		sistem = GameObject.Find("[SYSTEM]").GetComponent<SystemManager>();
		guiManager = GameObject.Find("Main Camera").GetComponent<GuiManager>();
		sRen = gameObject.GetComponent<SpriteRenderer>();
		// Alpha starts at 0 so Update can fade the sprite in from fully transparent.
		sRen.color = new Color(sRen.color.r, sRen.color.g, sRen.color.b, 0);
	}
	
	// Update is called once per frame
	void Update () {
		float height = Screen.height;
		float width = Screen.width;
		// Screen ratio rounded to two decimals; a 1920 by 1080 screen gives 1.78 and resets the
		// scale to 1.
		if((height / width).ToString("F2") == "1.78") {
			transform.localScale = new Vector3(1, 1, 1);
		}

		// Runs after the ratio check, so sample images keep a scale of 1.3 on every screen.
		if(gameObject.name.Contains("sample")) {
			transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		}
		
		// The renderer is off while the world y is above 8 or below -12.
		if(transform.position.y > 8 || transform.position.y < -12) {
			sRen.enabled = false;
		}
		else {
			sRen.enabled = true;
		}
		
		
		// Alpha rises by 2 per second, so a new sprite is fully opaque 0.5 s after it appears.
		targetA = Mathf.MoveTowards(targetA, 1, 2 * Time.deltaTime);
		
		sRen.color = new Color(sRen.color.r, sRen.color.g, sRen.color.b, targetA);
		
		// The press position is read in the Update after OnMouseDown, and only when the search
		// option was closed at press time.
		if(clicked) {
			posisiMouseAwal = Input.mousePosition;
			clicked = false;
		}
		
	}
	
	void OnMouseDown() {
		if(guiManager.searchOption) {
			clicked = false;
		}
		else {
			clicked = true;
		}
	}
	
	void OnMouseUp() {
		// A release within 4 pixels vertically of the press counts as a tap; a larger move selects
		// nothing.
		if(Mathf.Abs(Input.mousePosition.y - posisiMouseAwal.y) < 4) {
			guiManager.searchOption = false;
			
			guiManager.skinSelected = true;
			
			if(tag == "AllSkin") {
				foreach(DatabaseType data in sistem.dataAllSkin) {
					if(data.skinID == name) {
						// Both fields must be free of every listed syllable to use the latin
						// header. The loop stops at the first latin match, while a Korean match
						// keeps scanning.
						if(Latin(data.skinDesc) && Latin(data.skinName)) {
							guiManager.SkinSelect("latin");
							guiManager.headerSelected.GetComponent<SelectedSkinManager>().SetData(data);
							guiManager.headerSelected.GetComponent<SelectedSkinManager>().buttonFavourite.CekFavoriteActive();
							break;
						}
						else {
							guiManager.SkinSelect("korean");
							guiManager.headerSelectedNoKorean.GetComponent<SelectedSkinManagerKorean>().SetData(data);
							guiManager.headerSelectedNoKorean.GetComponent<SelectedSkinManagerKorean>().buttonFavourite.CekFavoriteActive();
						}
					}
				}
			}
			else if(tag == "Popular") {
				foreach(DatabaseType data in sistem.dataPopular) {
					if(data.skinID == name) {
						if(Latin(data.skinDesc) && Latin(data.skinName)) {
							guiManager.SkinSelect("latin");
							guiManager.headerSelected.GetComponent<SelectedSkinManager>().SetData(data);
							guiManager.headerSelected.GetComponent<SelectedSkinManager>().buttonFavourite.CekFavoriteActive();
							break;
						}
						else {
							guiManager.SkinSelect("korean");
							guiManager.headerSelectedNoKorean.GetComponent<SelectedSkinManagerKorean>().SetData(data);
							guiManager.headerSelectedNoKorean.GetComponent<SelectedSkinManagerKorean>().buttonFavourite.CekFavoriteActive();
						}
					}
				}
			}
			else if(tag == "Search") {
				foreach(DatabaseType data in sistem.dataSearch) {
					if(data.skinID == name) {
						if(Latin(data.skinDesc) && Latin(data.skinName)) {
							guiManager.SkinSelect("latin");
							guiManager.headerSelected.GetComponent<SelectedSkinManager>().SetData(data);
							guiManager.headerSelected.GetComponent<SelectedSkinManager>().buttonFavourite.CekFavoriteActive();
							break;
						}
						else {
							guiManager.SkinSelect("korean");
							guiManager.headerSelectedNoKorean.GetComponent<SelectedSkinManagerKorean>().SetData(data);
							guiManager.headerSelectedNoKorean.GetComponent<SelectedSkinManagerKorean>().buttonFavourite.CekFavoriteActive();
						}
					}
				}
			}
			else if(tag == "Favorite") {
				foreach(DatabaseType data in sistem.dataFavorite) {
					if(data.skinID == name) {
						if(Latin(data.skinDesc) && Latin(data.skinName)) {
							guiManager.SkinSelect("latin");
							guiManager.headerSelected.GetComponent<SelectedSkinManager>().SetData(data);
							guiManager.headerSelected.GetComponent<SelectedSkinManager>().buttonFavourite.CekFavoriteActive();
							break;
						}
						else {
							guiManager.SkinSelect("korean");
							guiManager.headerSelectedNoKorean.GetComponent<SelectedSkinManagerKorean>().SetData(data);
							guiManager.headerSelectedNoKorean.GetComponent<SelectedSkinManagerKorean>().buttonFavourite.CekFavoriteActive();
						}
					}
				}
			}
		}
	}

	string[] koreanLetter = new string[]{
		"귀", "여", "운", "빨", "간", "스", "카", "프", "를", "두", "른", 
		"베", "이", "비", "샤", "워", "카", "오", "톡", "베", "이", "비", "샤", "워", "레", "드", "하", "트", 
		"카", "톡", "테", "마", "귀", "여", "운", "얼", "굴", "을", "가", "진", "베", "이", "비", "샤", "워", "의", 
		"아", "기", "자", "기", "한", "이", "야", "기", "테", "마", "입", "니", "다", "본", "테", "마", "는", "어", "느", 
		"곳", "에", "서", "도", "볼", "수", "없", "었", "던", "베", "이", "비", "샤", "워", "의", "희", "귀", "한", "테", "마", "입", 
		"니", "다", "받", "아", "보", "셔", "도", "후", "회", "는", "안", "하", "실", "거", "에", "요", "키", 
		"패", "드", "와", "고", "런", "처", "테", "마", "는", "폰", "꾸", "미", "기", "어", "플", "천", "국", 
		"에", "서", "무", "료", "로", "받", "으", "세", "요", "적", "용", "방", "법", "정", "식", "으", 
		"로", "지", "원", "하", "는", "카", "카", "오", "톡", "테", "마", "스", "킨", "입", "니", "다", "카", 
		"카", "오", "톡", "을", "설", "치", "하", "신", "후", "테", "마", "를", "설", "치", "하", "세", "요"
		};
	
	/// <summary>
	/// Returns true when letter contains none of the koreanLetter entries; an empty string returns
	/// true.
	/// </summary>
	bool Latin (string letter) {
		bool b = true;

		foreach(string korean in koreanLetter)
			if(letter.Contains(korean))
				b = false;

		return b;
	}
}
