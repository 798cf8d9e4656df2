/*
 * Runs the pause and game-over screens: it applies the saved sound and music settings, shows or
 * hides the ad, and adds a 5000 bonus every 420 s of play. After game over it waits 2 s, then
 * shows earnings of 600 per tank and 1200 per star plus bonus. MCash adds these to
 * ControlMeneger.MainCash under "PCash", the key Purchas reads; LoadMM banks earnings before
 * leaving, LoadMeinMenu does not.
 */
using UnityEngine;
using System.Collections;

public class MenuGamOver : MonoBehaviour
{
    public GameObject B_Pause;
    public GameObject GameOv;
    public GameObject pl;
    public GameObject mina;
    public GameObject musicGame;
    public GameObject WinPause;
    public GameObject admob;
    public GameObject L_bon;
    public GameObject ListenerG;


    public UILabel CountTGameOv;
    public UILabel CountStarGameOv;
    public UILabel BonusGOv;
    public UILabel Cash;
    public UILabel L_bonus;

    private float zaderjka = 2;
    private float timerAdmob;
    private float timerBonus;
    private float iPlus;
    private float nf;

    private int bonus;
    private int tbon;
    private int secBonus;

    public static byte saved;

    GameObject[] tvrag;

    public static bool G_Over;

    bool tanks;
    bool stars;

    int MusicActive = 1;
    int SoundActive = 1;

    /// <summary>
    /// A stored 0 pauses all audio or disables the music source; missing keys leave both on.
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.HasKey("SoundActive"))
        {
            SoundActive = PlayerPrefs.GetInt("SoundActive");
            if (SoundActive == 0)
            {
                AudioListener.pause = true;
            }
            else
            {
                AudioListener.pause = false;
            }
        }
        if (PlayerPrefs.HasKey("MusicActive"))
        {
            MusicActive = PlayerPrefs.GetInt("MusicActive");
            if (MusicActive == 0)
            {
                musicGame.GetComponent<AudioSource>().enabled = false;
            }
            else
            {
                musicGame.GetComponent<AudioSource>().enabled = true;
            }
        }
    }

    void Start()
    {
        L_bon.active = false;
        bonus = 0;
        tbon = 3;
        secBonus = 420;
        nf = 1.5F;
        WinPause.active = false;
        timerAdmob = Time.time;
        timerBonus = Time.time + secBonus;

        G_Over = false;

        tanks = false;
        stars = false;
    }

    void Update()
    {
        if (AudioListener.pause == false
            && SoundActive == 0)
        {
            AudioListener.pause = true;
        }

        // While game over or paused the ad is shown every frame; otherwise a showing ad is hidden
        // after a countdown.
        if (destPlayer.gameOver ||
            WinPause.active)
        {
            StartCoroutine(admobShow());
        }
        else if (AdMobPlugin.admobShow)
        {
            // Sec lowers nf by 1 each second: 1.5, 0.5, -0.5 hides the ad about 2 s in, and -1.5
            // resets it to 1.5.
            if (nf <= -1)
                nf = 1.5F;
            if (!IsInvoking("Sec"))
                Invoke("Sec", 1.0F);

            if (nf <= 0)
                admob.GetComponent<AdMobPlugin>().Hide();
        }
        if (timerBonus < Time.time && destPlayer.gameOver != true)
        {
            timerBonus = Time.time + secBonus;
            Bonus();
        }
        // Bon lowers tbon once per second and the label hides at 0; -1 or below restarts it at 3
        // for the next bonus.
        if (L_bon.active)
        {
            if (tbon <= -1)
                tbon = 3;
            if (!IsInvoking("Bon"))
                Invoke("Bon", 1.0F);

            if (tbon <= 0)
                L_bon.active = false;
        }
        if (destPlayer.gameOver == true)
        {
            B_Pause.active = false;
            mina.active = false;

            // zaderjka is reset only in LoadMM, so once it expires the labels and DisableSound run
            // every game-over frame.
            zaderjka -= Time.deltaTime;
            if (zaderjka <= 0)
            {
                GameOv.GetComponent<Animator>().enabled = true;

                CountTGameOv.text = "Tanks: " +
                                    (ControlMeneger.amountTank * 600).ToString() + " $";
                CountStarGameOv.text = "Stars: " +
                                       (ControlMeneger.amountStar * 1200).ToString() + " $";
                BonusGOv.text = "Bonus: " + bonus + " $";

                if (ControlMeneger.amountTank == 00 &&
                    ControlMeneger.amountStar == 00 &&
                    bonus == 0)
                {
                    CountTGameOv.text = "Tanks: 0 $";
                    CountStarGameOv.text = "Stars: 0 $";
                    BonusGOv.text = "Bonus: 0 $";
                    Cash.text = "Cash: 0 $";
                }
                else
                {
                    // E.g. 3 tanks, 1 star and one bonus: 1800 + 1200 + 5000 = 8000.
                    Cash.text = "Cash: " +
                                (ControlMeneger.amountTank * 600 +
                                ControlMeneger.amountStar * 1200 +
                                bonus).ToString() + " $";
                }

                DisableSound();
                
            }
        }
    }

    void Bonus()
    {
        bonus += 5000;
        L_bonus.text = "Bonus: \n" + bonus.ToString() + " $";
        L_bon.active = true;
    }

    void Bon()
    {
        tbon--;
    }

    IEnumerator admobShow()
    {
        admob.GetComponent<AdMobPlugin>().Show();
        yield return new WaitForSeconds(20);
    }
    void Sec()
    {
        nf--;
    }

    void DisableSound()
    {
        // Each object tagged "TankVrag" must carry both an AudioSource and IITankVrag.
        tvrag = GameObject.FindGameObjectsWithTag("TankVrag");
        if (tvrag != null)
        {
            foreach (GameObject tank in tvrag)
            {
                tank.GetComponent<AudioSource>().enabled = false;
                tank.GetComponent<IITankVrag>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Adds this round's earnings to the saved total; LoadMM clears the counters right after.
    /// </summary>
    void MCash()
    {
            ControlMeneger.MainCash += ControlMeneger.amountTank * 600 +
                                       ControlMeneger.amountStar * 1200 + bonus;

            PlayerPrefs.SetInt("PCash", ControlMeneger.MainCash);

            PlayerPrefs.Save();
    }
    void LoadMM()
    {
        MCash();
        zaderjka = 2;
        ControlMeneger.amountTank = 0;
        ControlMeneger.amountStar = 0;
        destPlayer.gameOver = false;
        G_Over = true;
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Restores normal time so the next scene does not start frozen.
    /// </summary>
    void LoadMeinMenu()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        G_Over = true;
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Toggles on Time.timeScale: at 1 it opens the pause window, hides objects, mutes the listener
    /// and freezes time. Otherwise it reverses this, re-enabling sound and music only where the
    /// saved settings allow.
    /// </summary>
    void PauseG()
    {
        if (Time.timeScale == 1)
        {
            
            WinPause.active = true;
            B_Pause.active = false;
            ListenerG.GetComponent<AudioListener>().enabled = false;
            pl.active = false;
            mina.active = false;
            musicGame.active = false;
            Time.timeScale = 0;
        }
        else
        {
            admob.GetComponent<AdMobPlugin>().Hide();
            WinPause.active = false;
            B_Pause.active = true;
            if (SoundActive != 0)
            {
                ListenerG.GetComponent<AudioListener>().enabled = true;
            }
            if (MusicActive != 0)
            {
                musicGame.active = true;
            }
            pl.active = true;
            mina.active = true;
            Time.timeScale = 1;
        }
    }

}
