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
		// Any enemy tank farther than 0.7 from this point clears the flag and triggers a spawn.
		TankVr = GameObject.FindGameObjectsWithTag ("TankVrag");
		for (int i = 0; i < TankVr.Length; i++) {
			if(Mathf.Abs((TankVr[i].transform.position - transform.position).magnitude) > 0.7f)
				PointNextSv = false;
		}
		if(!PointNextSv){
			GObSC.CreatTankVtagP1();
			// Flag is reset so the next check starts from true.
			PointNextSv = true; 
		}
	}
}
