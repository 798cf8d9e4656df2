/*
 * Runs the upgrade shop: choosing motor, turning, shell or mine shows that item and sets
 * ButtonAct, and Buy then charges "PCash" and saves the new stage, price and stat. Update re-reads
 * these keys every frame, so labels follow a purchase. Motor caps at stage 10, turning and shell
 * at 6, and mines have no cap at a fixed 700. The capped items start from stage 1 and prices 5000,
 * 5500 and 7200 when keys are missing.
 */
using UnityEngine;

public class Purchas : MonoBehaviour
{
    public GameObject B_Motor;
    public GameObject B_Rotate;
    public GameObject B_Shell;
    public GameObject B_Mine;
    public GameObject B_Buy;
    public GameObject info;
    public GameObject notMoney;

    public UILabel stageMotor;
    public UILabel stageMine;
    public UILabel stageRotate;
    public UILabel stageShell;
    public UILabel priceApg;

    /// <summary>
    /// 1 motor, 2 turning, 3 shell, 4 mine; at 0 Buy only re-saves cash.
    /// </summary>
    private int ButtonAct;
    private int priceImpro;
    /// <summary>
    /// If "PCash" is absent it keeps its previous value, 0 on first use.
    /// </summary>
    private int Cash;

    void Start()
    {
        B_Motor.active = false;
        B_Rotate.active = false;
        B_Shell.active = false;
        B_Mine.active = false;
        B_Buy.active = false;
        notMoney.active = false;
        priceApg.active = false;
    }

    void Update()
    {
        //Загружаем стадию улучшений
        if (PlayerPrefs.HasKey("PStageMotor"))
        {
            // Labels change only once a stage is saved, so they keep their scene text until the
            // first purchase.
            stageMotor.text = PlayerPrefs.GetInt("PStageMotor").ToString();
        }
        if (PlayerPrefs.HasKey("PStageMine"))
        {
            stageMine.text = PlayerPrefs.GetInt("PStageMine").ToString();
        }
        if (PlayerPrefs.HasKey("PStageRotate"))
        {
            stageRotate.text = PlayerPrefs.GetInt("PStageRotate").ToString();
        }
        if (PlayerPrefs.HasKey("PStageShell"))
        {
            stageShell.text = PlayerPrefs.GetInt("PStageShell").ToString();
        }

        // A maxed item shows an empty price.
        if (B_Motor.active)
        {
            if (PlayerPrefs.HasKey("PPriceMotor"))
            {
                if (PlayerPrefs.GetInt("PStageMotor") == 10)
                {
                    priceApg.text = string.Empty;
                }
                else
                {
                    priceApg.text = PlayerPrefs.GetInt("PPriceMotor").ToString() + "$";
                }
            }
            else
            {
                priceApg.text = "5000$";
            }
        }
        if (B_Rotate.active)
        {
            if (PlayerPrefs.HasKey("PPriceRotate"))
            {
                if (PlayerPrefs.GetInt("PStageRotate") == 6)
                {
                    priceApg.text = string.Empty;
                }
                else
                {
                    priceApg.text = PlayerPrefs.GetInt("PPriceRotate").ToString() + "$";
                }
            }
            else
            {
                priceApg.text = "5500$";
            }
        }
        if (B_Shell.active)
        {
            if (PlayerPrefs.HasKey("PPriceShell"))
            {
                if (PlayerPrefs.GetInt("PStageShell") == 6)
                {
                    priceApg.text = string.Empty;
                }
                else
                {
                    priceApg.text = PlayerPrefs.GetInt("PPriceShell").ToString() + "$";
                }
            }
            else
            {
                priceApg.text = "7200$";
            }
        }
        if (B_Mine.active)
        {
            priceApg.text = "700$";
        }
    }

