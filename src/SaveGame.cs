/*
 * On load, reads saved cash into ControlMeneger.MainCash, or saves the current value if no save
 * exists yet.
 */
using UnityEngine;

public class SaveGame : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if (PlayerPrefs.HasKey ("PCash") == true) {
			ControlMeneger.MainCash = PlayerPrefs.GetInt("PCash");
		} else {
			PlayerPrefs.SetInt("PCash", ControlMeneger.MainCash);
			PlayerPrefs.Save();
		}
	}


	void Update () {
	
	}
}
