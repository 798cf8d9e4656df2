/*
 * Spawns an enemy through GObSC.CreatTankVtagP3 at most every 40 seconds, but only while no Player
 * or TankVrag collider is tracked inside this trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class provNull3 : MonoBehaviour {
	
	public GObjectsControl GObSC;
	private float timeTankVrag = 40f;
	private float nextCreatTankVrag;
	/// <summary>
	/// Static, so every provNull3 instance shares one flag.
	/// </summary>
	public static bool PointNextSv;
	private List<Collider> inside = new List<Collider>();
	
	void Start () {
		nextCreatTankVrag = timeTankVrag + Time.time;
	}
	
	void FixedUpdate () {
		if(!PointNextSv){			
			// The timer keeps running while occupied, so a spawn can follow right after the point
			// empties.
			if (nextCreatTankVrag < Time.time){
				nextCreatTankVrag = Time.time + timeTankVrag;
				GObSC.CreatTankVtagP3();
			}
		}
	}
	
	void OnTriggerEnter(Collider obj) {
		if (obj.gameObject.tag == "Player" || obj.gameObject.tag == "TankVrag") {
			inside.Add(obj);
			PointNextSv = true; 
		}
	}
	
	void OnTriggerExit(Collider obj) {
		if (obj.gameObject.tag == "Player" || obj.gameObject.tag == "TankVrag") {
			// Tanks destroyed inside never leave, so they are dropped here.
			inside.Remove(obj);
			inside.RemoveAll(c => c == null);
			PointNextSv = inside.Count > 0; 
		}
	}
}
