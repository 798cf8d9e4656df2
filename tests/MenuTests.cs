/*
 * Drives the main menu by clicks, on a fresh run per test, with PlayerPrefs seeded through Start.
 * Each test checks the screen's shown names, the saved prefs and a few game statics. Shown returns
 * whole names, so Contains and DoesNotContain match exact entries, not prefixes.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void MenuOpens()
    {
        Start(("PCash", 150000), ("map2Open", 1), ("SoundActive", 0), ("MusicActive", 0));
        var screen = Do("wait 0.02");
        Assert.Contains("mainCash: 150000", screen);
        Assert.Contains("sound paused", screen);
        // The locked third map shows as map3Button, the F variants of the music and sound buttons
        // appear with both settings at 0, and no music entry is shown.
        Assert.Equal(new[] { "Map1", "Map2", "map3Button", "B_MusF", "B_SoundF" },
            System.Array.FindAll(Shown(screen), n => n.StartsWith("Map") || n.StartsWith("map") || n.StartsWith("B_Mus") || n.StartsWith("B_Sound") || n == "music"));

        // A direct PlayerPrefs change shows on the next 0.02 s step.
        PlayerPrefs.SetInt("PCash", 7);
        Assert.Contains("mainCash: 7", Do("wait 0.02"));
    }

    [Fact]
    public void UnlockMap()
    {
        Start(("PCash", 250000));
        var screen = Do("click OpenMap2");
        // Opening map 2 costs 100000, taking 250000 down to 150000.
        Assert.Contains("mainCash: 150000", screen);
        Assert.Contains("Map2", Shown(screen));
        Assert.Equal(1, PlayerPrefs.GetInt("map2Open"));

        // Map 3 can't be opened with the 150000 left, so the cash stays, notMoney shows and no key
        // is saved.
        screen = Do("click OpenMap3");
        Assert.Contains("mainCash: 150000", screen);
        Assert.Contains("notMoney", Shown(screen));
        Assert.DoesNotContain("Map3", Shown(screen));
        Assert.False(PlayerPrefs.HasKey("map3Open"));
        Assert.DoesNotContain("notMoney", Shown(Do("click CloseMenuNotMoney")));

        // Selecting the locked map 3 after map 2 leaves LevelNumber at 2.
        Do("click MenuApgM2", "click MenuApgM3");
        Assert.Equal(2, ControllerPlayer.LevelNumber);
    }

    [Fact]
    public void StartLevel()
    {
        Start(("map2Open", 1));
        Assert.Equal("Loading", Do("click MenuApgM2", "click MapLoad").Split('\n')[0].Split(' ')[1]);
        Do("wait 0.04");
        Assert.Equal("Map2", Application.loadedLevelName);
        var enemy = Enemies[0].transform;
        float y = enemy.position.y;
        Do("wait 1");
        // Map 2 enemies climb 0.2 in 1 s, against 0.15 on map 1.
        Assert.Equal(0.2f, enemy.position.y - y, 3);

        Map(1);
        enemy = Enemies[0].transform;
        y = enemy.position.y;
        Do("wait 1");
        Assert.Equal(0.15f, enemy.position.y - y, 3);
    }

    [Fact]
    public void Options()
    {
        Start();
        var shown = Shown(Do("click Options"));
        Assert.Contains("WinOpt", shown);
        Assert.Contains("B_OptAct", shown);
        // B_Opt is swapped for B_OptAct while the options window is open.
        Assert.DoesNotContain("B_Opt", shown);
        shown = Shown(Do("click OptionsAct"));
        Assert.DoesNotContain("WinOpt", shown);
        Assert.Contains("B_Opt", shown);
    }

    [Fact]
    public void Music()
    {
        Start();
        var shown = Shown(Do("click MusicAct"));
        Assert.DoesNotContain("music", shown);
        Assert.Contains("B_MusF", shown);
        Assert.Equal("0", Saved("MusicActive"));
        Assert.DoesNotContain("musicGame", Shown(Do("click MenuApgM1", "click MapLoad", "wait 0.04")));

        // A new Start uses a fresh prefs file, so music is on again before the two clicks.
        Start();
        Assert.Contains("music", Shown(Do("click MusicAct", "click MusicF")));
        Assert.Equal("1", Saved("MusicActive"));
    }

    [Fact]
    public void Sound()
    {
        Start();
        Assert.Contains("sound paused", Do("click SoundAct"));
        Assert.Equal("0", Saved("SoundActive"));
        // Clearing the pause by hand checks that the off setting is applied again on the next
        // step, in the menu and after map 1 loads.
        AudioListener.pause = false;
        Assert.Contains("sound paused", Do("wait 0.02"));
        Do("click MenuApgM1", "click MapLoad", "wait 0.04");
        AudioListener.pause = false;
        Assert.Contains("sound paused", Do("wait 0.02"));

        Start();
        Assert.DoesNotContain("sound paused", Do("click SoundAct", "click SoundF"));
        Assert.Equal("1", Saved("SoundActive"));
    }

    [Fact]
    public void Quit()
    {
        Start();
        Do("wait 1");
        Assert.False(Driver.quit);
        Do("key Escape");
        Assert.True(Driver.quit);
    }

    [Fact]
    public void Shop()
    {
        Start(("PCash", 5000));
        // Buying the motor upgrade for 5000 raises its next price to 10000 and the saved speed
        // from 0.03 to 0.04.
        Assert.Contains("priceApg: 5000$", Do("click MotorApg"));
        var screen = Do("click Buy");
        Assert.Contains("mainCash: 0", screen);
        Assert.Contains("priceApg: 10000$", screen);
        Assert.Contains("stageMotor: 2", screen);
        Assert.Equal("0.04", Saved("PSpeedTankPL"));
        Assert.Contains("priceApg: 5500$", Do("click RotateApg"));
        Assert.Contains("priceApg: 7200$", Do("click ShellApg"));
        Assert.Contains("priceApg: 700$", Do("click MineApg"));

        // Trying the 700 mine upgrade with 0 cash opens notMoney and hides the Buy and Mine
        // buttons until OK is clicked.
        var shown = Shown(Do("click Buy"));
        Assert.Contains("notMoney", shown);
        Assert.DoesNotContain("B_Buy", shown);
        Assert.DoesNotContain("B_Mine", shown);
        shown = Shown(Do("click OkNotMoney"));
        Assert.DoesNotContain("notMoney", shown);
        Assert.Contains("info", shown);
    }
}
