/*
 * Spawns an enemy through GObSC.CreatTankVtagP4 at most every 42 seconds while PointNextSv is
 * false.
 */
using UnityEngine;

public class provNull4 : MonoBehaviour {
	
	public GObjectsControl GObSC;
	private float timeTankVrag = 42f;
	private float nextCreatTankVrag;
	public static bool PointNextSv;
	
	void Start () {
		nextCreatTankVrag = timeTankVrag + Time.time;
	}
	
	void FixedUpdate () {
		if(!PointNextSv){			
			if (nextCreatTankVrag < Time.time){
				nextCreatTankVrag = Time.time + timeTankVrag;
				GObSC.CreatTankVtagP4();
			}
		}
	}
	
	void OnTriggerStay(Collider obj) {
		if (obj.gameObject.tag == "Player" || obj.gameObject.tag == "TankVrag") {
			PointNextSv = true; 
		}
	}
	
	void OnTriggerExit(Collider obj) {
		if (obj.gameObject.tag == "Player" || obj.gameObject.tag == "TankVrag") {
			// Any one tank leaving clears the flag even with another still inside; OnTriggerStay
			// sets it again on a later physics step.
			PointNextSv = false; 
		}
	}
}
