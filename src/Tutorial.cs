/*
 * Pages through a seven-image sequence by buttons or horizontal swipes and shows the start button
 * only on the last page. On start it records completion and loads scene 1 asynchronously. The
 * swipe handler is attached while the object is enabled and removed on disable or destroy.
 */
using UnityEngine;
public class Tutorial : MonoBehaviour {
	public GameObject loadingScreen;
	public GameObject start;

	public UISprite sprite1;
	public UISprite sprite2;
	public UISprite sprite3;
	public UISprite sprite4;
	public UISprite sprite5;
	public UISprite sprite6;
	public UISprite sprite7;

	public UILabel info;

	/// <summary>
	/// Current page, from 1 to 7; Next and Prev clamp to that range.
	/// </summary>
	public int currentSelected;

	private AsyncOperation async;

	void Awake () {
		EasyTouch.SetSwipeTolerance(0.9f);
	}

	void OnEnable(){
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}
	
	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}

	/// <summary>
	/// Hides the info label, steps the page forward and swaps the previous image for the new one;
	/// at page 7 the page stays and that case runs again.
	/// </summary>
	public void Next(){
		info.gameObject.SetActive(false);
		if(currentSelected < 7){
			currentSelected++;
		}
		switch(currentSelected){
			case 2:
				sprite2.gameObject.SetActive(true);
				sprite1.gameObject.SetActive(false);
			break;
			case 3:
				sprite3.gameObject.SetActive(true);
				sprite2.gameObject.SetActive(false);
			break;
			case 4:
				sprite4.gameObject.SetActive(true);
				// The start button stays hidden from page 4 until page 7 shows it.
				start.SetActive(false);
				sprite3.gameObject.SetActive(false);
			break;
			case 5:
				sprite5.gameObject.SetActive(true);
				sprite4.gameObject.SetActive(false);
			break;
			case 6:
				sprite6.gameObject.SetActive(true);
				sprite5.gameObject.SetActive(false);
			break;
			case 7:
				start.SetActive(true);
				sprite7.gameObject.SetActive(true);
				sprite6.gameObject.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Steps back without going below 1 and swaps the images back; at page 1 the page stays and
	/// image 1 is shown again.
	/// </summary>
	public void Prev(){
		if(currentSelected > 1){
			currentSelected--;
		}
		switch(currentSelected){
			case 1:
				sprite1.gameObject.SetActive(true);
				sprite2.gameObject.SetActive(false);
			break;
			case 2:
				sprite2.gameObject.SetActive(true);
				sprite3.gameObject.SetActive(false);
			break;
			case 3:
				sprite3.gameObject.SetActive(true);
				sprite4.gameObject.SetActive(false);
			break;
			case 4:
				start.SetActive(false);
				sprite4.gameObject.SetActive(true);
				sprite5.gameObject.SetActive(false);
			break;
			case 5:
				start.SetActive(false);
				sprite5.gameObject.SetActive(true);
				sprite6.gameObject.SetActive(false);
			break;
			case 6:
				start.SetActive(true);
				start.SetActive(false);
				sprite6.gameObject.SetActive(true);
				sprite7.gameObject.SetActive(false);
			break;
		}
	}

	public void StartGame(){
		// Completion is saved in PlayerPrefs as tutorialDone = 1 before the level load begins.
		PlayerPrefs.SetInt("tutorialDone", 1);
		async = Application.LoadLevelAsync(1);
		sprite7.gameObject.SetActive(false);
		start.SetActive(false);
		loadingScreen.SetActive(true);
	}

	void On_SwipeEnd (Gesture gesture){
		switch(gesture.swipe){
			// A left swipe moves forward and a right swipe moves back.
			case EasyTouch.SwipeType.Left:
				Next();
			break;
			case EasyTouch.SwipeType.Right:
				Prev();
			break;
		}
	}
}