    void OkNotMoney()
    {
        notMoney.active = false;
        info.active = true;
    }
    void MotorApg()
    {
        B_Rotate.active = false;
        B_Shell.active = false;
        B_Mine.active = false;
        notMoney.active = false;
        info.active = false;
        B_Motor.active = true;
        // GetInt returns 0 for a missing key, so a never-upgraded motor counts as not maxed.
        if (PlayerPrefs.GetInt("PStageMotor") != 10)
        {
            B_Buy.active = true;
            priceApg.active = true;
        }
        else
        {
            B_Buy.active = false;
            priceApg.active = false;
        }
         ButtonAct = 1;
    }

    void RotateApg()
    {
        B_Motor.active = false;
        B_Shell.active = false;
        B_Mine.active = false;
        notMoney.active = false;
        info.active = false;
        B_Rotate.active = true;
        if (PlayerPrefs.GetInt("PStageRotate") != 6)
        {
            B_Buy.active = true;
            priceApg.active = true;
        }
        else
        {
            B_Buy.active = false;
            priceApg.active = false;
        }
        ButtonAct = 2;
    }

    void ShellApg()
    {
        B_Motor.active = false;
        B_Rotate.active = false;
        B_Mine.active = false;
        notMoney.active = false;
        info.active = false;
        B_Shell.active = true;
        if (PlayerPrefs.GetInt("PStageShell") != 6)
        {
            B_Buy.active = true;
            priceApg.active = true;
        }
        else
        {
            B_Buy.active = false;
            priceApg.active = false;
        }
        ButtonAct = 3;
    }

    /// <summary>
    /// No stage limit, so the buy button and price always show.
    /// </summary>
    void MineApg()
    {
        B_Motor.active = false;
        B_Shell.active = false;
        notMoney.active = false;
        info.active = false;
        B_Rotate.active = false;
        priceApg.active = true;
        B_Mine.active = true;
        B_Buy.active = true;
        ButtonAct = 4;
    }

