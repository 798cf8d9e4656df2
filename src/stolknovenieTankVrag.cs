/*
 * Sets stolknovenie when a TankVrag trigger contact comes more than 1 s after the last accepted
 * one, and clears it for sooner contacts.
 */
using UnityEngine;

public class stolknovenieTankVrag : MonoBehaviour {

	public bool stolknovenie;
	private float time;
	private float timeColl = 1f;
	// Use this for initialization
	void Start () {
		stolknovenie = false;
		time = Time.time;
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider tank){
		if (tank.tag ==  "TankVrag") {
			if(time < Time.time){
				time = Time.time + timeColl;
				stolknovenie = true;
			}
			else{
				stolknovenie = false;
			}
		}

	}
}
