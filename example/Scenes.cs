/*
 * Builds each scene in code when the driver loads it: Register maps scene names to builders, and
 * the three maps share one layout. Each builder creates the objects, sets by hand the fields a
 * script needs, and then calls Fill, which gives every public Object field still unset an object
 * named after the field, shared within the scene through made. Objects that the scripts spawn are
 * built as prefabs, kept out of play until cloned. Buttons tells Commands which shown objects let
 * each NGUI message be clicked, and player lets the hold command find the tank's buttons.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the game's scenes in code, as Unity's scene files would: the scripts with their fields
/// wired, in plain layouts with each object that a job needs.
/// </summary>
public static class Scenes
{
    /// <summary>The player's tank of the map last built.</summary>
    public static GameObject player;

    /// <summary>
    /// Reset at the start of MainMenu and Map, so sharing by field name holds only within one
    /// scene; an entry set by hand, as expl and voronka are, is what Fill hands to fields of that
    /// name.
    /// </summary>
    static Dictionary<string, Object> made;

    /// <summary>The NGUI buttons: each message, and the objects (by name) whose button sends it.</summary>
    public static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
    {
        ["MenuApgM1"] = "Map1", ["MenuApgM2"] = "Map2", ["MenuApgM3"] = "Map3",
        ["OpenMap2"] = "map2Button", ["OpenMap3"] = "map3Button", ["MapLoad"] = "B_Play",
        ["Options"] = "B_Opt", ["OptionsAct"] = "B_OptAct", ["MusicAct"] = "B_Mus", ["MusicF"] = "B_MusF",
        ["SoundAct"] = "B_Sound", ["SoundF"] = "B_SoundF", ["CloseMenuNotMoney"] = "notMoney", ["OkNotMoney"] = "notMoney",
        ["Buy"] = "B_Buy", ["BackM"] = "B_Back",
        ["MotorApg"] = "WinMenuApg", ["RotateApg"] = "WinMenuApg", ["ShellApg"] = "WinMenuApg", ["MineApg"] = "WinMenuApg",
        ["PauseG"] = "B_Pause WinPause", ["LoadMeinMenu"] = "WinPause", ["LoadMM"] = "GameOv",
    };

    /// <summary>
    /// The three map scenes share one builder, so they are laid out alike.
    /// </summary>
    public static void Register()
    {
        Driver.Register("MainMenu", MainMenu);
        Driver.Register("Loading", Loading);
        Driver.Register("Map1", Map);
        Driver.Register("Map2", Map);
        Driver.Register("Map3", Map);
    }

    public static void MainMenu()
    {
        made = new Dictionary<string, Object>();
        var ui = new GameObject("UI");
        var menu = ui.AddComponent<ControllerPlayer>();
        // Both menu scripts are filled in one pass, so fields of the same name in them get one
        // object.
        Fill(menu, ui.AddComponent<Purchas>());
        menu.mainCash.text = "0";
        // A disabled Animator keeps WinOpt out of the shown objects until it is enabled, since
        // Switched needs every Behaviour on an object enabled.
        menu.WinOpt.AddComponent<Animator>().enabled = false;
        menu.music.AddComponent<AudioSource>();
        menu.Listener.AddComponent<AudioListener>();
    }

    public static void Loading()
    {
        new GameObject("Loading").AddComponent<Loading>();
    }

    public static void Map()
    {
        made = new Dictionary<string, Object>();
        // Prefabs stay out of the scene and are only cloned; entering them into made makes Fill
        // give these prefabs to fields named expl or voronka.
        var expl = Driver.Prefab(new GameObject("expl"));
        var voronka = Driver.Prefab(new GameObject("voronka"));
        voronka.AddComponent<Prozrachnost>();
        voronka.AddComponent<Renderer>();
        made["expl"] = expl;
        made["voronka"] = voronka;

        // Each rocket's name and tag are the same string, one for the player's rockets and one for
        // the enemies'.
        var raketaTankPlayer = Rocket("raketaTankPlayer");
        var raketaTankVrag = Rocket("RaketaTankVrag");

        var mina = Driver.Prefab(new GameObject("minaTankPlayer") { tag = "MinaTankPlayer" });
        mina.AddComponent<minaControl>();
        Collider(mina, 0.1f, false);

        var star = Driver.Prefab(new GameObject("Star"));
        Fill(star.AddComponent<StarControl>());
        star.AddComponent<prozrachnostStar>();
        star.AddComponent<Renderer>();
        Collider(star, 0.1f, true);

        // The enemy's children (sensor, bump, PosRay, the rocket start point) count as prefab
        // through their parent, so they play only inside its clones.
        var vrag = Driver.Prefab(new GameObject("TankVrag") { tag = "TankVrag" });
        var ai = vrag.AddComponent<IITankVrag>();
        Fill(vrag.AddComponent<DestrTank>());
        vrag.AddComponent<soundMoveVrag>();
        vrag.AddComponent<AudioSource>();
        Collider(vrag, 0.15f, false);
        // The sensor is a small trigger at the tank's centre; the bump trigger sits 0.2 ahead of
        // it.
        ai.BackCol = Child(vrag, "sensor", 0).AddComponent<AIVragTankColCenter>();
        Collider(ai.BackCol.gameObject, 0.02f, true);
        ai.Stolk = Child(vrag, "bump", 0.2f).AddComponent<stolknovenieTankVrag>();
        Collider(ai.Stolk.gameObject, 0.05f, true);
        ai.PosRay = Child(vrag, "PosRay", 0.2f).transform;
        ai.startPoinRaketaVrag = Child(vrag, "startPoinRaketaVrag", 0.25f);
        ai.raketaTankVrag = raketaTankVrag;
        // Filled last, so the fields set above are kept, as Fill passes over fields that already
        // hold an object.
        Fill(ai);

        player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, -2.5f, 0);
        var tank = player.AddComponent<UpravlenieTankPlayer>();
        tank.raketaTankPlayer = raketaTankPlayer;
        tank.minaTankPlayer = mina;
        tank.startPointRaketa = Child(player, "startPointRaketa", 0.25f);
        Fill(tank, player.AddComponent<destPlayer>());
        // Each EasyButton sends its message to the tank while pressed; the hold command finds a
        // button by this message name.
        foreach (var message in new[] { "TankPlayerForward", "TankPlayerBack", "TankPlayerLeft", "TankPlayerRight", "RaketaFireTankPlayer", "MinaTankPlayer" })
            player.AddComponent<EasyButton>().messageName = message;
        // After the buttons, so that soundMove sees this frame's move.
        var sound = new GameObject("sound");
        sound.AddComponent<AudioSource>();
        player.AddComponent<soundMove>().sound = sound;
        player.AddComponent<AudioSource>();
        // Radius 0.15 and solid, the same as the enemy tank.
        Collider(player, 0.15f, false);

        var control = new GameObject("GObjectsControl").AddComponent<GObjectsControl>();
        control.TankVrag = vrag;
        control.TankPlayer = player;
        control.Star = star;
        // The four entry points sit at (±2, ±1); point i, from 1 to 4, takes entries[i - 1] and
        // guards[i - 1].
        var entries = new[] { new Vector3(-2, 1, 0), new Vector3(2, 1, 0), new Vector3(-2, -1, 0), new Vector3(2, -1, 0) };
        var guards = new[] { typeof(provNull), typeof(provNull2), typeof(provNull3), typeof(provNull4) };
        for (int i = 1; i <= 4; i++)
        {
            var point = new GameObject("PointInstantiateVrag" + i);
            point.transform.position = entries[i - 1];
            // The object's name is also the name of the GObjectsControl field it fills, so
            // PointInstantiateVrag1 to 4 are set by reflection, and each guard gets the control
            // through its GObSC field.
            typeof(GObjectsControl).GetField(point.name).SetValue(control, point);
            var guard = point.AddComponent(guards[i - 1]);
            guard.GetType().GetField("GObSC").SetValue(guard, control);
            // Only points 2 to 4 get a trigger of radius 0.2; point 1 has no collider.
            if (i > 1)
                Collider(point, 0.2f, true);
        }
        for (int i = 1; i <= 25; i++)
        {
            var point = new GameObject("PointInstObj" + i);
            // A 5 by 5 grid one unit apart: i = 1 gives (-2, 2), i = 5 gives (2, 2), i = 6 gives
            // (-2, 1) and i = 25 gives (2, -2); these fields take the Transform, not the
            // GameObject.
            point.transform.position = new Vector3(-2 + (i - 1) % 5, 2 - (i - 1) / 5, 0);
            typeof(GObjectsControl).GetField(point.name).SetValue(control, point.transform);
        }
        Fill(control);

        // Each wall is a solid sphere of radius 100 centred 103 away, so its near surface lies 3
        // units from the centre on that axis, boxing the field in on four sides.
        foreach (var wall in new[] { new Vector3(0, 103, 0), new Vector3(0, -103, 0), new Vector3(103, 0, 0), new Vector3(-103, 0, 0) })
            Collider(new GameObject("Wall") { tag = "Wall" }, 100, false).transform.position = wall;
        // Nine trigger zones on a 3 by 3 grid two units apart, each tagged with its own name: LF
        // at (-2, 2), Center at (0, 0), RB at (2, -2).
        var zones = new[] { "LF", "BokF", "RF", "BokL", "Center", "BokR", "LB", "BokB", "RB" };
        for (int i = 0; i < 9; i++)
            Collider(new GameObject("PointRotation" + zones[i]) { tag = "PointRotation" + zones[i] }, 0.1f, true)
                .transform.position = new Vector3(-2 + 2 * (i % 3), 2 - 2 * (i / 3), 0);

        Fill(new GameObject("ControlMeneger").AddComponent<ControlMeneger>());
        new GameObject("SaveGame").AddComponent<SaveGame>();

        var over = new GameObject("MenuGamOver").AddComponent<MenuGamOver>();
        // pl is set before Fill, so it keeps the player's tank rather than a new empty object.
        over.pl = player;
        Fill(over);
        // As with WinOpt, the disabled Animator keeps GameOv out of the shown objects until it is
        // enabled, and the LoadMM button needs GameOv shown.
        over.GameOv.AddComponent<Animator>().enabled = false;
        // The plugin's Show and Hide set the flag that the screen prints as "ad shown".
        over.admob.AddComponent<AdMobPlugin>();
        over.ListenerG.AddComponent<AudioListener>();
        over.musicGame.AddComponent<AudioSource>();
        over.L_bonus.transform.parent = over.L_bon.transform;
        tank.CountM.transform.parent = over.mina.transform;
    }

    static GameObject Rocket(string tag)
    {
        var rocket = Driver.Prefab(new GameObject(tag) { tag = tag });
        Fill(rocket.AddComponent<CollisWoll>());
        Collider(rocket, 0.05f, false);
        return rocket;
    }

    /// <summary>
    /// Sphere colliders are the only shape the driver's contact step tests; a trigger hears enter,
    /// stay and exit, a solid one only enter.
    /// </summary>
    static SphereCollider Collider(GameObject on, float radius, bool trigger)
    {
        var collider = on.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return collider;
    }

    /// <summary>A child this far ahead of its parent (along the parent's facing).</summary>
    static GameObject Child(GameObject parent, string name, float ahead)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(0, ahead, 0);
        return child;
    }

    /// <summary>
    /// Gives each public field left unset an object of its own named after the field; fields of
    /// the same name in one scene share it.
    /// </summary>
    static void Fill(params MonoBehaviour[] scripts)
    {
        foreach (var script in scripts)
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(Object).IsAssignableFrom(field.FieldType) || (Object)field.GetValue(script) != null)
                    continue;
                // Fields of one name share one object across the scene's scripts: two scripts each
                // with a public field X get the same X, made the first time it is asked for.
                if (!made.TryGetValue(field.Name, out var value))
                    made[field.Name] = value = Make(field.FieldType, field.Name);
                field.SetValue(script, value);
            }
    }

    /// <summary>
    /// A GameObject field gets a new object, a Transform field that object's transform, a component
    /// field a new object carrying that component, and any other type, such as an AudioClip, a bare
    /// instance named after the field.
    /// </summary>
    static Object Make(Type type, string name)
    {
        if (type == typeof(GameObject))
            return new GameObject(name);
        if (type == typeof(Transform))
            return new GameObject(name).transform;
        if (typeof(Component).IsAssignableFrom(type))
            return new GameObject(name).AddComponent(type);
        var asset = (Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }
}
