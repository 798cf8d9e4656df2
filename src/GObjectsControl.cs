/*
 * Spawns copies of the TankVrag prefab at four entry points and of the Star prefab at a grid of 25
 * points, and moves both sides' projectiles each physics step. Awake places one enemy at every
 * entry point before Start arms two timers. After that, FixedUpdate counts tagged enemies. Below
 * 13, it spawns a pair at a pair of entry points that no tank occupies, either when fewer than two
 * enemies remain or when a random 20 to 34 second timer runs out. A separate timer drops one of
 * five star patterns every 60 seconds, and projectiles are found by tag, pushed along their local
 * y axis and given a 3 second destroy delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GObjectsControl : MonoBehaviour
{

    /// <summary>
    /// TankVrag is cloned at the entry points; TankPlayer is only read for its position when
    /// checking which entry points are occupied.
    /// </summary>
    public GameObject TankVrag, TankPlayer;

    /// <summary>
    /// The four entry points are only ever used in fixed pairs: 1 and 3, 1 and 2, and 2 and 4,
    /// matching dist13, dist12 and dist24 below.
    /// </summary>
    public GameObject Star, PointInstantiatePlayer, PointInstantiateVrag1, PointInstantiateVrag2, PointInstantiateVrag3, PointInstantiateVrag4;

    /// <summary>
    /// Spawn spots for Star copies; only their x and y are used, since z is forced to 0.04 in every
    /// CreatStar method.
    /// </summary>
    public Transform PointInstObj1, PointInstObj2, PointInstObj3, PointInstObj4, PointInstObj5, PointInstObj6, PointInstObj7, PointInstObj8, PointInstObj9, PointInstObj10,
        PointInstObj11, PointInstObj12, PointInstObj13, PointInstObj14, PointInstObj15, PointInstObj16, PointInstObj17, PointInstObj18, PointInstObj19, PointInstObj20,
        PointInstObj21, PointInstObj22, PointInstObj23, PointInstObj24, PointInstObj25
        ;

    GameObject[] shell;
    GameObject[] shellVrag;
    /// <summary>
    /// Rebuilt from a tag search on every FixedUpdate, so it holds the live enemy set for that step
    /// only.
    /// </summary>
    GameObject[] amountTankVrag;

    /// <summary>
    /// Shared by both projectile loops as units per second along each projectile's local y axis.
    /// </summary>
    float speedRaketaTank = 3f;
    /// <summary>
    /// time is when the next star batch is due, timeCreat is when a timed tank spawn is due, and
    /// the dist values hold the nearest tank distance to each entry-point pair.
    /// </summary>
    float time, timeCreat, dist13, dist12, dist24;
    int nextTime, nextCreatTank;
    /// <summary>
    /// Kept as a field, so if none of the checks below match, the switch reuses the value from the
    /// previous spawn.
    /// </summary>
    int rand;
    private void Awake()
    {

        // Runs before Start, so four enemies exist before either timer is set.
        CreatTankVtagP1();
        CreatTankVtagP2();
        CreatTankVtagP3();
        CreatTankVtagP4();

    }
    // Use this for initialization
    void Start()
    {
        // The first star batch comes 3 seconds after Start, and later batches come nextTime (60)
        // seconds apart.
        time = Time.time + 3;
        // The first timed tank spawn is due 40 seconds in, unless the enemy count drops below two
        // sooner.
        timeCreat = Time.time + 40;
        nextTime = 60;
    }

    void FixedUpdate()
    {        
        if (time < Time.time)
        {
            // The timer is pushed forward before spawning, so one batch is made per interval.
            time = Time.time + nextTime;
             CreatStarAndMina();
        }

        amountTankVrag = GameObject.FindGameObjectsWithTag("TankVrag");



        // New enemies are only added while fewer than 13 tagged tanks exist.
        if (amountTankVrag.Length < 13 || amountTankVrag == null)
        {
            // Example: with 5 enemies and the timer not yet due, nothing spawns; with 1 enemy, a
            // pair spawns at once and the timer is reset.
            if (amountTankVrag.Length < 2 || amountTankVrag == null || timeCreat < Time.time)
            {
                // The integer overload of Random.Range excludes its upper bound, so the next timed
                // spawn comes 20 to 34 seconds later.
                nextCreatTank = Random.Range(20, 35);
                timeCreat = nextCreatTank + Time.time;

                // With no enemies the loop doesn't run, so all three values stay 0.6 and every
                // pair counts as free.
                dist13 = dist12 = dist24 = 0.6f;
                for (int i = 0; i < amountTankVrag.Length; i++)
                {
                    // Each dist value starts at 0.6 before the loop and each tank (with the player)
                    // only lowers it to its nearest distance to a pair of entry points, so 0.6 or
                    // more means that no tank stands on that pair.
                    dist13 = Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag1.transform.position).magnitude) < dist13 ? Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag1.transform.position).magnitude) : dist13;
                    dist13 = Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag3.transform.position).magnitude) < dist13 ? Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag3.transform.position).magnitude) : dist13;
                    dist13 = Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag1.transform.position).magnitude) < dist13 ? Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag1.transform.position).magnitude) : dist13;
                    dist13 = Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag3.transform.position).magnitude) < dist13 ? Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag3.transform.position).magnitude) : dist13;
                    dist12 = Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag1.transform.position).magnitude) < dist12 ? Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag1.transform.position).magnitude) : dist12;
                    dist12 = Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag2.transform.position).magnitude) < dist12 ? Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag2.transform.position).magnitude) : dist12;
                    dist12 = Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag1.transform.position).magnitude) < dist12 ? Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag1.transform.position).magnitude) : dist12;
                    dist12 = Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag2.transform.position).magnitude) < dist12 ? Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag2.transform.position).magnitude) : dist12;
                    dist24 = Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag2.transform.position).magnitude) < dist24 ? Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag2.transform.position).magnitude) : dist24;
                    dist24 = Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag4.transform.position).magnitude) < dist24 ? Mathf.Abs((amountTankVrag[i].transform.position - PointInstantiateVrag4.transform.position).magnitude) : dist24;
                    dist24 = Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag2.transform.position).magnitude) < dist24 ? Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag2.transform.position).magnitude) : dist24;
                    dist24 = Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag4.transform.position).magnitude) < dist24 ? Mathf.Abs((TankPlayer.transform.position - PointInstantiateVrag4.transform.position).magnitude) : dist24;

                }

                if (dist12 >= 0.6f && dist13 >= 0.6f)
                {
                    // Yields 1 or 2, which select the 1 and 3 pair and the 1 and 2 pair in the
                    // switch.
                    rand = Random.Range(1, 3);
                }
                if (dist12 >= 0.6f && dist24 >= 0.6f)
                {
                    // Yields 2 or 3, which select the 1 and 2 pair and the 2 and 4 pair.
                    rand = Random.Range(2, 4);
                }
                // These checks run in order and each later match overwrites rand, so this one comes
                // after the two-pair cases: when all three pairs are free, its roll is kept.
                if (dist12 >= 0.6f && dist13 >= 0.6f && dist24 >= 0.6f)
                {
                    rand = Random.Range(1, 4);
                }
                // When exactly one pair is free, its case is chosen outright, overriding any roll
                // above.
                if (dist12 >= 0.6f && dist13 < 0.6f && dist24 < 0.6f)
                { rand = 2; }
                if (dist13 >= 0.6f && dist12 < 0.6f && dist24 < 0.6f)
                { rand = 1; }
                if (dist24 >= 0.6f && dist12 < 0.6f && dist13 < 0.6f)
                { rand = 3; }
                // A value of 0 matches no case, so nothing spawns, yet timeCreat was already moved
                // ahead by 20 to 34 seconds.
                if (dist12 < 0.6f && dist13 < 0.6f && dist24 < 0.6f)
                { rand = 0; }


                // If the 1 and 3 pair and the 2 and 4 pair are free while 1 and 2 is not, no check
                // above matches and rand keeps its earlier value.
                switch (rand)
                {
                    case 1: CreatTankVtagP1(); CreatTankVtagP3(); break;
                   case 2: CreatTankVtagP1(); CreatTankVtagP2(); break;
                    case 3: CreatTankVtagP2(); CreatTankVtagP4(); break;

                }
            }
        }

        // StartCoroutine runs the coroutine body right away up to its first yield, so the player's
        // projectiles move within this same step.
        if (UpravlenieTankPlayer.raketaTankPlayerClon != null)
            StartCoroutine(SpeedRaketaTankPlayer());

        if (IITankVrag.raketaTankVragClon != null)
        {
            // Every tagged enemy projectile is moved, not just the one the static reference points
            // to.
            shellVrag = GameObject.FindGameObjectsWithTag("RaketaTankVrag");

            foreach (GameObject sh in shellVrag)
            {
                // Translate uses local space by default, so each projectile flies along its own up
                // axis at 3 units per second.
                sh.transform.Translate(new Vector3(0, speedRaketaTank * Time.deltaTime, 0));
                // Called on every step for every projectile, each call asking Unity to destroy it
                // after 3 seconds.
                Destroy(sh, 3.0f);
            }

        }
    }
    IEnumerator SpeedRaketaTankPlayer()
    {
        // Same movement and destroy delay as the enemy loop, applied to objects tagged
        // raketaTankPlayer.
        shell = GameObject.FindGameObjectsWithTag("raketaTankPlayer");

        foreach (GameObject sh in shell)
        {
            sh.transform.Translate(new Vector3(0, speedRaketaTank * Time.deltaTime, 0));
            Destroy(sh, 3.0f);
        }
        yield return null;
    }


    void CreatStarAndMina()
    {
        // The range 1 to 6 excludes 6, so each of the five patterns is equally likely.
        int rand = Random.Range(1, 6);
        switch (rand)
        {
            case 1: CreatStar1(); break;
            case 2: CreatStar2(); break;
            case 3: CreatStar3(); break;
            case 4: CreatStar4(); break;
            case 5: CreatStar5(); break;            
        }

    }

    /// <summary>
    /// Each spawn copies both position and rotation from its entry point, so placed enemies start
    /// facing the way that point faces.
    /// </summary>
    public void CreatTankVtagP1()
    {
        Instantiate(TankVrag, PointInstantiateVrag1.transform.position, PointInstantiateVrag1.transform.rotation);
    }
    public void CreatTankVtagP2()
    {
        Instantiate(TankVrag, PointInstantiateVrag2.transform.position, PointInstantiateVrag2.transform.rotation);

    }
    public void CreatTankVtagP3()
    {
        Instantiate(TankVrag, PointInstantiateVrag3.transform.position, PointInstantiateVrag3.transform.rotation);

    }
    public void CreatTankVtagP4()
    {
        Instantiate(TankVrag, PointInstantiateVrag4.transform.position, PointInstantiateVrag4.transform.rotation);
    }

    void CreatStar1()
    {
        // Patterns place 5, 6, 7, 6 and 6 stars, and in some of them a star takes its rotation
        // from a different grid point than its position.
        Instantiate(Star, new Vector3(PointInstObj1.position.x, PointInstObj1.position.y, 0.04f), PointInstObj1.rotation);
        Instantiate(Star, new Vector3(PointInstObj6.position.x, PointInstObj6.position.y, 0.04f), PointInstObj5.rotation);
        Instantiate(Star, new Vector3(PointInstObj11.position.x, PointInstObj11.position.y, 0.04f), PointInstObj10.rotation);
        Instantiate(Star, new Vector3(PointInstObj16.position.x, PointInstObj16.position.y, 0.04f), PointInstObj15.rotation);
        Instantiate(Star, new Vector3(PointInstObj21.position.x, PointInstObj21.position.y, 0.04f), PointInstObj21.rotation);
    }

    void CreatStar2()
    {
        Instantiate(Star, new Vector3(PointInstObj2.position.x, PointInstObj2.position.y, 0.04f), PointInstObj2.rotation);
        Instantiate(Star, new Vector3(PointInstObj7.position.x, PointInstObj7.position.y, 0.04f), PointInstObj7.rotation);
        Instantiate(Star, new Vector3(PointInstObj12.position.x, PointInstObj12.position.y, 0.04f), PointInstObj12.rotation);
        Instantiate(Star, new Vector3(PointInstObj17.position.x, PointInstObj17.position.y, 0.04f), PointInstObj17.rotation);
        Instantiate(Star, new Vector3(PointInstObj22.position.x, PointInstObj22.position.y, 0.04f), PointInstObj22.rotation);
        // Point 16 is also used in pattern 1, so different patterns can overlap at some points.
        Instantiate(Star, new Vector3(PointInstObj16.position.x, PointInstObj16.position.y, 0.04f), PointInstObj22.rotation);
    }

    void CreatStar3()
    {
        Instantiate(Star, new Vector3(PointInstObj3.position.x, PointInstObj3.position.y, 0.04f), PointInstObj3.rotation);
        Instantiate(Star, new Vector3(PointInstObj8.position.x, PointInstObj8.position.y, 0.04f), PointInstObj8.rotation);
        Instantiate(Star, new Vector3(PointInstObj13.position.x, PointInstObj13.position.y, 0.04f), PointInstObj13.rotation);
        Instantiate(Star, new Vector3(PointInstObj18.position.x, PointInstObj18.position.y, 0.04f), PointInstObj18.rotation);
        Instantiate(Star, new Vector3(PointInstObj23.position.x, PointInstObj23.position.y, 0.04f), PointInstObj23.rotation);
        // This pattern is the largest, with seven stars, reusing points 6 and 19 from other
        // patterns.
        Instantiate(Star, new Vector3(PointInstObj6.position.x, PointInstObj6.position.y, 0.04f), PointInstObj6.rotation);
        Instantiate(Star, new Vector3(PointInstObj19.position.x, PointInstObj19.position.y, 0.04f), PointInstObj19.rotation);
    }

    void CreatStar4()
    {
        Instantiate(Star, new Vector3(PointInstObj4.position.x, PointInstObj4.position.y, 0.04f), PointInstObj1.rotation);
        Instantiate(Star, new Vector3(PointInstObj9.position.x, PointInstObj9.position.y, 0.04f), PointInstObj5.rotation);
        Instantiate(Star, new Vector3(PointInstObj14.position.x, PointInstObj14.position.y, 0.04f), PointInstObj10.rotation);
        Instantiate(Star, new Vector3(PointInstObj19.position.x, PointInstObj19.position.y, 0.04f), PointInstObj15.rotation);
        Instantiate(Star, new Vector3(PointInstObj24.position.x, PointInstObj24.position.y, 0.04f), PointInstObj24.rotation);
        Instantiate(Star, new Vector3(PointInstObj17.position.x, PointInstObj17.position.y, 0.04f), PointInstObj17.rotation);
    }

    void CreatStar5()
    {
        Instantiate(Star, new Vector3(PointInstObj5.position.x, PointInstObj5.position.y, 0.04f), PointInstObj1.rotation);
        Instantiate(Star, new Vector3(PointInstObj10.position.x, PointInstObj10.position.y, 0.04f), PointInstObj10.rotation);
        Instantiate(Star, new Vector3(PointInstObj15.position.x, PointInstObj15.position.y, 0.04f), PointInstObj15.rotation);
        Instantiate(Star, new Vector3(PointInstObj20.position.x, PointInstObj20.position.y, 0.04f), PointInstObj20.rotation);
        Instantiate(Star, new Vector3(PointInstObj25.position.x, PointInstObj25.position.y, 0.04f), PointInstObj25.rotation);
        // Point 13 also appears in pattern 3, so a star can show up there in two of the five
        // patterns.
        Instantiate(Star, new Vector3(PointInstObj13.position.x, PointInstObj13.position.y, 0.04f), PointInstObj17.rotation);
    }
}
