/*
 * Drives an enemy tank each physics step: it fires when a 5-unit ray along its heading hits a
 * "Player" collider, steers by the nine Ptr flags read from BackCol, reverses after a collision
 * reported through Stolk, and otherwise keeps driving straight. The rand value picked for the
 * flags is held for timeColl seconds, so a chosen escape direction persists. Every move goes
 * through the four TankVrag* direction methods, which turn the hull in steps first and translate
 * only once aligned, re-aiming the ray as they go. Levels 2 and 3 make the tank faster, quicker to
 * turn and to fire, and quicker to re-roll.
 */
using UnityEngine;
using System.Collections;

public class IITankVrag : MonoBehaviour
{
    /// <summary>
    /// Its nine Ptr booleans are copied every FixedUpdate; any true flag switches the tank from
    /// straight driving to the matching Move* table.
    /// </summary>
    public AIVragTankColCenter BackCol;
    /// <summary>
    /// Its stolknovenie flag starts a reversal only while no Ptr flag is set; this script clears it
    /// when the reversal starts.
    /// </summary>
    public stolknovenieTankVrag Stolk;
    public Transform PosRay;
    public AudioClip fireClip;
    private GameObject[] shell;
    private GameObject[]TankVragPos;

    private float returnPointX;
    private float returnPointY;
    private float timeRaketaTankVrag = 2;

    public GameObject raketaTankVrag;
    public GameObject startPoinRaketaVrag;
    /// <summary>
    /// Static, so it holds only the most recently fired rocket of any enemy tank.
    /// </summary>
    public static GameObject raketaTankVragClon;


    private float speedRaketaTankVrag = 3;
    private float nextfireTankVrag;
    /// <summary>
    /// Each move translates by 0.1 times this along the local up axis, so 0.003 units per step by
    /// default.
    /// </summary>
    private float speedTankVrag = 0.03f;
    /// <summary>
    /// Degrees turned per direction-method call: a quarter turn takes 90 calls at 1 and 45 calls at
    /// 2.
    /// </summary>
    private int speedRotationTankVrag = 1;


    private float timeColl = 3.5f;
    private float timeSS = 3.1f;

    /// <summary>
    /// Hull rotation around z in degrees: 0 faces world up, 90 left, 180 down, -90 right.
    /// Whole-degree steps from 0 keep it integral, so the exact equality targets in the direction
    /// methods are reached.
    /// </summary>
    private float angle;

    private bool PtrCentr;
    private bool PtrBokF;
    private bool PtrBokB;
    private bool PtrBokR;
    private bool PtrBokL;

    private bool PtrRF;
    private bool PtrRB;
    private bool PtrLB;
    private bool PtrLF;

    /// <summary>
    /// A direction method sets exactly one of these when it translates; they drive the ray,
    /// RanTankVrag and the choice of reverse move.
    /// </summary>
    private bool moveForward;
    private bool moveBack;
    private bool moveLeft;
    private bool moveRight;

    /// <summary>
    /// True while a reversal coroutine runs; it keeps RanTankVrag from driving at the same time.
    /// </summary>
    private bool Enumer = false;

    /// <summary>
    /// Index into the active Move* table. A value with no case there leaves the tank still, e.g. 5
    /// rolled for the centre and then read by a side table.
    /// </summary>
    private int rand;

    private int dist;
    private float time;
    private float timeS;

    private Ray ray;
    private Ray getRay;
    private RaycastHit hit;

    void Start()
    {
        // Read once, so the level must be set before this object starts.
        if (ControllerPlayer.LevelNumber == 2 ||
            ControllerPlayer.LevelNumber == 3)
        {
            timeRaketaTankVrag = 1;
            speedTankVrag = 0.04f;
            speedRotationTankVrag = 2;
            timeColl = 3f;
        }
         
    }

