/*
 * Holds the four cars still behind a loading screen, then swaps it for otherUI, at once if
 * PlayerPrefs "loadingF" is 1 (clearing it), else after one second.
 */
using UnityEngine;

public class DestroyLoading : MonoBehaviour {
	public GameObject otherUI;
	// Use this for initialization
	void Start () {
		// Kinematic bodies ignore forces; RaceCountDown turns this off at Go.
		GameObject.Find("car1").GetComponent<Rigidbody>().isKinematic = true;
		GameObject.Find("car2").GetComponent<Rigidbody>().isKinematic = true;
		GameObject.Find("car3").GetComponent<Rigidbody>().isKinematic = true;
		GameObject.Find("Player").GetComponent<Rigidbody>().isKinematic = true;
		if (PlayerPrefs.GetInt ("loadingF") == 1) {
			PlayerPrefs.SetInt ("loadingF", 0);
			gameObject.SetActive (false);
			otherUI.SetActive (true);
		} else {
			Invoke ("HideLoading", 1);
		}
	}
	void HideLoading(){
		otherUI.SetActive (true);
		gameObject.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
