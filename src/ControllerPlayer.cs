/*
 * Drives the main menu. Awake restores the saved cash, unlocked maps and music and sound switches
 * from PlayerPrefs and shows the matching buttons. Update keeps the cash label and the sound pause
 * in line with the saved values. The parameterless methods change that state and write it back,
 * and buying a map spends the cash stored under PCash. The chosen level is kept in the static
 * LevelNumber, which outlives the scene change that MapLoad makes.
 */
using UnityEngine;


public class ControllerPlayer : MonoBehaviour {

    public GameObject Map1;
    public GameObject Map2;
    public GameObject map2Button;
    public GameObject Map3;
    public GameObject map3Button;
    public GameObject notMoney;
    public GameObject B_Play;
    public GameObject B_Opt;
    public GameObject B_OptAct;
    public GameObject B_Back;
    public GameObject B_Mus;
    public GameObject B_MusF;
    public GameObject B_Sound;
    public GameObject B_SoundF;
    private int MusicActive = 1;
    private int SoundActive = 1;
    public GameObject WinOpt;
    public GameObject WinMenuApg;
    public GameObject WinMM;
    public GameObject VkladkaMaps;
    public GameObject music;
    public GameObject Listener;
    private int map2Open = 0;

    public UILabel mainCash;

    /// <summary>
    /// This is static, so the value set by the MenuApgM methods is still there after
    /// Application.LoadLevel replaces the scene.
    /// </summary>
    public static int LevelNumber;

    bool backMM = false;

    Vector2 PosMenuApg;
    public AnimationClip VkladkaMapClip;
    public AnimationClip WinMMClip;
    public AnimationClip WinApgClip;
    // Use this for initialization
    void Awake () {

        // Popups and alternate button states start hidden, and the saved settings below switch on
        // the ones that apply.
        notMoney.active = false;
        B_OptAct.active = false;
        WinOpt.active = false;
        B_MusF.active = false;
        B_SoundF.active = false;



        PosMenuApg = new Vector2(0, -1100);

        // With no saved cash, the label keeps whatever text it has in the scene.
        if (PlayerPrefs.HasKey("PCash"))
        {

            mainCash.text = PlayerPrefs.GetInt("PCash").ToString();
        }

        // A saved value other than 1 matches neither branch, so Map2 and its unlock button keep
        // their scene state. Only a missing key forces the locked layout.
        if (PlayerPrefs.HasKey("map2Open"))
        {
            if (PlayerPrefs.GetInt("map2Open") == 1)
            {
                Map2.active = true;
                map2Button.active = false;
            }
        }
        else
        {
            Map2.active = false;
            map2Button.active = true;
        }

        if (PlayerPrefs.HasKey("map3Open"))
        {
            if (PlayerPrefs.GetInt("map3Open") == 1)
            {
                Map3.active = true;
                map3Button.active = false;
            }
        }
        else
        {
            Map3.active = false;
            map3Button.active = true;
        }

        // SoundActive starts at 1, so a missing key means sound is on, and any stored value other
        // than 0 also counts as on.
        if (PlayerPrefs.HasKey("SoundActive"))
        {
            SoundActive = PlayerPrefs.GetInt("SoundActive");
        }
        if (SoundActive == 0)
        {
            AudioListener.pause = true;
            B_SoundF.active = true;
            B_Sound.active = false;
        }
        else
        {
            AudioListener.pause = false;
            B_Sound.active = true;
            B_SoundF.active = false;
        }

        if (PlayerPrefs.HasKey("MusicActive"))
        {
            MusicActive = PlayerPrefs.GetInt("MusicActive");


        }

        if (MusicActive == 0)
        {
            music.GetComponent<AudioSource>().enabled = false;
            B_MusF.active = true;
            B_Mus.active = false;
        }
        else
        {
            music.GetComponent<AudioSource>().enabled = true;
            B_MusF.active = false;
            B_Mus.active = true;
        }
    }

