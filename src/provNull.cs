using UnityEngine;

public class provNull : MonoBehaviour {

	public GObjectsControl GObSC;
	private float nextCreatTankVrag;
	private GameObject[] TankVr;
	public static bool PointNextSv;

	void Start () {
		PointNextSv = true;
		// Value set here is not read; spawning runs on the 30 second Invoke below.
		nextCreatTankVrag = 30 + Time.time;
	}
	
	void FixedUpdate () {
		if (!IsInvoking ("CreatTankVrag")) {
			Invoke("CreatTankVrag", 30);
		}
	}

	void CreatTankVrag(){
		// Any enemy tank within 0.7 of this point sets the flag; with none there, a tank spawns.
		TankVr = GameObject.FindGameObjectsWithTag ("TankVrag");
		PointNextSv = false;
		for (int i = 0; i < TankVr.Length; i++) {
			if(Mathf.Abs((TankVr[i].transform.position - transform.position).magnitude) <= 0.7f)
				PointNextSv = true;
		}
		if(!PointNextSv){
			GObSC.CreatTankVtagP1();
			// The point now holds the new tank.
			PointNextSv = true; 
		}
	}
}
