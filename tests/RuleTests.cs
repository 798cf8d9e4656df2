/*
 * Xunit tests drive the game through scripted steps (clicks, holds and waits) and then check saved
 * values, screen text, the loaded scene and live objects. Each test first sets up state with Start
 * or Map. The tests cover shop upgrade caps and prices, tank turning and reload, scene changes,
 * enemy spawn limits and spawn points, pause with sound off, and star patterns.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Play;

public class RuleTests
{
    [Fact]
    public void ShopCapsAndPriceStepsReachTheTank()
    {
        // Motor stage 9 with price 45000 means one buy reaches stage 10, raises speed from 0.11 to
        // 0.12 and leaves 1000000 - 45000 = 955000.
        Start(("PCash", 1000000), ("PStageMotor", 9), ("PPriceMotor", 45000), ("PSpeedTankPL", 0.11f));
        Do("click MotorApg", "click Buy");
        Assert.Equal(("10", "0.12", "955000"), (Saved("PStageMotor"), Saved("PSpeedTankPL"), Saved("PCash")));
        // At stage 10 a second buy changes nothing and shows neither notMoney nor B_Buy, so the
        // cap is not reported as a lack of cash.
        var shown = Shown(Do("click MotorApg", "click Buy"));
        Assert.DoesNotContain("notMoney", shown);
        Assert.DoesNotContain("B_Buy", shown);
        Assert.Equal(("10", "955000"), (Saved("PStageMotor"), Saved("PCash")));

        var turns = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            Do("click RotateApg", "click Buy");
            turns.Add(Saved("PSpeedTankRotate") + "@" + Saved("PPriceRotate"));
        }
        // Each entry is speed@price after a buy, and the price is the cost of the next buy. The
        // last two entries match, so the sixth buy is capped. The 77500 spent is
        // 5500+10500+15500+20500+25500.
        Assert.Equal(new[] { "2@10500", "5@15500", "9@20500", "10@25500", "15@35500", "15@35500" }, turns);
        Assert.Equal("877500", Saved("PCash"));

        Do("click ShellApg", "click Buy", "click MineApg", "click Buy");
        Assert.Equal(("2.5", "16200", "1"), (Saved("PSpeedTankReload"), Saved("PPriceShell"), Saved("PStageMine")));

        // The wait gives the chosen map time to load before the tank is driven.
        Do("click MenuApgM1", "click MapLoad", "wait 0.04");
        Assert.Contains("Player at (0.000, -2.380) facing 0", Do("hold TankPlayerForward 10"));
        Assert.Contains("Player at (-0.012, -2.380) facing 90", Do("hold TankPlayerLeft 7"));
        Assert.Contains("CountM: 1", Commands.Screen());
        // With PSpeedTankReload at 2.5, a fire 2.4 s after the first shot yields no missile; 0.1 s
        // later one appears.
        Do("hold RaketaFireTankPlayer", "wait 2.4", "hold RaketaFireTankPlayer");
        Assert.Empty(Tagged("raketaTankPlayer"));
        Do("wait 0.1", "hold RaketaFireTankPlayer");
        Assert.Single(Tagged("raketaTankPlayer"));
    }

    [Fact]
    public void TurnsWrapAround()
    {
        Map(1);
        // Turning right, back and right again returns to -90, and the stored angle is -90 rather
        // than 270.
        Assert.Contains("Player at (0.000, -2.500) facing -90", Do("hold TankPlayerRight 90"));
        var screen = Do("hold TankPlayerBack 91");
        Assert.Contains("Player at (0.000, -2.503) facing 180", screen);
        Assert.Contains("Player at (0.003, -2.503) facing -90", Do("hold TankPlayerRight 91"));
        Assert.Equal(-90, Scenes.player.GetComponent<UpravlenieTankPlayer>().angle);
    }

    [Fact]
    public void LoadingLeadsToMenuThenMap()
    {
        Start();
        // With no map picked in the menu, MapLoad only reaches the Loading scene.
        Do("click MapLoad", "wait 0.04");
        Assert.Equal("Loading", Application.loadedLevelName);

        // Setting map3Open lets MenuApgM3 later load Map3.
        Map(1, ("map3Open", 1));
        Shot();
        // LoadMM passes through Loading for a frame before MainMenu appears.
        Do("wait 2.1", "click LoadMM");
        Assert.Equal("Loading", Application.loadedLevelName);
        Do("wait 0.02");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Do("click MenuApgM3", "click MapLoad", "wait 0.04");
        Assert.Equal("Map3", Application.loadedLevelName);
        Do("click PauseG", "click LoadMeinMenu", "wait 0.02");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void SpawnStopsAtThirteen()
    {
        Map(1);
        // A fixed seed, a corner player position, disabled guards and eight queued spawns make the
        // count reproducible; it settles at 13.
        Random.seed = 0;
        Scenes.player.transform.position = new Vector3(-2.7f, -2.7f, 0);
        foreach (var guard in Guards)
            guard.enabled = false;
        for (int i = 0; i < 8; i++)
            Control.CreatTankVtagP2();
        Do("wait 45");
        Assert.Equal(13, Enemies.Length);
        // Removing one of the 13 leaves 12, yet the next frame shows 14.
        Object.Destroy(Enemies[12]);
        Do("wait 0.04");
        Assert.Equal(14, Enemies.Length);
    }

    [Fact]
    public void PauseAndResumeWithSoundOff()
    {
        Map(1, ("SoundActive", 0), ("MusicActive", 0));
        var menu = Named("MenuGamOver").GetComponent<MenuGamOver>();
        // The first click pauses and the second resumes; with sound and music off, the listener
        // and music stay off.
        var screen = Do("click PauseG", "click PauseG");
        Assert.Contains("Player", Shown(screen));
        Assert.Contains("sound paused", screen);
        Assert.False(menu.ListenerG.GetComponent<AudioListener>().enabled);
        Assert.False(menu.musicGame.active);
    }

    [Fact]
    public void StarPatternOneEndsOnPoint21()
    {
        Map(1);
        // Seed 14 gives a star pattern that includes (-2,-2) but not (2,-1) by 3.1 s.
        Random.seed = 14;
        Do("wait 3.1");
        var stars = Driver.LiveObjects.Where(o => o.GetComponent<StarControl>() != null).Select(s => (Vector2)s.transform.position).ToArray();
        Assert.Contains(new Vector2(-2, -2), stars);
        Assert.DoesNotContain(new Vector2(2, -1), stars);
    }

    [Fact]
    public void ClearMapChoosesAmongAllThreePairs()
    {
        Map(1);
        Do("wait 5");
        Random.seed = 0;
        var pairs = new HashSet<string>();
        for (int round = 0; round < 12; round++)
        {
            foreach (var enemy in Enemies)
                Object.Destroy(enemy);
            Do("wait 0.04");
            // Each enemy becomes the 1-based index of the entry within 0.01 of it, and the sorted
            // indexes are joined, as in 1+3.
            pairs.Add(string.Join("+", Enemies.Select(e => 1 + System.Array.FindIndex(Entries, p => (p - e.transform.position).magnitude < 0.01f)).OrderBy(p => p)));
        }
        Assert.Equal(new[] { "1+2", "1+3", "2+4" }, pairs.OrderBy(p => p));
    }

    [Fact]
    public void PointOneSpawnsOnlyWhenNoEnemyIsOnIt()
    {
        Map(1);
        // With spawning control and enemy AI off, only provNull guards stay active.
        Control.enabled = false;
        foreach (var guard in Guards.Where(s => !(s is provNull)))
            guard.enabled = false;
        foreach (var enemy in Enemies)
            enemy.GetComponent<IITankVrag>().enabled = false;
        Do("wait 30.1");
        Assert.Equal(4, Enemies.Length);

        foreach (var enemy in Enemies)
            Object.Destroy(enemy);
        Do("wait 30");
        // After clearing, the one new enemy stands on the first entry point.
        Assert.True((Enemies.Single().transform.position - Entries[0]).magnitude < 0.1f);
    }

    [Fact]
    public void EnemyOnAPointKeepsItsPairsTaken()
    {
        Map(1);
        foreach (var enemy in Enemies)
            enemy.GetComponent<IITankVrag>().enabled = false;
        Do("wait 39.9");
        Assert.Equal(4, Enemies.Length);
        // With AI off the enemies stay on their points, so the count holds at 4 from 39.9 s to
        // 40.3 s.
        Do("wait 0.4");
        Assert.Equal(4, Enemies.Length);
    }
}