    void FixedUpdate()
    {
        // This check sees the Ptr flags from the previous step, because they are refreshed only
        // below.
        if (Physics.Raycast(ray, out hit, 5))
        {
            if (hit.collider.tag == "Player")
            {
                if (!PtrCentr &&
                    !PtrBokF &&
                    !PtrBokB &&
                    !PtrBokR &&
                    !PtrBokL &&
                    !PtrRF &&
                    !PtrRB &&
                    !PtrLB &&
                    !PtrLF)
                {
                    RaketaFireTankVrag();
                }
            }
        }

        PtrCentr = BackCol.PtrCentr;

        PtrBokF = BackCol.PtrBokF;
        PtrBokB = BackCol.PtrBokB;
        PtrBokR = BackCol.PtrBokR;
        PtrBokL = BackCol.PtrBokL;

        PtrRF = BackCol.PtrRF;
        PtrRB = BackCol.PtrRB;
        PtrLB = BackCol.PtrLB;
        PtrLF = BackCol.PtrLF;






        if (PtrCentr ||
            PtrBokF ||
            PtrBokB ||
            PtrBokR ||
            PtrBokL ||
            PtrRF ||
            PtrRB ||
            PtrLB ||
            PtrLF)
        {
            // Re-roll at most once per timeColl seconds. Integer Random.Range excludes its upper
            // bound: centre 1–5, side 1–4, corner 1–2. Later checks override earlier ones, so
            // centre plus corner rolls 1 or 2.
            if (time < Time.time)
            {
                if (PtrCentr)
                    rand = Random.Range(1, 6);

                if (PtrBokF ||
                    PtrBokB ||
                    PtrBokR ||
                    PtrBokL)
                    rand = Random.Range(1, 5);

                if (PtrRF ||
                    PtrRB ||
                    PtrLB ||
                    PtrLF)
                    rand = Random.Range(1, 3);

                time = ( Time.time + timeColl );
            }
        }


        // Each set flag runs its own table, so several flags can apply several moves in one step.
        // A side table never picks its own side: PtrBokF never goes forward, PtrBokB never back,
        // PtrBokR never right, PtrBokL never left.
        if (PtrCentr)
            MoveTankFBRL();
        if (PtrBokF)
            MoveTankBRL(); 
        if (PtrBokB)
            MoveTankFRL();
        if (PtrBokR)
            MoveTankFBL();
        if (PtrBokL)
            MoveTankFBR();


        // Corner tables have two moves each, e.g. PtrRF picks left or back.
        if (PtrRF)
            MoveTankAngRF();
        if (PtrRB)
            MoveTankAngRB();
        if (PtrLF)
            MoveTankAngLF();
        if (PtrLB)
            MoveTankAngLB();


        if (!PtrCentr &&
            !PtrBokF &&
            !PtrBokB &&
            !PtrBokR && 
            !PtrBokL && 
            !PtrRF && 
            !PtrRB && 
            !PtrLB && 
            !PtrLF)
        {
            if (Stolk.stolknovenie == true)
            {
                // The recorded point lets the coroutine detect the first real move. Clearing
                // stolknovenie stops the next step from starting another coroutine, and only one
                // move flag is true, so only one branch runs.
                if (moveForward == true)
                {
                    returnPointX = transform.position.x;
                    returnPointY = transform.position.y;
                    Enumer = true;
                    Stolk.stolknovenie = false;
                    StartCoroutine(moveB());
                }
                if (moveBack == true)
                {
                    returnPointX = transform.position.x;
                    returnPointY = transform.position.y;
                    Enumer = true;
                    Stolk.stolknovenie = false;
                    StartCoroutine(moveF());
                }
                if (moveRight == true)
                {
                    returnPointX = transform.position.x;
                    returnPointY = transform.position.y;
                    Enumer = true;
                    Stolk.stolknovenie = false;
                    StartCoroutine(moveL());
                }
                if (moveLeft == true)
                {
                    returnPointX = transform.position.x;
                    returnPointY = transform.position.y;
                    Enumer = true;
                    Stolk.stolknovenie = false;
                    StartCoroutine(moveR());
                }
            }

            if (Stolk.stolknovenie == false &&
                Enumer == false)
                RanTankVrag();
        }
    }

