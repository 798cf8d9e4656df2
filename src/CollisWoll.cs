/*
 * Destroys this object on its first collision, first spawning the expl prefab at its position for
 * one second unless the hit collider is tagged TankVrag or Player.
 */
using UnityEngine;

public class CollisWoll : MonoBehaviour {
 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public GameObject expl;


    void OnCollisionEnter(Collision col) {
        if (col.collider.tag != "TankVrag" && col.collider.tag != "Player")
        {
            GameObject expl_1 = null;

            expl_1 = Instantiate(expl, transform.position, expl.transform.localRotation) as GameObject;

            Destroy(expl_1, 1f);
        }
        Destroy(gameObject);
    }
}
