using UnityEngine;

public class provNull3 : MonoBehaviour {
	
	public GObjectsControl GObSC;
	private float timeTankVrag = 40f;
	private float nextCreatTankVrag;
	public static bool PointNextSv;
	
	void Start () {
		nextCreatTankVrag = 40 + Time.time;
	}
	
	void FixedUpdate () {
		// Spawns only while the point flag is clear, at most once every 40 seconds; the first
		// spawn comes 40 s after start.
		if(!PointNextSv){			
			if (nextCreatTankVrag < Time.time){
				nextCreatTankVrag = Time.time + timeTankVrag;
				GObSC.CreatTankVtagP3();
			}
		}
	}
	
	void OnTriggerEnter(Collider obj) {
		if (obj.gameObject.tag == "Player" || obj.gameObject.tag == "TankVrag") {
			PointNextSv = true; 
		}
	}
	
	void OnTriggerExit(Collider obj) {
		if (obj.gameObject.tag == "Player" || obj.gameObject.tag == "TankVrag") {
			PointNextSv = false; 
		}
	}
}
