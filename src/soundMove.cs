/*
 * Sets the attached AudioSource's pitch to 1.1 while this object differs from a position snapshot
 * retaken every 0.01 s, otherwise 1, and holds sound's volume at 0.1.
 */
using UnityEngine;

public class soundMove : MonoBehaviour {

	private Vector3 oldPosition;
	public GameObject sound;
	private GameObject player;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		oldPosition = transform.position;
	}

	void Update () {

		if (!IsInvoking ("MoveSound")) {
			Invoke("MoveSound", 0.01f);
		}

		if ((transform.position - oldPosition).magnitude > 0) {
			audio.pitch = 1.1f;
			sound.GetComponent<AudioSource> ().volume = 0.1f;
		}
		else {
			sound.GetComponent<AudioSource> ().volume = 0.1f;
			audio.pitch = 1;
		}
	}

	void MoveSound(){
		oldPosition = transform.position;
	}
}
