/*
 * From 42 seconds after start, and every 10 seconds after that, fades this object's material alpha
 * by 0.01 per step until it is 0.1 or less.
 */
using UnityEngine;
using System.Collections;

public class prozrachnostStar : MonoBehaviour {

	private float timeProz;
	
	void Start () {
		timeProz += 42 + Time.time;
	}

	void Update () {
		if (timeProz < Time.time) {
			// The next fade starts 10 s later.
			timeProz = 10 + Time.time;
			StartCoroutine(Proz());
		}
	}

	IEnumerator Proz(){
		float colorR = renderer.material.color.r;
		float colorG = renderer.material.color.g;
		float colorB = renderer.material.color.b;
		float colorA = renderer.material.color.a;
		// Each run starts from the current alpha, so once a fade has finished, later runs find it
		// at 0.1 or less and stop at once.
		while (colorA > 0.1f) {
			colorA -= 0.01f;
			renderer.material.color = new Color(colorR, colorG, colorB, colorA);
			yield return new WaitForSeconds(0.01f);
		}
	}

}
