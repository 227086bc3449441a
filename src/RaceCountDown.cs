/*
 * Counts down 3, 2, 1, Go on lblCount at one-second steps, playing one raceClips entry at each
 * step, then releases the four cars to physics and hides the label half a second later.
 */
using UnityEngine;

public class RaceCountDown : MonoBehaviour {
	public AudioSource startraceSource;
	public AudioClip[] raceClips;
	public UILabel lblCount;
	int counter = 4;
	// Use this for initialization
	void Start () {
		// The first call comes after 1 s and then one each second: 3 at 1 s, 2 at 2 s, 1 at 3 s,
		// Go at 4 s.
		InvokeRepeating("StartRace",1,1);
	}
	
	void StartRace () {
		Debug.Log (counter);
		switch (counter) {
		case 4:
			lblCount.text="3";
			counter--;
			gameObject.GetComponent<AudioSource> ().PlayOneShot (raceClips [0], 1.0f);
			break;
		case 3:
			lblCount.text="2";
			counter--;
			gameObject.GetComponent<AudioSource> ().PlayOneShot (raceClips [1], 1.0f);
			break;
		case 2:
			lblCount.text="1";
			counter--;
			gameObject.GetComponent<AudioSource> ().PlayOneShot (raceClips [2], 1.0f);
			break;
		case 1:
			counter--;
			lblCount.text="Go";
			gameObject.GetComponent<AudioSource> ().PlayOneShot (raceClips [3], 1.0f);
			GameObject.Find("car1").GetComponent<Rigidbody>().isKinematic = false;
			GameObject.Find("car2").GetComponent<Rigidbody>().isKinematic = false;
			GameObject.Find("car3").GetComponent<Rigidbody>().isKinematic = false;
			GameObject.Find("Player").GetComponent<Rigidbody>().isKinematic = false;
			// Cancels every pending Invoke on this behaviour, so RemoveLable has to be scheduled
			// after this line.
			CancelInvoke();
			Invoke("RemoveLable",0.5f);
			break;
		}
	}
	void RemoveLable(){
		lblCount.enabled = false;
	}
	void Update () {

	}
}
