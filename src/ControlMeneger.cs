/*
 * Holds static counters that any script can change, and copies the star and tank counts into two
 * labels on each physics step.
 */
using UnityEngine;

public class ControlMeneger : MonoBehaviour {

    public static int amountStar = 0;
    public static int amountTank = 0;
    public static int MainCash = 0;

    public UILabel CountSt;
    public UILabel CountT;
    // Use this for initialization
    void Start () {
        
	}
	
	void FixedUpdate () {
        CountSt.text = amountStar.ToString();
        CountT.text = amountTank.ToString();
    }
}
