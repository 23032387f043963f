// The engine's host part for this game: builds each scene in code (art is a blank placeholder),
// runs the frames and turns typed commands into key presses, button clicks, joystick moves and
// physics contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Seconds of game time per frame, before the time scale is applied. For example, "wait 0.1"
    /// gives 0.1 / 0.02 = 5 frames.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// The build order sets each scene's index for Application.loadedLevel and LoadLevel(int). Menu
    /// is 0, Level1 to Level20 are 1 to 20, and the last three scenes are 21 to 23.
    /// </summary>
    public static readonly string[] Scenes = new[] { "Menu" }
        .Concat(Enumerable.Range(1, 20).Select(n => "Level" + n))
        .Concat(new[] { "Bow&ArrowScene", "tempScene", "CarMoving" }).ToArray();

    readonly TextWriter output;
    /// <summary>
    /// lastLine and repeats hold the run of identical log lines not yet written out. lastLine is
    /// null when no run is pending.
    /// </summary>
    string lastLine;
    int repeats;

    public Host(TextWriter output)
    {
        this.output = output;
        // Reset comes first so that saved values, input and time scale from an earlier Host don't
        // carry over. The build list and both callbacks are set before Load, because Load calls
        // buildScene and scripts woken while building may already log.
        Engine.Reset();
        Engine.buildList = Scenes;
        Engine.buildScene = Build;
        Engine.log = Log;
        Engine.Load("Menu");
    }

    /// <summary>The scene's object of that name, active or not.</summary>
    public static GameObject Find(string name) =>
        Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>
    /// A line equal to the last one is only counted, and a new line first writes the count of the
    /// run before it. Three "a" lines and then "b" write "a", "  (x3)", "b".
    /// </summary>
    void Log(string line)
    {
        if (line == lastLine) { repeats++; return; }
        Flush();
        output.WriteLine(line);
        lastLine = line;
    }

    /// <summary>Writes how often the last line repeated, as the engine's console collapses them.</summary>
    public void Flush()
    {
        // repeats counts only the copies after the first line, hence the +1.
        if (repeats > 0) output.WriteLine("  (x" + (repeats + 1) + ")");
        repeats = 0;
        // Clearing lastLine makes the next line print even if it matches the last one. This keeps
        // output written in between, such as show's listing, from being hidden as a repeat.
        lastLine = null;
    }

    public void Run(string command)
    {
        // Empty entries are dropped, so a blank line has no first word and does nothing.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // key, axis, click, trigger, collide and send break out to the single frame at the
            // end, so that frame's Update sees the press or message. wait, show, blank and unknown
            // commands return without running a frame.
            switch (words.FirstOrDefault())
            {
                case null: return;
                case "wait":
                    // The count is rounded to the nearest whole frame, so a value under half a
                    // step, or a negative one, runs no frames.
                    for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step); frames > 0; frames--)
                        Engine.Frame(Step);
                    return;
                case "show": Show(); return;
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); break;
                case "axis": Engine.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "click":
                    // Input.GetMouseButton(0) reads true only while the message runs. The button
                    // is released again before the following frame.
                    Engine.mouseHeld = true;
                    // With a fourth word, the number is passed as the argument. Otherwise null
                    // makes the call look for a method without parameters.
                    Find(words[1]).SendMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null);
                    Engine.mouseHeld = false;
                    break;
                // The receiver gets the other object's Collider, which Other makes sure exists.
                case "trigger": Find(words[1]).SendMessage("OnTriggerEnter", Other(words).GetComponent<Collider>()); break;
                case "collide": Find(words[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Other(words) }); break;
                case "send": Find(words[1]).SendMessage(words[2]); break;
                default:
                    output.WriteLine("commands: wait SECONDS | key NAME | axis NAME VALUE | click OBJECT METHOD [NUMBER]"
                        + " | trigger OBJECT OTHER [TAG] | collide OBJECT OTHER [TAG] | send OBJECT METHOD | show");
                    return;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            output.WriteLine(e.Message);
            return;
        }
        Engine.Frame(Step);
    }

    /// <summary>The other side of a contact: the scene's object of that name, or one made for it.</summary>
    static GameObject Other(string[] words)
    {
        // An existing object named OTHER is reused with its tag unchanged, so TAG takes effect
        // only when a new object is made. A new object joins the scene and stays there, and with
        // its Collider it can later be struck by Physics.Raycast.
        var other = Engine.objects.FirstOrDefault(o => o.name == words[2])
            ?? new GameObject(words[2]) { tag = words.Length > 3 ? words[3] : "Untagged" };
        if (other.GetComponent<Collider>() == null) other.AddComponent<Collider>();
        return other;
    }

    void Show()
    {
        // Flushing first makes any pending repeat count print before the listing rather than after
        // it.
        Flush();
        output.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
        // Inactive objects are left out. A position is shown only when it isn't the origin, and
        // Animator integers appear in the dictionary's order.
        foreach (var o in Engine.objects.Where(o => o.activeSelf))
        {
            var line = "  " + o.name;
            if (o.transform.position.sqrMagnitude > 0) line += " at " + o.transform.position;
            if (o.GetComponent<Text>() != null) line += " \"" + o.GetComponent<Text>().text?.Trim() + "\"";
            foreach (var pair in o.GetComponent<Animator>()?.integers ?? Enumerable.Empty<KeyValuePair<string, int>>())
                line += " " + pair.Key + "=" + pair.Value;
            if (o.GetComponent<AudioSource>()?.mute == true) line += " (muted)";
            output.WriteLine(line);
        }
    }

    /// <summary>
    /// SetActive comes after construction, so scripts later added to an inactive object don't Awake
    /// until it is activated.
    /// </summary>
    static GameObject Make(string name, bool active = true, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(0, 0, z);
        o.SetActive(active);
        return o;
    }

    static Text Label(string name) => Make(name).AddComponent<Text>();

    /// <summary>
    /// The tag lets FindGameObjectWithTag("MainCamera") find this object.
    /// </summary>
    static GameObject Camera()
    {
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<AudioSource>();
        return camera;
    }

    static void Build(string scene)
    {
        // "Level12" gives Substring(5) = "12", so Level(12) is built. tempScene and CarMoving get
        // only a camera.
        if (scene == "Menu") Menu();
        else if (scene.StartsWith("Level")) Level(int.Parse(scene.Substring(5)));
        else if (scene == "Bow&ArrowScene") BowAndArrow();
        else Camera();
    }

    static void Menu()
    {
        Camera();
        // Scripts on an active object Awake inside AddComponent, before the fields below are set.
        // They can rely on those fields only from Start, which the first frame runs.
        var menu = Make("Menu");
        menu.AddComponent<Animator>();
        menu.AddComponent<AudioSource>();
        var levels = menu.AddComponent<LevelSelection>();
        levels.mainPanel = Make("MainPanel");
        levels.quitPanel = Make("QuitPanel", false);
        levels.instructionPanel = Make("InstructionPanel", false);
        levels.levelPanel_1_10 = Make("LevelPanel1-10", false);
        levels.levelPanel_11_20 = Make("LevelPanel11-20", false);
        // One lock per level, Lock1 to Lock20.
        levels.lockedTextures = Enumerable.Range(1, 20).Select(n => Make("Lock" + n)).ToArray();
        var music = menu.AddComponent<MusicManagerScript>();
        music.songs = new AudioClip { name = "menu song" };
        music.soundbtnoff = Make("SoundOffButton");
        var mainMenu = menu.AddComponent<MainMenu>();
        mainMenu.main = levels.mainPanel;
        mainMenu.game = Make("GamePanel", false);
        mainMenu.aim = Make("AimButton").AddComponent<Button>();
        menu.AddComponent<EnableCharCon>();
    }

    static void Level(int number)
    {
        var player = Make("Player");
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<AnimatorScript>();
        var movement = player.AddComponent<Movement>();
        movement.MovementJoystick = Make("Joystick").AddComponent<CNAbstractController>();
        movement.speed = 5;
        player.AddComponent<Raycasting>();

        var camera = Camera();
        camera.transform.position = new Vector3(0, 2, -5);
        camera.AddComponent<FollowCamera>().target = player;

        var manager = Make("LevelManager");
        var level = manager.AddComponent<LevelManager>();
        manager.AddComponent<Score>();
        manager.AddComponent<RadarSystem>();
        level.currentLevel = number;
        level.TargetScore = 3;
        level.timeCount = 60;
        level.timecount2 = 0;
        level.lives = 5;
        level.targetScore = 10;
        level.gamePanel = Make("GamePanel");
        level.pausePanel = Make("PausePanel", false);
        level.gameOverPanel = Make("GameOverPanel", false);
        level.levelCompletePanel = Make("LevelCompletePanel", false);
        level.timecounterText = Label("TimeText");
        level.TargetText = Label("TargetText");
        level.windLabel = Label("WindText");
        level.Crhair = Make("Crosshair");
        // Prefab takes the object out of the scene, so it never wakes or runs; only its copies
        // made by Instantiate act.
        level.blood1 = Engine.Prefab(new GameObject("blood"));
        level.hitSound = Engine.Prefab(new GameObject("hitSound"));
        level.hitSound.AddComponent<AudioSource>();
        // Five inactive popups, PopUp0 to PopUp4, indexed by popMANGER.ShowPopUp.
        manager.AddComponent<popMANGER>().popUps = Enumerable.Range(0, 5).Select(n => Make("PopUp" + n, false)).ToArray();

        // The enemy prefab carries a Collider, so its copies, named "enemy(Clone)", can be hit by
        // Raycasting's ray.
        var enemy = Engine.Prefab(new GameObject("enemy"));
        enemy.AddComponent<Collider>();
        var generator = Make("EnemyGenerator").AddComponent<EnemyGenerator>();
        generator.thePrefab = enemy;
        // The spawn points stand at z 10, 15 and 20 and are named SpawnPoint10, SpawnPoint15 and
        // SpawnPoint20.
        generator.pos = new[] { 10, 15, 20 }.Select(z => Make("SpawnPoint" + z, true, z)).ToArray();

        Make("Crusher", true, -3).AddComponent<EnemyCrusher>();
        Make("Target").AddComponent<CubeCollision>();
        Make("Board").AddComponent<CubeCollission>();
        Make("Balloon").AddComponent<DestroyTarget>();
    }

    /// <summary>
    /// No camera is built for this scene.
    /// </summary>
    static void BowAndArrow()
    {
        var gui = Make("GUIManager").AddComponent<GUIManager>();
        gui.ResumeScreen = Make("ResumeScreen", false);
        gui.GameScreen = Make("GameScreen");
        gui.PauseScreen = Make("PauseScreen", false);
        gui.QuitScreen = Make("QuitScreen", false);
    }
}
