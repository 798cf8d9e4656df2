using UnityEngine;

public class Loading : MonoBehaviour {

	void Start () {
		// After a round (or from the pause menu) G_Over leads back to the main menu; it is cleared
		// so that the next map choice starts a map.
		if (MenuGamOver.G_Over) {
			MenuGamOver.G_Over = false;
			Application.LoadLevel("MainMenu");
		} else {
			Application.LoadLevel("Map" + ControllerPlayer.LevelNumber);
		}
	}

	void Update () {
	
	}
}
