/*
 * On a collision with an object tagged RaketaTankVrag, raises the static gameOver flag, disables
 * this object's EasyButton components, plays a sound, spawns an explosion and crater removed after
 * 1.1 s and 3 s, and removes this object after 1 s.
 */
using UnityEngine;

public class destPlayer : MonoBehaviour {

	public GameObject expl;
	public GameObject voronka;
	public GameObject voronkaMine;
	public AudioClip explClip;
	public static bool gameOver;

	void Start () {
		// Cleared on start so the static flag does not carry over from an earlier object.
		gameOver = false;
	}

	void Update () {
	
	}

	void OnCollisionEnter (Collision raketa)
	{  
		if (raketa.gameObject.tag == "RaketaTankVrag")
		{   
			gameOver = true;
			EasyButton[] buttonScripts = GetComponents<EasyButton>();
			foreach (EasyButton button in buttonScripts) 
			{
				button.enable = false;
			}
			AudioSource.PlayClipAtPoint(explClip, transform.position);
			GameObject expl_1;
			GameObject voronka_1;
			expl_1 = Instantiate(expl, transform.position, expl.transform.localRotation) as GameObject;
			voronka_1 = Instantiate (voronka, new Vector2(transform.position.x, transform.position.y), 
			                         voronka.transform.localRotation) as GameObject;
			Destroy( expl_1, 1.1f);
			Destroy( voronka_1, 3f);
			Destroy(gameObject,1.0f);
		}

	}
}
