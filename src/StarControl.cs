/*
 * A pickup that disappears after 45 seconds; a Player-tagged collider touching it adds a star,
 * plays a sound and removes it.
 */
using UnityEngine;

public class StarControl : MonoBehaviour {

	public AudioClip Star;
	
	void Start () 
	{
		Destroy(gameObject, 45f);
	}


	void Update () 
	{
	
	}
	
	void OnTriggerEnter(Collider obj) {
		if (obj.gameObject.tag == "Player")
		{
			ControlMeneger.amountStar++;
			AudioSource.PlayClipAtPoint(Star, transform.position);
			Destroy(gameObject);
		}
	}
}
