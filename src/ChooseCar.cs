/*
 * Runs a two-car picker: the arrows step colCount between 0 and 1, slide the car container to
 * match, and show only the arrow that can still move. Play stores the pick in PlayerPrefs "car" (0
 * gives 1, 1 gives 2) and loads the loading scene, while back loads the menu.
 */
using UnityEngine;
using System.Collections.Generic; //for Dictionary
using Holoville.HOTween;

public class ChooseCar : MonoBehaviour {
	public GameObject left;
	public GameObject right;
	public GameObject container;
	public GameObject play;
	public GameObject back;
	int colCount ;
	static Dictionary<string, int> cm;
	void Start () {
		UIEventListener.Get (left).onClick   += OnBtnClick;
		UIEventListener.Get (right).onClick   += OnBtnClick;
		UIEventListener.Get (play).onClick   += OnBtnClick;
		UIEventListener.Get (back).onClick   += OnBtnClick;
		// Defaults the stored car to 1, so Play with no arrow click still has a value; colCount
		// starts at 0, so only the right arrow is shown.
		PlayerPrefs.SetInt("car", 1);
		left.SetActive(false);
	}

	void OnBtnClick(GameObject obj) {
		Debug.Log (obj.gameObject.name);
		switch (obj.gameObject.name) {
		case ("left"):
			if(colCount>0){
				colCount--;
				movecointainer();
				right.SetActive(true);
				left.SetActive(false);
			}
			break;
		case ("right"):
			if(colCount<1){
				colCount++;
				movecointainer();
				right.SetActive(false);
				left.SetActive(true);
			}
			break;
		case ("Play"):
			ChooseCarValue();
			Application.LoadLevel("loading");
			break;
		case ("back"):
			Application.LoadLevel("menu");
			break;
		}
	}

	void ChooseCarValue(){
		if (colCount == 0) {
			PlayerPrefs.SetInt("car", 1);
			Debug.Log("choosen ferrociari");
		}else if (colCount == 1) {
			PlayerPrefs.SetInt("car", 2);
			Debug.Log("choosen houdu_gt");
		}
	}

	void movecointainer(){
		// Slides to x = -4.11 * colCount over 0.1 s: 0 for the first car, -4.11 for the second.
		HOTween.To(container.transform,.1f, new TweenParms()
		           .Prop("localPosition", new Vector3(-4.11f*colCount,0,0))
		           .Ease(EaseType.EaseInExpo));
	}
}
