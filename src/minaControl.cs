/*
 * Removes this object when it collides with an object tagged TankVrag, logging the collision
 * first.
 */
using UnityEngine;

public class minaControl : MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update () 
	{
	
	}

	void OnCollisionEnter(Collision tank)
	{
	  if (tank.gameObject.tag == "TankVrag")
		{
			Debug.Log (tank);
			Destroy(this.gameObject);
		}
	}
}
