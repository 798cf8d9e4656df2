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

        // Rockets from either side destroy this tank and count as a kill.
        if (raketa.gameObject.tag == "raketaTankPlayer" || raketa.gameObject.tag == "RaketaTankVrag")
        {
            ControlMeneger.amountTank++;
            destr();
            
        }
        
        if (raketa.gameObject.tag == "MinaTankPlayer")
        {
            ControlMeneger.amountTank++;
            GameObject voroka = null;

            // The Vector2 position places this crater at z 0. A mine therefore leaves this crater
            // plus the one made in destr.
            voroka = Instantiate(voronka, new Vector2(raketa.transform.position.x, raketa.transform.position.y + 0.01f), raketa.transform.localRotation) as GameObject;
            Destroy(voroka, 9f);

            destr();
        }
    }

    public void destr()
    {
        isDestr = true;
        GetComponent<IITankVrag>().enabled = false;
        // PlayClipAtPoint uses its own temporary source, so the sound outlives this object.
        AudioSource.PlayClipAtPoint(explClip, transform.position);

        GameObject obj1 = null;
        GameObject obj2 = null;
        obj1 = Instantiate(expl, transform.position, expl.transform.localRotation) as GameObject;

        obj2 = Instantiate(voronka, new Vector2(transform.position.x, transform.position.y), voronka.transform.localRotation) as GameObject;

        Destroy(obj1, 1.1f);
        Destroy(obj2, 9f);

        // The tank lasts one more second, the explosion 1.1 seconds and the crater 9 seconds.
        Destroy(this.gameObject, 1f);
    }

}
