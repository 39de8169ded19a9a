// The host's part, which Unity and the game's scenes play on a phone: it builds each scene with
// the objects that the scripts look up or are given, opens the scene named on the command line
// and turns typed lines into touches and time.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TimerSpace;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds of game time per frame; a duration in seconds becomes a frame count by dividing by
    /// it, so 1.5 seconds is 15 frames.
    /// </summary>
    const float Step = 0.1f;
    /// <summary>
    /// Stays null until a "timer &lt;seconds&gt;" line creates it, so "timer stop" or "timer start"
    /// before that throws, and Main prints the error.
    /// </summary>
    static ProcessTimer timer;

    /// <summary>
    /// With no arguments the Menu scene opens. Arguments are joined with spaces, so "Game 1" can be
    /// passed as two words. Lines are read until the input ends.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length == 0 ? "Menu" : string.Join(" ", args));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // An exception from one line is printed and the loop goes on with the next line. Start
            // runs outside this guard, so a failure there ends the program.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Start(string scene)
    {
        // Each line of settings.txt beside the executable is split at its first '=' only, so a
        // value may itself contain '='. A line without '=' or a repeated key throws, as does a
        // missing companyName or productName below.
        var settings = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "settings.txt"))
            .Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
        Application.companyName = settings["companyName"];
        Application.productName = settings["productName"];
        // Load finds builders by exact name, so a scene name not registered here throws. "Game"
        // builds the shooting range, "Game 1" the phone scene and "Finish" an empty scene.
        Host.Register("Menu", Menu);
        Host.Register("Levels", Levels);
        Host.Register("Game", Range);
        Host.Register("Game 1", Phone);
        Host.Register("AR", AR);
        Host.Register("Finish", () => { });
        Host.Load(scene);
        // A zero-length frame runs Start on the new scene's scripts without moving the clock.
        Host.Frame(0);
    }

    // One typed line, then a frame, and one more to start a scene that the frame loaded.
    public static void Run(string line)
    {
        Console.WriteLine("> " + line);
        // Empty entries are dropped, so repeated spaces do not shift the words.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", w.Skip(1));
        // These are the words between the command and the last word: "click Play Button OnClick"
        // gives "Play Button" as the object and OnClick as the method, so object names may hold
        // spaces.
        string middle = string.Join(" ", w.Skip(1).Take(w.Length - 2));
        // A blank line has no words and falls through to "unknown".
        switch (w.Length == 0 ? "" : w[0])
        {
            case "click":
                Send(middle, w[w.Length - 1]);
                break;
            case "touch":
                // This only moves the pointer that scripts read; no message is sent.
                Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
                break;
            case "tap":
                Send(rest, "OnMouseDown");
                break;
            case "drag":
                // This sends OnMouseDrag once per frame. "drag turret 0.3" gives 3 frames: the
                // loop sends and steps twice, the last send follows, and the frame at the end of
                // Run is the third. A duration that rounds to one frame or fewer gives a single
                // send.
                for (int i = Frames(w[w.Length - 1]); i > 1; i--)
                {
                    Send(middle, "OnMouseDrag");
                    Host.Frame(Step);
                }
                Send(middle, "OnMouseDrag");
                break;
            case "release":
                Send(rest, "OnMouseUp");
                break;
            case "enter":
                // "enter <object> <other>" takes single-word names only. The object gets
                // OnTriggerEnter with the other's Collider, or null if it has none.
                GameObject other = Find(w[2]);
                if (other != null)
                    Send(w[1], "OnTriggerEnter", other.GetComponent<Collider>());
                break;
            case "wait":
                // The loop steps one frame fewer than Frames gives, because Run steps once more
                // after the switch. "wait 1" makes 9 frames here plus that one, 10 in all, which
                // is one second.
                for (int i = Frames(w[1]); i > 1; i--)
                {
                    Host.Frame(Step);
                }
                break;
            case "load":
                // The scene loads at once rather than as a pending scene, so the frame below is
                // the new scene's first and runs its Start.
                Host.Load(rest);
                break;
            case "timer":
                if (w[1] == "stop")
                    timer.stop();
                else if (w[1] == "start")
                    timer.start();
                else
                    timer = ProcessTimer.StartNewTimer(Number(w[1]), w.Length > 2 && w[2] == "repeat", () => Debug.Log("timer"));
                break;
            default:
                Console.WriteLine("unknown: " + line);
                break;
        }
        // The second frame adds no time, so the loaded scene's scripts start before any time
        // passes in it.
        if (Host.Frame(Step))
            Host.Frame(0);
    }

    static float Number(string text)
    {
        // Invariant culture makes "0.5" parse the same under any system locale. A word that is not
        // a number throws, and Main reports it.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static int Frames(string seconds)
    {
        // This rounds to the nearest whole frame instead of truncating, so a quotient that is a
        // hair off a whole number from float error still gives that number.
        return (int)Math.Round(Number(seconds) / Step);
    }

    static GameObject Find(string name)
    {
        // GameObject.Find sees only active objects, so an inactive object is reported as missing
        // too. Callers get null and skip the message.
        GameObject g = GameObject.Find(name);
        if (g == null)
            Console.WriteLine("no object: " + name);
        return g;
    }

    static void Send(string name, string method, params object[] args)
    {
        GameObject g = Find(name);
        if (g != null)
            g.SendMessage(method, args);
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        // The constructor already adds the object to the scene list. Hiding it would print a line,
        // but builders run while Host keeps output silent.
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.SetActive(active);
        if (parent != null)
            g.transform.SetParent(parent.transform);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, "Untagged", active).AddComponent<T>();
    }

    // A prefab is an asset, not a scene object: only its copies join the scene.
    static GameObject Asset(Func<GameObject> build)
    {
        // Everything created after the mark is cut from the scene list, the asset's children
        // included. The frame loop therefore never runs the asset's scripts and Find never returns
        // it, while Instantiate copies it back in.
        int mark = GameObject.scene.Count;
        GameObject asset = build();
        GameObject.scene.RemoveRange(mark, GameObject.scene.Count - mark);
        return asset;
    }

    // A private [SerializeField] field, filled as the scene file would fill it.
    static void Set(object target, string field, object value)
    {
        // GetField finds only fields declared on the object's own class. A wrong name gives null,
        // and the SetValue call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Hidden weapon models, each with its animation, muzzle flash (child 0) and shot sound (child 1).
    static GameObject[] Models(params string[] names)
    {
        // Each model gets its flash first and its shot second, which is the child order that Flash
        // and Shot read by index.
        return names.Select(n =>
        {
            GameObject model = Obj(n, null, "Untagged", false);
            model.AddComponent<Animation>();
            Add<ParticleSystem>(n + " flash", model);
            Add<AudioSource>(n + " shot", model);
            return model;
        }).ToArray();
    }

    static ParticleSystem[] Flash(GameObject model)
    {
        // The firing fields take arrays, so the single effect is wrapped in one.
        return new[] { model.transform.GetChild(0).GetComponent<ParticleSystem>() };
    }

    static AudioSource Shot(GameObject model)
    {
        return model.transform.GetChild(1).GetComponent<AudioSource>();
    }

    static AudioManager Audio()
    {
        // The Audio object holds the three private sources as children. The sound button is a
        // separate top-level object, and the two sprites are bare objects with only a name.
        GameObject g = Obj("Audio", null, "Audio");
        AudioManager audio = g.AddComponent<AudioManager>();
        Set(audio, "bugSmash", Add<AudioSource>("bugSmash", g));
        Set(audio, "click", Add<AudioSource>("click", g));
        Set(audio, "ThemeSong", Add<AudioSource>("ThemeSong", g));
        audio.sound = Add<Button>("sound");
        audio.sound.gameObject.AddComponent<Image>();
        audio.sound_on = new Sprite { name = "sound_on" };
        audio.sound_off = new Sprite { name = "sound_off" };
        return audio;
    }

    static void Ads()
    {
        Obj("GoogleAds", null, "Ads").AddComponent<GoogleMobileAdsDemoScript>();
    }

    static void Menu()
    {
        AudioManager audio = Audio();
        menu canvas = Add<menu>("Canvas");
        // The menu and the AudioManager get the same button and sprites, not copies.
        canvas.sound = audio.sound;
        canvas.sound_on = audio.sound_on;
        canvas.sound_off = audio.sound_off;
        Ads();
    }

    static void Levels()
    {
        Audio();
        Ads();
        Add<LevelsCntrl>("LevelsCntrl").weapon = new[] { "colt", "ak", "uzi", "revolver", "machinegun", "chainsaw" }
            .Select(n => Obj(n, null, "Untagged", false)).ToArray();
    }

    static void Range()
    {
        Shooting s = Add<Shooting>("Shooting");
        // Three of the four targets below carry the bottle tag; the can is Untagged.
        s.timeLeft = 60;
        s.timerText = Add<Text>("timer");
        s.bottles = Add<Text>("bottles");
        s.bottles_left = 3;
        // The five models keep one order through every per-weapon field: 0 colt, 1 ak, 2 uzi, 3
        // revolver, 4 machinegun. The machinegun gets no animation field.
        GameObject[] w = s.weapon = Models("colt", "ak", "uzi", "revolver", "machinegun");
        s.coltFiring = Flash(w[0]);
        s.akFiring = Flash(w[1]);
        s.uziFiring = Flash(w[2]);
        s.revolverFiring = Flash(w[3]);
        s.machinegunFiring = Flash(w[4]);
        s.coltShoot = Shot(w[0]);
        s.akShoot = Shot(w[1]);
        s.uziShoot = Shot(w[2]);
        s.revolverShoot = Shot(w[3]);
        s.machinegunShoot = Shot(w[4]);
        s.colt = w[0].GetComponent<Animation>();
        s.ak = w[1].GetComponent<Animation>();
        s.uzi = w[2].GetComponent<Animation>();
        s.revolver = w[3].GetComponent<Animation>();
        s.reloadAudio = Add<AudioSource>("reload");
        s.game_endPanel = Obj("end panel", null, "Untagged", false);
        s._game_endText = Add<Text>("end text", null, false);
        s.game_endText = s._game_endText.gameObject;
        s.Canvas3D = Obj("Canvas3D");
        // One debris asset is shared by all four targets.
        GameObject debris = Asset(() => Obj("debris"));
        foreach (string target in new[] { "bottle1", "bottle2", "bottle3", "can" })
        {
            Destructible d = Obj(target, null, target == "can" ? "Untagged" : "bottle").AddComponent<Destructible>();
            d._shooting = s;
            d.destroyedVersion = debris;
        }
    }

    static void Phone()
    {
        // Under the stub's raycast, the phone is hit by rays whose x lies within 3 and whose y
        // lies within 6 of its centre, which is half its scale, at depth 10.
        GameObject iphone = Obj("iphone", null, "Finish");
        iphone.AddComponent<Collider>();
        iphone.transform.position = new Vector3(0, 0, 10);
        iphone.transform.localScale = new Vector3(6, 12, 1);
        GameObject turret = Obj("turret");
        turret.transform.position = new Vector3(0, -5, 0);
        // The mark's child stays behind the phone, so later rays still hit the phone.
        GameObject mark = Asset(() =>
        {
            GameObject g = Obj("bullet hit");
            GameObject hole = Obj("hole", g);
            hole.AddComponent<MeshRenderer>();
            hole.AddComponent<MeshCollider>();
            hole.transform.position = new Vector3(0, 0, 20);
            return g;
        });
        UIManager ui = Add<UIManager>("UI");
        ui.gameEnd_panel = Obj("end panel", null, "Untagged", false);

        // Two camera objects share the scene, both at the origin. This one drives the machine gun
        // and chainsaw, and the Tap Camera below drives the tap weapons; rays from both start at
        // depth 0, in front of the phone.
        pewpewRayShooter p = Add<pewpewRayShooter>("Main Camera");
        p.gameObject.AddComponent<Camera>();
        // Index 0 is the machine gun and 1 is the chainsaw.
        p.weapon = Models("machinegun", "chainsaw");
        p.machineGunFiring = Flash(p.weapon[0]);
        p.chainSawFiring = Flash(p.weapon[1]);
        p.fire1 = Add<ParticleSystem>("fire1");
        p.fire2 = Add<ParticleSystem>("fire2");
        p.explosion = Add<ParticleSystem>("explosion");
        p.boom = Add<AudioSource>("boom");
        p.bulletHit = mark;
        p.iphone = iphone;
        p.turret = turret;
        p.gameEnd_panel = ui.gameEnd_panel;
        p.gameEnd_text = Obj("end text", null, "Untagged", false);
        p.pewpew = Add<pewpew>("Fire");
        p.pewpew.machineGunAutoFire = Shot(p.weapon[0]);
        p.pewpew.chainsawFire = Shot(p.weapon[1]);
        p.pewpew._rayShooter = p;

        RayShooter r = Add<RayShooter>("Tap Camera");
        r.gameObject.AddComponent<Camera>();
        // Of the five models, only the first four get firing, shot and animation fields here.
        GameObject[] w = r.weapon = Models("colt", "ak", "uzi", "revolver", "machinegun");
        r.coltFiring = Flash(w[0]);
        r.akFiring = Flash(w[1]);
        r.uziFiring = Flash(w[2]);
        r.revolverFiring = Flash(w[3]);
        r.bulletHit = mark;
        r.turret = turret;
        ShootTarget t = r.gameObject.AddComponent<ShootTarget>();
        t.coltShoot = Shot(w[0]);
        t.akShoot = Shot(w[1]);
        t.uziShoot = Shot(w[2]);
        t.revolverShoot = Shot(w[3]);
        t.colt = w[0].GetComponent<Animation>();
        t.ak = w[1].GetComponent<Animation>();
        t.uzi = w[2].GetComponent<Animation>();
        t.revolver = w[3].GetComponent<Animation>();
        t.reloadAudio = Add<AudioSource>("reload");
    }

    static void AR()
    {
        GameController game = Add<GameController>("GameCntrl");
        game.timeLeft = 60;
        game.timerText = Add<Text>("timer");
        game.enemyCount = Add<Text>("count");
        game.audio_mng = Audio();
        game.camera = Add<MarklessAR>("ARCamera");
        Obj("RespPoint", Obj("ground"));
        // The enemy prefab is a private field set by reflection. The asset's body child and splash
        // effect start hidden, so each copy starts with them hidden too.
        Set(game, "enemyPrefab", Asset(() =>
        {
            GameObject enemy = Obj("enemy", null, "Enemy");
            enemy.AddComponent<RectTransform>();
            enemy.AddComponent<Collider>();
            enemy.AddComponent<enemyScript>();
            Obj("body", enemy, "Untagged", false);
            Add<ParticleSystem>("splash", enemy, false);
            return enemy;
        }));
        // The wall, tagged Finish, and the exit, tagged Respawn, each get a Collider at the origin
        // with unit scale.
        Obj("wall", null, "Finish").AddComponent<Collider>();
        Obj("exit", null, "Respawn").AddComponent<Collider>();
    }
}
