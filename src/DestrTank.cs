/*
 * Destroys this tank when a rocket from either side or a player mine hits it, and counts the kill
 * in ControlMeneger.amountTank. destr disables the IITankVrag component and plays the explosion
 * sound. It then leaves explosion and crater objects that expire after a few seconds, and removes
 * the tank after one second.
 */
using UnityEngine;

public class DestrTank : MonoBehaviour {

    public GameObject expl;
    public GameObject voronka;
    public AudioClip explClip;
    private bool isDestr;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision raketa)
    {
        // A tank already hit counts once, though it lasts one more second.
        if (isDestr)
            return;

        if (raketa.gameObject.tag == "raketaTankPlayer" || raketa.gameObject.tag == "RaketaTankVrag")
        {
            ControlMeneger.amountTank++;
            destr();
            
        }
        
        // A mine adds a second crater at the mine's position, raised 0.01 on y, on top of the
        // crater that destr places.
        if (raketa.gameObject.tag == "MinaTankPlayer")
        {
            ControlMeneger.amountTank++;
            GameObject voronkaMina = null;

            voronkaMina = Instantiate(voronka, new Vector2(raketa.transform.position.x, raketa.transform.position.y + 0.01f), raketa.transform.localRotation) as GameObject;
            Destroy(voronkaMina, 9f);

            destr();
        }
    }

    public void destr()
    {
        // Set first, so collisions during the one-second delay before removal return early.
        isDestr = true;
        GetComponent<IITankVrag>().enabled = false;
        AudioSource.PlayClipAtPoint(explClip, transform.position);

        GameObject expl_1 = null;
        GameObject voronka_1 = null;
        expl_1 = Instantiate(expl, transform.position, expl.transform.localRotation) as GameObject;

        voronka_1 = Instantiate(voronka, new Vector2(transform.position.x, transform.position.y), voronka.transform.localRotation) as GameObject;

        Destroy(expl_1, 1.1f);
        Destroy(voronka_1, 9f);

        Destroy(this.gameObject, 1f);
    }

}
