/*
 * Sets the attached AudioSource's pitch to 1.05 while the position differs from a snapshot retaken
 * every 0.1 s, otherwise 1.
 */
using UnityEngine;

public class soundMoveVrag : MonoBehaviour {
	
	private Vector3 oldPosition;
	
	void Start () {
		oldPosition = transform.position;
	}

	void Update () {

		if (!IsInvoking ("MoveSound")) {
			Invoke("MoveSound", 0.1f);
		}

		if ((transform.position - oldPosition).magnitude > 0) {
			audio.pitch = 1.05f;
		}
		else {
			audio.pitch = 1;
		}
	}

	void MoveSound(){
		oldPosition = transform.position;
	}
}
