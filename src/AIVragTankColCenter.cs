/*
 * Keeps public flags that show which tagged rotation-point trigger zones this object's collider is
 * inside. Entering a zone with a matching tag sets its flag, and leaving that zone clears it.
 * Other components can poll the flags; this class does no work on each frame.
 */
using UnityEngine;

public class AIVragTankColCenter : MonoBehaviour {
    /// <summary>
    /// The trigger handlers below set these flags. Each is a plain bool, not a count, so if two
    /// zones with the same tag overlap, leaving either one clears the flag.
    /// </summary>
    public bool PtrCentr;
    public bool PtrBokF;
    public bool PtrBokB;
    public bool PtrBokR;
    public bool PtrBokL;
    public bool PtrAn;
    public bool PtrRF;
    public bool PtrRB;
    public bool PtrLB;
    public bool PtrLF;


    // Use this for initialization
    void Start () {
	
	}
	
	void FixedUpdate () {
	 
	
	}

    /// <summary>
    /// Unity calls this when another collider starts to overlap a trigger here. The tag is compared
    /// as an exact string, and a tag that matches none of the nine cases leaves every flag
    /// unchanged.
    /// </summary>
    void OnTriggerEnter(Collider obj) {
        if (obj.gameObject.tag == "PointRotationCenter") {
            PtrCentr = true;
        }

        if (obj.gameObject.tag == "PointRotationBokF")
        {
            PtrBokF = true;
        }
        if (obj.gameObject.tag == "PointRotationBokB")
        {
            PtrBokB = true;
        }
        if (obj.gameObject.tag == "PointRotationBokR")
        {
            PtrBokR = true;
        }
        if (obj.gameObject.tag == "PointRotationBokL")
        {
            PtrBokL = true;
        }
        if (obj.gameObject.tag == "PointRotationLB")
        {
            PtrLB = true;
        }
        if (obj.gameObject.tag == "PointRotationLF")
        {
            PtrLF = true;
        }
        if (obj.gameObject.tag == "PointRotationRB")
        {
            PtrRB = true;
        }
        if (obj.gameObject.tag == "PointRotationRF")
        {
            PtrRF = true;
        }

    }

    /// <summary>
    /// Uses the same tag-to-flag pairs as OnTriggerEnter, so a flag is true only between the entry
    /// into and the exit from a zone with its tag.
    /// </summary>
    void OnTriggerExit(Collider obj)
    {
        if (obj.gameObject.tag == "PointRotationCenter")
        {
            PtrCentr = false;
        }

        if (obj.gameObject.tag == "PointRotationBokF")
        {
            PtrBokF = false;
        }
        if (obj.gameObject.tag == "PointRotationBokB")
        {
            PtrBokB = false;
        }
        if (obj.gameObject.tag == "PointRotationBokR")
        {
            PtrBokR = false;
        }
        if (obj.gameObject.tag == "PointRotationBokL")
        {
            PtrBokL = false;
        }
        if (obj.gameObject.tag == "PointRotationLB")
        {
            PtrLB = false;
        }
        if (obj.gameObject.tag == "PointRotationLF")
        {
            PtrLF = false;
        }
        if (obj.gameObject.tag == "PointRotationRB")
        {
            PtrRB = false;
        }
        if (obj.gameObject.tag == "PointRotationRF")
        {
            PtrRF = false;
        }
    }
}
