/*
 * Plays level one through Play's helpers. Each test starts a fresh run with Map, advances it with
 * typed commands through Do, and checks the returned screen text, the live objects and the game's
 * static counters. Where spawns or AI rolls matter, a test sets Random.seed right after Map so
 * that the same rolls come back on every run. Engine and game statics are shared, which is why
 * Play resets them in Start and turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Play;

public class MapTests
{
    [Fact]
    public void Drive()
    {
        Map(1);
        Assert.Contains("Player at (0.000, -2.200) facing 0", Do("hold TankPlayerForward 100"));
        // The left hold turns the player to 90 while x shifts by -0.03, the same amount as the
        // speed saved under PSpeedTankPL.
        Assert.Contains("Player at (-0.030, -2.200) facing 90", Do("hold TankPlayerLeft 100"));
        // These are values the run saved on its own; Shop in MenuTests expects speed 0.04 after
        // one motor upgrade.
        Assert.Equal(0.03f, PlayerPrefs.GetFloat("PSpeedTankPL"));
        Assert.Equal(1, PlayerPrefs.GetInt("PSpeedTankRotate"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("PSpeedTankReload"));
    }

    [Fact]
    public void Fire()
    {
        Map(1);
        Assert.Contains("nextFireTime: 3", Do("hold RaketaFireTankPlayer", "wait 0.02"));
        var rocket = Tagged("raketaTankPlayer").Single().transform;
        // The rocket appears 0.06 above -2.25, at -2.19, and Assert.Equal compares it through
        // Vector3's approximate Equals.
        Assert.Equal(new Vector3(0, -2.25f + 0.06f, 0), rocket.position);
        Do("hold RaketaFireTankPlayer 10");
        // Ten more steps of holding fire still leave one rocket, so the reload blocks a second
        // shot.
        Assert.Single(Tagged("raketaTankPlayer"));
        Assert.Equal(-2.25f + 0.66f, rocket.position.y, 3);

        Assert.Contains("nextFireTime: 2", Do("wait 1"));
        Do("wait 0.6");
        Assert.Empty(Tagged("raketaTankPlayer"));
        Assert.NotNull(Named("expl(Clone)"));
        Do("wait 1.2", "hold RaketaFireTankPlayer");
        Assert.Single(Tagged("raketaTankPlayer"));
    }

    [Fact]
    public void Mines()
    {
        Map(1, ("PStageMine", 2));
        Assert.Contains("CountM: 1", Do("hold MinaTankPlayer", "wait 0.02"));
        Assert.Equal("1", Saved("PStageMine"));
        Do("hold MinaTankPlayer 10");
        Assert.Single(Tagged("MinaTankPlayer"));
        // Across two more holds only one more mine appears: starting from stage 2, CountM stops at
        // 0 and two mines stay live.
        Assert.Contains("CountM: 0", Do("wait 3", "hold MinaTankPlayer", "wait 3", "hold MinaTankPlayer", "wait 0.02"));
        Assert.Equal(2, Tagged("MinaTankPlayer").Length);
        Assert.Equal("0", Saved("PStageMine"));
    }

    [Fact]
    public void EnemySpawn()
    {
        Map(1);
        Random.seed = 0;
        // In tag-search order, each enemy sits 0.003 above the entry point in the same place in
        // Entries.
        Assert.Equal(Entries, Enemies.Select(e => e.transform.position - new Vector3(0, 0.003f, 0)));

        Do("wait 5");
        foreach (var enemy in Enemies.Skip(1))
            Object.Destroy(enemy);
        Do("wait 0.04");
        Assert.Equal(3, Enemies.Length);
        // Three enemies 0.04 s later means two were added, and two of the three stand within 0.01
        // of an entry point.
        Assert.Equal(2, Enemies.Count(e => Entries.Any(p => (e.transform.position - p).magnitude < 0.01f)));

        Do("wait 24.9");
        int before = Enemies.Length;
        Do("wait 0.1");
        // After 29.98 s of waiting since MapLoad, one more enemy is due within the next 0.1 s, at
        // the first entry point.
        Assert.Equal(before + 1, Enemies.Length);
        Assert.True((Enemies.Last().transform.position - Entries[0]).magnitude < 0.01f);
    }

    [Fact]
    public void EnemyAi()
    {
        Map(1);
        Random.seed = 0;
        var enemy = Enemies[0].transform;
        Do("wait 2");
        // From y 1.003 at its entry, the first enemy climbs 0.3 in 2 s. That is the 0.15 per
        // second that StartLevel in MenuTests expects on map 1.
        Assert.Equal(1.303f, enemy.position.y, 3);
        Do("wait 6");
        Assert.Contains("facing -90", Commands.Screen().Split('\n').First(l => l.StartsWith("TankVrag")));
        Assert.True(enemy.position.x > -2);

        float x = enemy.position.x;
        Object.Instantiate(Control.TankVrag, enemy.position + new Vector3(0.35f, 0, 0), Quaternion.identity);
        Do("wait 3.8");
        Assert.Contains("facing 90", Commands.Screen().Split('\n').First(l => l.StartsWith("TankVrag")));
        Assert.True(enemy.position.x < x);
    }

    [Fact]
    public void EnemyDestroyed()
    {
        Map(1, ("PStageMine", 1));
        var player = Scenes.player.transform;
        var target = Enemies[3];
        // The player is set 0.45 above the fourth enemy to drop a mine there, then moved away to
        // (-2, -2.5) before the blast.
        player.position = target.transform.position + new Vector3(0, 0.45f, 0);
        Do("hold MinaTankPlayer");
        player.position = new Vector3(-2, -2.5f, 0);
        Do("wait 1.5");
        Assert.Equal(1, ControlMeneger.amountTank);
        Assert.Empty(Tagged("MinaTankPlayer"));
        Assert.False(target.GetComponent<IITankVrag>().enabled);
        Assert.NotNull(Named("expl(Clone)"));
        var crater = Named("voronka(Clone)");
        Assert.NotNull(crater);
        Do("wait 1");
        // Assert.False goes through Object's implicit bool, which is false once the enemy has been
        // destroyed.
        Assert.False(target);
        Assert.Equal(3, Enemies.Length);

        target = Enemies[2];
        Do("hold RaketaFireTankPlayer", "wait 0.8");
        Assert.Equal(2, ControlMeneger.amountTank);
        Assert.False(target.GetComponent<IITankVrag>().enabled);
        Do("wait 1.5");
        Assert.True(crater.GetComponent<Renderer>().material.color.a < 1);
    }

    [Fact]
    public void Stars()
    {
        Map(1);
        Random.seed = 0;
        Do("wait 2.9");
        Assert.DoesNotContain(Driver.LiveObjects, o => o.GetComponent<StarControl>() != null);
        Do("wait 0.2");
        var stars = Driver.LiveObjects.Where(o => o.GetComponent<StarControl>() != null).ToArray();
        Assert.Equal(6, stars.Length);
        // Each star sits 0.04 further along z than the point in one of GObjectsControl's
        // PointInstObj fields, which are read by reflection.
        Assert.All(stars, s => Assert.Contains(Control.GetType().GetFields().Where(f => f.Name.StartsWith("PointInstObj")),
            f => ((Transform)f.GetValue(Control)).position == s.transform.position - new Vector3(0, 0, 0.04f)));

        // The player is put 0.4 below the first star, at its spawn point's depth, so the forward
        // hold drives into it.
        Scenes.player.transform.position = stars[0].transform.position - new Vector3(0, 0.4f, 0.04f);
        Do("hold TankPlayerForward 60");
        Assert.Equal(1, ControlMeneger.amountStar);
        Assert.False(stars[0]);

        Do("wait 40.5");
        Assert.Equal(1, stars[1].GetComponent<Renderer>().material.color.a);
        Do("wait 0.5");
        Assert.True(stars[1].GetComponent<Renderer>().material.color.a < 1);
        Do("wait 2.9");
        Assert.False(stars[1]);
    }

    [Fact]
    public void Hud()
    {
        Map(1);
        // The counters are statics, so setting them directly is enough for the HUD to show them
        // one step later.
        ControlMeneger.amountStar = 2;
        ControlMeneger.amountTank = 3;
        var screen = Do("wait 0.02");
        Assert.Contains("CountSt: 2", screen);
        Assert.Contains("CountT: 3", screen);
    }

    [Fact]
    public void GameOver()
    {
        Ambush();
        Do("wait 1");
        Assert.True(destPlayer.gameOver);
        Assert.All(Scenes.player.GetComponents<EasyButton>(), b => Assert.False(b.enable));
        Assert.NotNull(Named("voronka(Clone)"));
        Do("wait 1");
        Assert.False(Scenes.player);
        var screen = Do("wait 1");
        Assert.Contains("GameOv", Shown(screen));
        Assert.DoesNotContain("B_Pause", Shown(screen));
        Assert.Contains("CountTGameOv: Tanks: 0 $", screen);
        Assert.Contains("Cash: Cash: 0 $", screen);
        Assert.Contains("ad shown", screen);
        Assert.All(Enemies, e => Assert.False(e.GetComponent<IITankVrag>().enabled || e.GetComponent<AudioSource>().enabled));
    }

    [Fact]
    public void CashSaved()
    {
        Map(1, ("PCash", 1000));
        ControlMeneger.amountTank = 2;
        ControlMeneger.amountStar = 1;
        Shot();
        var screen = Do("wait 2.1");
        // Two tanks and one star each earn 1200, so a tank pays 600 and a star 1200. The 2400
        // total is added to the saved 1000, giving 3400.
        Assert.Contains("CountTGameOv: Tanks: 1200 $", screen);
        Assert.Contains("CountStarGameOv: Stars: 1200 $", screen);
        Assert.Contains("Cash: Cash: 2400 $", screen);
        // The ternary fails the test with an empty string if the level is no longer Map1.
        // Otherwise the LoadMM click's first screen line must have Loading as its second word.
        Assert.Equal("Loading", Application.loadedLevelName == "Map1" ? Do("click LoadMM").Split('\n')[0].Split(' ')[1] : "");
        Assert.Equal("3400", Saved("PCash"));
        Assert.Contains("mainCash: 3400", Do("wait 0.04"));
        Assert.Equal(0, ControlMeneger.amountTank + ControlMeneger.amountStar);
    }

    [Fact]
    public void Pause()
    {
        Map(1);
        var screen = Do("click PauseG");
        float time = Time.time;
        Assert.Contains("WinPause", Shown(screen));
        foreach (var name in new[] { "B_Pause", "Player", "mina", "musicGame", "ListenerG" })
            Assert.DoesNotContain(name, Shown(screen));
        Assert.Contains("ad shown", Do("wait 1"));
        Assert.Equal(time, Time.time);

        screen = Do("click PauseG");
        Assert.DoesNotContain("ad shown", screen);
        // A second click restores the items in this order; the admob entry is left out of the
        // comparison.
        Assert.Equal(new[] { "B_Pause", "Player", "mina", "musicGame", "ListenerG" }, Shown(screen).Where(n => n != "admob"));
        Do("wait 0.02");
        Assert.True(Time.time > time);

        Do("click PauseG", "click LoadMeinMenu", "wait 0.04");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Bonus()
    {
        Map(1);
        Random.seed = 0;
        Scenes.player.transform.position = new Vector3(-2.7f, -2.7f, 0);
        Do("wait 419.9");
        Assert.DoesNotContain("L_bon", Shown(Commands.Screen()));
        var screen = Do("wait 0.2");
        Assert.Contains("L_bon", Shown(screen));
        Assert.Contains("L_bonus: Bonus:  5000 $", screen);
        Assert.DoesNotContain("L_bon", Shown(Do("wait 3.5")));
        Shot();
        // With no tanks or stars counted, the 5000 cash after the shot is the bonus alone.
        Assert.Contains("Cash: Cash: 5000 $", Do("wait 2.1"));
    }

    [Fact]
    public void Ad()
    {
        Map(1);
        Shot();
        Assert.Contains("ad shown", Do("wait 2.1"));
        Do("click LoadMM", "wait 0.04", "click MenuApgM1", "click MapLoad", "wait 0.04");
        // An ad is expected again within 1 s of loading map 1 a second time, and none in the next
        // 1.5 s.
        Assert.Contains("ad shown", Do("wait 1"));
        Assert.DoesNotContain("ad shown", Do("wait 1.5"));
    }

    [Fact]
    public void EngineSound()
    {
        Map(1);
        Random.seed = 0;
        Do("hold TankPlayerForward 10");
        Assert.Equal(1.1f, Scenes.player.GetComponent<AudioSource>().pitch);
        Do("wait 0.1");
        Assert.Equal(1f, Scenes.player.GetComponent<AudioSource>().pitch);
        Assert.Equal(1.05f, Enemies[0].GetComponent<AudioSource>().pitch);
        Do("wait 6.5");
        Assert.Equal(1f, Enemies[0].GetComponent<AudioSource>().pitch);
    }

    [Fact]
    public void NewBehaviourScript()
    {
        Start();
        var script = new GameObject("mover").AddComponent<NewBehaviourScript>();
        script.pl = new GameObject("pl").transform;
        script.us = new GameObject("us").transform;
        script.pl.localRotation = Quaternion.Euler(0, 0, 90);
        script.us.position = new Vector3(0, 5, 0);
        Do("wait 1");
        // After 1 s, pl is expected at (0, 1, 0) by Vector3's approximate ==.
        Assert.Equal(new Vector3(0, 1, 0), script.pl.position);
    }
}
