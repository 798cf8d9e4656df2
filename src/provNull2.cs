using UnityEngine;

public class provNull2 : MonoBehaviour {
	
	public GObjectsControl GObSC;
	private float timeTankVrag = 35f;
	private float nextCreatTankVrag;
	public static bool PointNextSv;
	
	void Start () {
		nextCreatTankVrag = 35 + Time.time;
	}
	
	void FixedUpdate () {
		// Spawns only while the point flag is clear, at most once every 35 seconds.
		if(!PointNextSv){			
			if (nextCreatTankVrag < Time.time){
				nextCreatTankVrag = Time.time + timeTankVrag;
				GObSC.CreatTankVtagP2();
			}
		}
	}

	/// <summary>
	/// Flag is static, so it is shared by every provNull2 instance.
	/// </summary>
	void OnTriggerEnter(Collider obj) {
		if (obj.gameObject.tag == "Player" || obj.gameObject.tag == "TankVrag") {
			PointNextSv = true; 
		}
	}

	/// <summary>
	/// Leaving clears the flag even if another tank still stands inside.
	/// </summary>
	void OnTriggerExit(Collider obj) {
		if (obj.gameObject.tag == "Player" || obj.gameObject.tag == "TankVrag") {
			PointNextSv = false; 
		}
	}
}