    // Update is called once per frame
    void Update () {

        // Pauses the listener again whenever sound is off and the listener has been unpaused, so
        // the stored choice is applied on each frame.
        if (SoundActive == 0 && !AudioListener.pause) {
            AudioListener.pause = true;
        }

        // Reading PlayerPrefs on each frame lets a purchase in OpenMap2 or OpenMap3 show on the
        // label at once.
        if (PlayerPrefs.HasKey("PCash"))
        {

            mainCash.text = PlayerPrefs.GetInt("PCash").ToString();
        }


        // GetKey is true on every frame the key is held down.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void BackM()
    {
    }
    void MapLoad()
    {
        Application.LoadLevel("Loading");
    }
    /// <summary>
    /// Each MenuApgM method only picks the level and hides the no-money popup; the scene is loaded
    /// in MapLoad.
    /// </summary>
    void MenuApgM1()
    {
        backMM = false;
        CloseMenuNotMoney();
        LevelNumber = 1;
    }
    void MenuApgM2()
    {
        backMM = false;
        CloseMenuNotMoney();
        LevelNumber = 2;
    }
    void MenuApgM3()
    {
        backMM = false;
        CloseMenuNotMoney();
        LevelNumber = 3;
    }

    /// <summary>
    /// Costs 100000. With 150000 saved, 50000 is written back and map2Open is set to 1. With 90000
    /// saved, or with no PCash key, only the notMoney popup appears. The unlock button is not
    /// hidden here; Awake hides it on the next load.
    /// </summary>
    void OpenMap2()
    {
        int ap = 0;
        if (PlayerPrefs.HasKey("PCash"))
        {
            ap = PlayerPrefs.GetInt("PCash");
        }
        if (ap >= 100000)
        {
            ap = ap - 100000; 
            Map2.active = true;
            
            PlayerPrefs.SetInt("PCash", ap);
            
            PlayerPrefs.SetInt("map2Open", 1);
        }
        else
        {
            notMoney.active = true;
        }
    }
    /// <summary>
    /// Works like OpenMap2, at a price of 200000 and with the map3Open key.
    /// </summary>
    void OpenMap3()
    {
        int ap = 0;
        if (PlayerPrefs.HasKey("PCash"))
        {
            ap = PlayerPrefs.GetInt("PCash");
        }
        if (ap >= 200000)
        {
            ap = ap - 200000;
            Map3.active = true;
            PlayerPrefs.SetInt("PCash", ap);
            PlayerPrefs.SetInt("map3Open", 1);
        }
        else
        {
            notMoney.active = true;
        }
    }
        
    void CloseMenuNotMoney()
    {
        notMoney.active = false;
    }
    void Options()
    {
        CloseMenuNotMoney();
        B_Opt.active = false;
        B_OptAct.active = true;
        WinOpt.active = true;
        WinOpt.GetComponent<Animator>().enabled = true;
    }
    void OptionsAct()
    {
        WinOpt.active = false;
        B_OptAct.active = false;
        B_Opt.active = true;

    }

    /// <summary>
    /// Turns music off by disabling the AudioSource on the music object and saves 0 at once; MusicF
    /// does the reverse.
    /// </summary>
    void MusicAct()
    {
        MusicActive = 0;
        music.GetComponent<AudioSource>().enabled = false;
        B_MusF.active = true;
        B_Mus.active = false;
        PlayerPrefs.SetInt("MusicActive", 0);
        PlayerPrefs.Save();
    }
    void MusicF()
    {
        MusicActive = 1;
        music.GetComponent<AudioSource>().enabled = true;
        B_MusF.active = false;
        B_Mus.active = true;
        PlayerPrefs.SetInt("MusicActive", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Pausing AudioListener silences all audio. The flag is saved, so Awake and Update restore the
    /// pause.
    /// </summary>
    void SoundAct()
    {
        SoundActive =0;
        AudioListener.pause = true;
        B_SoundF.active = true;
        B_Sound.active = false;
        PlayerPrefs.SetInt("SoundActive", 0);
        PlayerPrefs.Save();
    }

    void SoundF()
    {
        SoundActive = 1;
        AudioListener.pause = false;
        B_Sound.active = true;
        B_SoundF.active = false;



        PlayerPrefs.SetInt("SoundActive", 1);
        PlayerPrefs.Save();
    }


  
}