    /// <summary>
    /// Calls TankVragBack every 0.01 s while x and y equal the recorded point exactly. Because the
    /// direction method turns before it moves, the loop first turns the hull round and ends on the
    /// first translation. For example, from angle 0 at 1 degree per call, 180 turning calls come
    /// before the move; then Enumer is released.
    /// </summary>
    IEnumerator moveB()
    {
        while (returnPointX == transform.position.x &&
               returnPointY == transform.position.y)
        {
            TankVragBack();
            yield return new WaitForSeconds(0.01f);
            
        }
        Enumer = false;
    }

    /// <summary>
    /// Same loop as moveB, stepping forward; started after a collision while moving back.
    /// </summary>
    IEnumerator moveF()
    {
        while (returnPointX == transform.position.x &&
               returnPointY == transform.position.y)
        {
           TankVragForward();
           yield return new WaitForSeconds(0.01f);
        }

        Enumer = false;
    }

    IEnumerator moveR()
    {
        while (returnPointX == transform.position.x &&
               returnPointY == transform.position.y)
        {
             TankVragRight();
            yield return new WaitForSeconds(0.01f);
        }
        Enumer = false;
    }

    IEnumerator moveL()
    {
        while (returnPointX == transform.position.x &&
               returnPointY == transform.position.y)
        {
            TankVragLeft();
            yield return new WaitForSeconds(0.01f);
        }

        Enumer = false;
    }

    /// <summary>
    /// Steps along the current facing without turning, then re-aims the ray from PosRay's new
    /// position.
    /// </summary>
    void RanTankVrag()
    {


        transform.Translate(new Vector2(0f, 0.1f) * speedTankVrag);


        if (moveForward == true)
            ray = new Ray(new Vector2(PosRay.position.x, PosRay.position.y), Vector2.up);

        if (moveBack == true)
            ray = new Ray(new Vector2(PosRay.position.x, PosRay.position.y), -Vector2.up);

        if (moveRight == true)
            ray = new Ray(new Vector2(PosRay.position.x, PosRay.position.y), Vector2.right);

        if (moveLeft == true)
            ray = new Ray(new Vector2(PosRay.position.x, PosRay.position.y), -Vector2.right);

    }

    void MoveTankAngRB()
    {

        switch (rand)
        {
            case (1):
                TankVragForward();
                break;

            case (2):
                TankVragLeft();
                break;

        }
    }

    void MoveTankAngLB()
    {

        switch (rand)
        {
            case (1):
                TankVragRight();
                break;

            case (2):
                TankVragForward();
                break;

        }
    }

    void MoveTankAngLF()
    {

        switch (rand)
        {
            case (1):
                TankVragBack();
                break;

            case (2):
                TankVragRight();
                break;

        }
    }

    void MoveTankAngRF()
    {

        switch (rand)
        {
            case (1):
                TankVragLeft();
                break;

            case (2):
                TankVragBack();
                break;

        }
    }




    /// <summary>
    /// Cases 2 and 4 both go back, so back is twice as likely as forward or left.
    /// </summary>
    void MoveTankFBL()
    {

        switch (rand)
        {
            case (1):
                TankVragForward();
                break;

            case (2):
                TankVragBack();
                break;

            case (3):
                TankVragLeft();
                break;
            case (4):
                TankVragBack();
                break;
        }
    }

        /// <summary>
        /// Right has cases 2 and 4, so it is twice as likely as forward or left.
        /// </summary>
        void MoveTankFRL()
    {
        

        switch (rand)
        {
            case (1):
                TankVragForward();
                break;

            case (2):
                TankVragRight();
                break;

            case (3):
                TankVragLeft();
                break;
            case (4):
                TankVragRight();
                break;
        }
    }

    void MoveTankBRL()
    {
        

        switch (rand)
        {
            case (1):
                TankVragBack();
                break;

            case (2):
                TankVragRight();
                break;

            case (3):
                TankVragLeft();
                break;

            case (4):
                TankVragRight();
                break;
        }
    }

    void MoveTankFBR()
    {
        

        switch (rand)
        {
            case (1):
                TankVragBack();
                break;

            case (2):
                TankVragRight();
                break;

            case (3):
                TankVragForward();
                break;

            case (4):
                TankVragRight();
                break;
        }
    }

