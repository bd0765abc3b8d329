/*
 * Adds horizontal drag scrolling to a skin's sample image strip. The strip eases toward
 * targetPosisiX by 0.3 each frame and follows the pointer while it is held. It stays between a
 * left rest of -4.2 (-4.7 when korean) and an end limit from posisiAkhir, the x of the last sample
 * placed by SelectedSkinManager. While posisiAkhir is under 1.5, the strip stays at rest.
 */
using UnityEngine;

public class ScrollSelectedManager : MonoBehaviour {

	public float targetPosisiX;
	public float targetPosisiXPlus;
	
	public Vector3 posisiMouseAwal;
	public float jarak;
	
	private Camera mainCamera;
	
	public float posisiAkhir;

	public bool korean;

	public float rangeAkhir = 0.5f;

	// Use this for initialization
	void Start () {
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		
		targetPosisiX = -4.2f;
		targetPosisiXPlus = -4.2f;
	}

	
	// Update is called once per frame
	void Update () {

		if(!korean) {
			// Once the last image is scrolled past -1 (-3 for korean), the target snaps to
			// -posisiAkhir - rangeAkhir; for example, 8.45 with 0.5 gives -8.95.
			if(posisiAkhir + transform.localPosition.x <= -1f)
				targetPosisiX = -posisiAkhir - rangeAkhir;
		}
		else {
			if(posisiAkhir + transform.localPosition.x <= -3)
				targetPosisiX = -posisiAkhir - rangeAkhir;
		}
		
		if(posisiAkhir<1.5)
			targetPosisiX = -4.2f;

		
		if(Input.GetMouseButtonDown(0))// Ketika pertama kali di klik
		{
			posisiMouseAwal = mainCamera.ScreenToWorldPoint(Input.mousePosition);//Mengubah ke World Point
			
			jarak = posisiMouseAwal.x - transform.localPosition.x;
		}
		
		if(Input.GetMouseButton(0))// Ketika tombol mouse ditekan
		{
			Vector3 posisiMouse = mainCamera.ScreenToWorldPoint(Input.mousePosition);//Mengubah ke World Point
			
			targetPosisiX = posisiMouse.x - jarak;
		}
		
		targetPosisiXPlus = Mathf.Lerp(targetPosisiXPlus, targetPosisiX, 0.3f);
		
		transform.localPosition = new Vector3(targetPosisiXPlus, transform.localPosition.y, transform.localPosition.z);

		if(!korean) {
			if(transform.localPosition.x >= -4.2f)
				targetPosisiX = -4.2f;
		}
		else {
			if(transform.localPosition.x >= -4.7f)
				targetPosisiX = -4.7f;
		}
	}
}