    /// <summary>
    /// Each branch reads price, stage and stat with defaults, advancing and saving all three on
    /// success. On failure it hides the item and shows notMoney unless the item is maxed; cash is
    /// saved at the end either way.
    /// </summary>
    void Buy()
    {
        if (PlayerPrefs.HasKey("PCash"))
        {
            Cash = PlayerPrefs.GetInt("PCash");
        }
        switch (ButtonAct)
        {
            case 1:
                int priceM = 5000;
                int stageM = 1;
                float speedM = 0.03F;

                if (PlayerPrefs.HasKey("PPriceMotor"))
                {
                    priceM = PlayerPrefs.GetInt("PPriceMotor");
                }
                if (PlayerPrefs.HasKey("PStageMotor"))
                {
                    stageM = PlayerPrefs.GetInt("PStageMotor");
                }
                if (PlayerPrefs.HasKey("PSpeedTankPL"))
                {
                    speedM = PlayerPrefs.GetFloat("PSpeedTankPL");
                }

                // E.g. stage 1 with 12000 cash: cash 7000, stage 2, next price 10000, speed 0.04.
                if (Cash >= priceM && stageM != 10)
                {
                    Cash -= priceM;
                    stageM += 1;
                    priceM += 5000;
                    speedM += 0.01f;
                    PlayerPrefs.SetInt("PPriceMotor", priceM);
                    PlayerPrefs.SetInt("PStageMotor", stageM);
                    PlayerPrefs.SetFloat("PSpeedTankPL", speedM);
                    PlayerPrefs.Save();
                }
                else
                {
                    // Reached both when cash is short and when maxed; only the first shows
                    // notMoney.
                    if (PlayerPrefs.GetInt("PStageMotor") != 10)
                    {
                        notMoney.active = true;
                    }
                    B_Buy.active = false;
                    B_Motor.active = false;
                    priceApg.active = false;
                }
                break;
            case 2:
                int priceR = 5500;
                int stageR = 1;

                int spR = 1;

                if (PlayerPrefs.HasKey("PPriceRotate"))
                {
                    priceR = PlayerPrefs.GetInt("PPriceRotate");
                }
                if (PlayerPrefs.HasKey("PStageRotate"))
                {
                    stageR = PlayerPrefs.GetInt("PStageRotate");
                }
                if (PlayerPrefs.HasKey("PSpeedTankRotate"))
                {
                    spR = PlayerPrefs.GetInt("PSpeedTankRotate");
                }

                // Prices run 5500, 10500, 15500, 20500, 25500, and the final step adds 10000,
                // giving 35500 at the cap.
                if (Cash >= priceR && stageR != 6)
                {
                    Cash -= priceR;
                    if (stageR == 5)
                    {
                        priceR += 10000;
                    }
                    else
                    {
                        priceR += 5000;
                    }
                    // The stat is set from the stage before buying, not added: stages 1–5 give 2,
                    // 5, 9, 10, 15.
                    switch (stageR)
                    {
                        case 1:
                            spR = 2;
                            break;
                        case 2:
                            spR = 5;
                            break;
                        case 3:
                            spR = 9;
                            break;
                        case 4:
                            spR = 10;
                            break;
                        case 5:
                            spR = 15;
                            break;
                    }
                    stageR += 1;
                    PlayerPrefs.SetInt("PPriceRotate", priceR);
                    PlayerPrefs.SetInt("PStageRotate", stageR);
                    PlayerPrefs.SetInt("PSpeedTankRotate", spR);
                    PlayerPrefs.Save();
                }
                else
                {
                    if (PlayerPrefs.GetInt("PStageRotate") != 6)
                    {
                        notMoney.active = true;
                    }
                    B_Buy.active = false;
                    B_Rotate.active = false;
                    priceApg.active = false;
                }
                break;
            case 3:
                int priceS = 7200;
                int stageS = 1;

                float spS = 3;

                if (PlayerPrefs.HasKey("PPriceShell"))
                {
                    priceS = PlayerPrefs.GetInt("PPriceShell");
                }
                if (PlayerPrefs.HasKey("PStageShell"))
                {
                    stageS = PlayerPrefs.GetInt("PStageShell");
                }
                if (PlayerPrefs.HasKey("PSpeedTankReload"))
                {
                    spS = PlayerPrefs.GetFloat("PSpeedTankReload");
                }

                // Each stage costs 9000 more and lowers reload by 0.5: prices run 7200, 16200,
                // 25200, 34200, 43200, and reload goes from 3 to 0.5 at stage 6.
                if (Cash >= priceS && stageS != 6)
                {
                    Cash -= priceS;
                    stageS += 1;
                    priceS += 9000;
                    spS -= 0.5f;
                   
                    PlayerPrefs.SetInt("PPriceShell", priceS);
                    PlayerPrefs.SetInt("PStageShell", stageS);
                    PlayerPrefs.SetFloat("PSpeedTankReload", spS);
                    PlayerPrefs.Save();
                }
                else
                {
                    if (PlayerPrefs.GetInt("PStageShell") != 6)
                    {
                        notMoney.active = true;
                    }
                    B_Buy.active = false;
                    B_Shell.active = false;
                    priceApg.active = false;
                }
                break;
            case 4:

                int minaStage = 0;

                if (PlayerPrefs.HasKey("PStageMine"))
                {
                    minaStage = PlayerPrefs.GetInt("PStageMine");
                }

                if (Cash >= 700)
                {
                    Cash -= 700;
                    minaStage += 1;
                }
                else
                {
                    notMoney.active = true;
                    B_Buy.active = false;
                    B_Mine.active = false;
                    priceApg.active = false;
                }
                // Saved in both branches, unchanged after a failed buy.
                PlayerPrefs.SetInt("PStageMine", minaStage);
                PlayerPrefs.Save();
                break;
        }
        // Written even when nothing was bought, so a missing key gets the field's current value.
        PlayerPrefs.SetInt("PCash", Cash);
        PlayerPrefs.Save();
    }
}
