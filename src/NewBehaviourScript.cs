/*
 * Each frame moves pl along its own x axis at one unit per second, logging once pl reaches us.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	public Transform pl;
	public Transform us;

	void Start () {
	
	}

	void Update () {
		
		if(pl.transform.position != us.transform.position)
		{
			pl.transform.Translate(new Vector3(1 * Time.deltaTime, 0, 0));
		}
		else
		{
			Debug.Log("nsdnc");
		}
	}
}
