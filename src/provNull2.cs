using UnityEngine;
using System.Collections.Generic;

public class provNull2 : MonoBehaviour {
	
	public GObjectsControl GObSC;
	private float timeTankVrag = 35f;
	private float nextCreatTankVrag;
	public static bool PointNextSv;
	private List<Collider> inside = new List<Collider>();
	
	void Start () {
		nextCreatTankVrag = timeTankVrag + Time.time;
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
			inside.Add(obj);
			PointNextSv = true; 
		}
	}

	/// <summary>
	/// Leaving clears the flag once no other tank stands inside.
	/// </summary>
	void OnTriggerExit(Collider obj) {
		if (obj.gameObject.tag == "Player" || obj.gameObject.tag == "TankVrag") {
			// Tanks destroyed inside never leave, so they are dropped here.
			inside.Remove(obj);
			inside.RemoveAll(c => c == null);
			PointNextSv = inside.Count > 0; 
		}
	}
}