    /// <summary>
    /// Right has cases 2 and 5, giving it two chances in five.
    /// </summary>
    void MoveTankFBRL()
    {
        

        switch (rand)
        {
            case (1):
                TankVragBack();
                break;

            case (2):
                TankVragRight();
                break;

            case (3):
                TankVragForward();
                break;

            case (4):
                TankVragLeft();
                break;

            case (5):
                TankVragRight();
                break;

        }
    }

    /// <summary>
    /// Turns one step toward 0 from either side: 180 turns down through 90, and -90 turns up. Only
    /// at exactly 0 does it set the heading, aim the ray up and move.
    /// </summary>
    public void TankVragForward()
    {
        if (angle != 0)
        {
            if (angle < 0)
            {
                angle += speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }
            else
            {
                angle -= speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }
        }
        else
        {
            moveForward = true;
            moveBack = false;
            moveLeft = false;
            moveRight = false;



            ray = new Ray(new Vector2(PosRay.position.x, PosRay.position.y),Vector2.up);


            transform.Translate(new Vector2(0f, 0.1f) * speedTankVrag);
        }

    }








    /// <summary>
    /// Target 180. Angles in [0,180) turn up, those above 180 turn down, and negative ones keep
    /// turning down to -180, which is stored as 180, the same heading. For example, -90 at speed 2
    /// reaches -180 after 45 calls.
    /// </summary>
    void TankVragBack()
    {
        if (angle != 180f)
        {
            if (angle < 0 && angle > -90)
            {
                angle -= speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }

            if (angle >= 0 && angle < 180)
            {
                angle += speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }

            if (angle > 180)
            {
                angle -= speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }

            if (angle > -180 && angle <= -90)
            {
                angle -= speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }

            if (angle == -180f)
                angle = 180;


        }
        else
        {
            moveForward = false;
            moveBack = true;
            moveLeft = false;
            moveRight = false;

            ray = new Ray(new Vector2(PosRay.position.x, PosRay.position.y), -Vector2.up);


            transform.Translate(new Vector2(0f, 0.1f) * speedTankVrag);
        }
    }



    /// <summary>
    /// Target 90: above 90 turns down, anything else turns up, so -90 passes through 0.
    /// </summary>
    void TankVragLeft()
    {
        if (angle != 90f)
        {
            if (angle > 90)
            {
                angle -= speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }
            else
            {
                angle += speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }

        }
        else
        {
            moveForward = false;
            moveBack = false;
            moveLeft = true;
            moveRight = false;


            ray = new Ray(new Vector2(PosRay.position.x, PosRay.position.y), -Vector2.right);


            transform.Translate(new Vector2(0f, 0.1f) * speedTankVrag);
        }
    }

    /// <summary>
    /// Target -90. Angles in (-90,90] turn down, those below -90 turn up, and those above 90 climb
    /// to 270, which is stored as -90. For example, 180 at speed 1 takes 90 calls.
    /// </summary>
    void TankVragRight()
    {
        if (angle != -90f)
        {
            if (angle > 90 && angle != 270)
            {
                angle += speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }

            if (angle <= 90 && angle > -90)
            {
                angle -= speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }
            if (angle < -90)
            {
                angle = angle + speedRotationTankVrag;
                transform.localRotation = Quaternion.Euler(0f, 0f, angle);
            }

            if (angle == 270)
                angle = -90;


        }
        else
        {
            moveForward = false;
            moveBack = false;
            moveLeft = false;
            moveRight = true;

            ray = new Ray(new Vector2(PosRay.position.x, PosRay.position.y), Vector2.right);


            transform.Translate(new Vector2(0f, 0.1f) * speedTankVrag);
        }
    }



    void RaketaFireTankVrag()
    {
        if (nextfireTankVrag < Time.time)
        {
            AudioSource.PlayClipAtPoint(fireClip, transform.position);
            nextfireTankVrag = Time.time + timeRaketaTankVrag;
            raketaTankVragClon =
                Instantiate(raketaTankVrag, startPoinRaketaVrag.transform.position,
                                          transform.localRotation) as GameObject;
        }

        // Runs on every call, not only after a shot, requesting a 3-second destroy of the shared
        // rocket.
        if (raketaTankVragClon)
        {
            Destroy(raketaTankVragClon, 3);
        }
    }
}
