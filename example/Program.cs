// The start: plays Unity's part for the game. It builds the scenes' objects, runs the frames, turns typed lines
// into button presses, swipes and trigger hits, and prints what the screen shows after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Passing the current path back in drops any values already read, so prefs come fresh from the
// file an earlier run wrote.
Game.Start(PlayerPrefs.path);
Console.WriteLine(Game.Screen());
// A blank line is skipped without a screen; any other is echoed, run and followed by the screen,
// which is printed even when the line failed.
for (string line; (line = Console.ReadLine()) != null;)
{
    if (line.Trim() == "") continue;
    Console.WriteLine("> " + line);
    // An unknown word, a missing or non-integer argument, or an exception from the called
    // UIManager method prints its message and the session goes on; DoNotWrapExceptions lets that
    // method's own exception arrive unwrapped.
    try { Game.Run(line); }
    catch (Exception e) { Console.WriteLine(e.Message); }
    Console.WriteLine(Game.Screen());
}

public static class Game
{
    // Launch: the game's first scene, UIScene, and its first frame.
    public static void Start(string prefsFile)
    {
        // Reset comes first so that a second Start in one process begins like a launch, with no
        // objects, coroutines or timed Destroys and time at zero.
        Engine.Reset();
        PlayerPrefs.path = prefsFile;
        // LoadScene calls this hook to make the scene's objects, so it must be set before the
        // first load.
        SceneManager.build = Build;
        SceneManager.LoadScene("UIScene");
        Engine.Frame();
    }

    // One typed line, then a frame: `_Method [n ...]`, `wait S`, `swipe left|right`, `enter NAME`, `leave NAME`.
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                // S becomes whole 0.02 s frames. All but one run here, and the frame every line
                // ends with runs the last: wait 1 gives 50, 49 here and 1 after. The number is
                // read culture-free, so it always takes a dot.
                for (int i = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.02); i > 1; i--) Engine.Frame();
                break;
            case "swipe":
                // Left presses at x 800 and lets go at 200, a move of -600 that is past Swipe's
                // threshold of 100; right does the reverse. Two frames are needed because Input
                // reports the press and the release in separate frames.
                Input.mousePosition = new Vector3(words[1] == "left" ? 800 : 200, 300);
                Input.held = true;
                Engine.Frame();
                Input.mousePosition = new Vector3(words[1] == "left" ? 200 : 800, 300);
                Input.held = false;
                // Swipe raises its flag in this release frame and lowers it again in the next one.
                Engine.Frame();
                break;
            case "enter":
            case "leave":
                Touch(GameObject.Find(words[1]) ?? throw new ArgumentException("no " + words[1] + " here"), words[0] == "enter" ? "Enter" : "Exit");
                break;
            default:
                // Any other first word must name a public UIManager method, and each further word
                // is an int argument for it: `_Method 3` passes 3.
                var method = typeof(UIManager).GetMethod(words[0]) ?? throw new ArgumentException("no button " + words[0]);
                method.Invoke(UIManager.Instance, BindingFlags.DoNotWrapExceptions, null, words.Skip(1).Select(w => (object)int.Parse(w)).ToArray(), null);
                break;
        }
        // One more frame per line, so that Starts of objects just switched on and a round of
        // Updates happen before the screen is shown.
        Engine.Frame();
    }

    // The physics' part: the car and the object meet, each is told.
    static void Touch(GameObject other, string phase)
    {
        // The four cars start inactive, so this finds a car only after something switches one on,
        // and the first in build order if several are on.
        var car = GameObject.FindWithTag("Player");
        var collider = other.GetComponent<Collider2D>();
        if (!collider.enabled) return;
        // A trigger gets OnTrigger messages with the other side's Collider2D, and a solid collider
        // gets OnCollision messages with a Collision2D naming the other object; the object is told
        // before the car.
        if (collider.isTrigger)
        {
            other.SendMessage("OnTrigger" + phase + "2D", car.GetComponent<Collider2D>());
            car.SendMessage("OnTrigger" + phase + "2D", collider);
        }
        else
        {
            other.SendMessage("OnCollision" + phase + "2D", new Collision2D { gameObject = car });
            car.SendMessage("OnCollision" + phase + "2D", new Collision2D { gameObject = other });
        }
    }

    /// <summary>
    /// Answers the build index: UIScene is 0, and Level3 builds the one layout that every level
    /// shares and answers 3.
    /// </summary>
    static int Build(string scene)
    {
        if (scene == "UIScene")
        {
            BuildUIScene();
            return 0;
        }
        BuildLevel();
        return int.Parse(scene.Substring("Level".Length));
    }

    // UIManager's object with a child per GameObject field and per Text field, as the scene sets them.
    static void BuildUIScene()
    {
        var root = new GameObject("UIManager");
        var ui = root.AddComponent<UIManager>();
        // Swipe is set before the loop, which fills only public GameObject and Text fields and
        // leaves the others as they are.
        ui.swipeControll = root.AddComponent<Swipe>();
        foreach (var field in typeof(UIManager).GetFields())
        {
            if (field.FieldType == typeof(GameObject)) field.SetValue(ui, Child(root, field.Name));
            if (field.FieldType == typeof(Text)) field.SetValue(ui, Child(root, field.Name).AddComponent<Text>());
        }
        // Only the main menu canvas and the objects matching no prefix stay on; the stars and
        // dialog texts are hidden here too, because they are still direct children of the root.
        foreach (var o in Tree(root).Where(o => o.name.StartsWith("Dialog") || o.name.StartsWith("Star") || o.name.StartsWith("Non_")
            || o.name.StartsWith("Canvas") && o.name != "CanvasMainMenu")) o.SetActive(false);
        // The menu cars in the carousel, spaced on x; the stars, texts and sound icons in their dialogs.
        for (int i = 1; i <= 8; i++)
        {
            // Position is set after SetParent, so it is relative to CarControll: x runs 0, 1100,
            // 2200, 3300 and repeats for cars 5 to 8, Car6 giving (6-1)%4 = 1, so x 1100.
            var car = UI("Car" + i, ui).transform;
            car.SetParent(ui.CarControll.transform);
            car.position = new Vector3(1100 * ((i - 1) % 4), 0);
        }
        Into(ui, ui.DialogLevelComplite, "Star1 Star2 Star3 textLevelComplete textTimeComplete textCoinPlay");
        Into(ui, ui.DialogLevelFail, "textLevelFail textTimeFail");
        Into(ui, ui.DialogBuyCar, "textPriceOfCar");
        Into(ui, ui.DialogSetting, "Non_Sound_Setting Non_Music_Setting");
        Into(ui, ui.DialogPause, "Non_Sound_Pause Non_Music_Pause");

        new GameObject("reward") { tag = "reward" }.AddComponent<VideoReward>();
        // Music loops and sound effects don't, so in the stub a sound stops counting as playing
        // after its one-second clip length.
        Player<MusicManager>(true);
        Player<AudioManager>(false);
    }

    static void Into(UIManager ui, GameObject dialog, string names)
    {
        foreach (var name in names.Split(' ')) UI(name, ui).transform.SetParent(dialog.transform);
    }

    // An object with an AudioSource and the player script, a blank clip in each of its clip fields.
    static void Player<T>(bool loop) where T : MonoBehaviour, new()
    {
        var go = new GameObject(typeof(T).Name);
        go.AddComponent<AudioSource>().loop = loop;
        var player = go.AddComponent<T>();
        // AudioManager's cheer gets a clip named cheer, while activeAudio, marked HideInInspector,
        // stays null until code sets it; these names are what the plays line shows.
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioClip) && !f.IsDefined(typeof(HideInInspector))))
            f.SetValue(player, new AudioClip { name = f.Name });
    }

    // A level: the car root with its four cars, the camera, a coin, the finish line and one of each level piece.
    static void BuildLevel()
    {
        // Each piece is a root placed along x; children have no position of their own, so the cars
        // sit at their root's 2,1.
        var cars = Piece("Cars", 2, 1);
        for (int i = 1; i <= 4; i++)
        {
            var car = Child(cars, "Car" + i);
            car.tag = "Player";
            car.SetActive(false);
            car.AddComponent<CarController>();
            var engine = car.AddComponent<AudioSource>();
            engine.clip = new AudioClip { name = "engine" };
            engine.loop = true;
            car.AddComponent<Rigidbody2D>();
            var suspension = new JointSuspension2D { angle = 90, dampingRatio = 0.7f, frequency = 8 };
            car.AddComponent<WheelJoint2D>().suspension = suspension;
            car.AddComponent<WheelJoint2D>().suspension = suspension;
            car.AddComponent<BoxCollider2D>();
        }
        cars.AddComponent<LoadSelectedCar>();
        var camera = Piece("Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<CameraController>();
        // Tagged Coin, the tag that CarController counts and destroys on trigger enter.
        Trigger(Piece("Coin", 10, 0)).tag = "Coin";
        Trigger(Piece("Finish", 100, 0)).AddComponent<FinishRace>();

        var bridge = Piece("Bridge", 20, 0);
        // The bridge starts off and the ramp's collider starts disabled; the triggers placed
        // before them hold them as targets.
        bridge.SetActive(false);
        Trigger(Piece("ActiveObject", 15, 0)).AddComponent<ActiveObject>().ActiveTarget = bridge;
        var ramp = Piece("Ramp", 30, 0);
        ramp.AddComponent<PolygonCollider2D>().enabled = false;
        Trigger(Piece("ColliderActive", 25, 0)).AddComponent<ColliderActive>().TargetObject = ramp;
        Trigger(Piece("ColliderController", 35, 0)).AddComponent<ColliderController>().TargetObject = ramp;
        var lifeSpan = Trigger(Piece("LifeSpan", 40, 0)).AddComponent<LifeSpan>();
        lifeSpan.Target = Piece("Log", 45, 0);
        lifeSpan.LifeTime = 3;

        var lift = Piece("Lift", 50, 0);
        // The lift's and the turntable's triggers are their children, so they move with them.
        var move = Trigger(Child(lift, "MoveTerrain")).AddComponent<MoveTerrain>();
        move.MovingObject = lift;
        move.TargetPositionOffset = new Vector2(0, 5);
        move.MovingSpeed = 0.25f;
        CarFix(lift);
        var turntable = Piece("Turntable", 60, 0);
        var rotate = Trigger(Child(turntable, "RotateTerrain")).AddComponent<RotateTerrain>();
        rotate.RotateObject = turntable;
        rotate.RotateAngle = 90;
        rotate.RotateSpeed = 2;
        CarFix(turntable);

        var obstacle = Trigger(Piece("ObstacleCreator", 70, 0)).AddComponent<ObstacleCreator>();
        obstacle.ObstacleName = "Rock";
        obstacle.LifeSpan = 2;
        var particle = Piece("ParticleSpawn", 80, 0);
        // Not a trigger, so `enter ParticleSpawn` sends OnCollisionEnter2D.
        particle.AddComponent<BoxCollider2D>();
        particle.AddComponent<ParticleSpawn>().ParticleName = "Dust";
        var slam = Piece("SlamingObject", 90, 0).AddComponent<SlamingObject>();
        slam.SlamX = true;
        slam.MinX = 88;
        slam.MaxX = 92;
        slam.Speed = 0.25f;
        var selection = new GameObject("PlayerSelection");
        foreach (var name in new[] { "Map", "Car", "Level" }) Child(selection, name).AddComponent<Text>();
        selection.AddComponent<PlayerSelectionControl>();
    }

    static GameObject Piece(string name, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static GameObject Trigger(GameObject go)
    {
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    static void CarFix(GameObject terrain)
    {
        var fix = Trigger(Child(terrain, "CarFix")).AddComponent<CarFixMovingTerrain>();
        fix.Gravity = 3;
        fix.Angulardrag = 2;
    }

    /// <summary>
    /// Pre-order: the object comes first, then each child's whole subtree in child order.
    /// </summary>
    static IEnumerable<GameObject> Tree(GameObject go) =>
        Enumerable.Range(0, go.transform.childCount).SelectMany(i => Tree(go.transform.GetChild(i).gameObject)).Prepend(go);

    // The object that UIManager (the one kept, unless another is named) holds in the field of that name.
    public static GameObject UI(string field, UIManager ui = null)
    {
        var value = typeof(UIManager).GetField(field).GetValue(ui ?? UIManager.Instance);
        return value as GameObject ?? ((Component)value).gameObject;
    }

    // What the screen shows: the canvas and dialogs, the texts, the menu cars and levels, the level's objects, what plays.
    public static string Screen()
    {
        // Only objects active in the hierarchy count, so a star inside a hidden dialog is left out
        // even if it is itself on.
        var shown = Tree(UIManager.Instance.gameObject).Where(o => o.activeInHierarchy).ToList();
        var scene = SceneManager.GetActiveScene();
        var screen = $"[{scene.name}] " + string.Join(" ", shown.Select(o => o.name)
            .Where(n => n.StartsWith("Canvas") || n.StartsWith("Dialog") || n.StartsWith("Star") || n.StartsWith("Non_")));
        screen += "\n  texts: " + string.Join(" | ", shown.Where(o => o.GetComponent<Text>()?.text is { Length: > 0 })
            .Select(o => o.name + " " + o.GetComponent<Text>().text));
        // The carousel and level list appear while any of the three selection canvases is on by
        // itself, whatever its parents.
        if (new[] { "CanvasSelectMap", "CanvasSelectCar", "CanvasSelectLevel" }.Any(c => UI(c).activeSelf))
            screen += "\n  cars: " + Choices("Car", "LockCar", 8) + " at x " + UI("CarControll").transform.position.x.ToString("0")
                + " | levels: " + Choices("Level", "UnLevel", 14) + " (* locked)";
        // Build index 0 is the menu, so only a level lists its roots, with those kept by
        // DontDestroyOnLoad left out.
        if (scene.buildIndex > 0)
            screen += string.Concat(scene.GetRootGameObjects().Select(o => "\n  " + Describe(o)));
        // Lists each playing AudioSource on an active object by clip name, marked when muted or at
        // volume 0.
        return screen + "\n  plays: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying)
            .Select(a => a.clip.name + (a.mute ? " (muted)" : a.volume == 0 ? " (silent)" : "")));
    }

    /// <summary>
    /// Lists the numbers whose object is on by itself, with * where the lock object is on too: Car3
    /// and LockCar3 both on give 3*.
    /// </summary>
    static string Choices(string shown, string locked, int count) => string.Join(" ", Enumerable.Range(1, count)
        .Where(i => UI(shown + i).activeSelf).Select(i => i + (UI(locked + i).activeSelf ? "*" : "")));

    static string Describe(GameObject o)
    {
        // An inactive object is named with (off) and nothing below it.
        if (!o.activeSelf) return o.name + " (off)";
        var p = o.transform.position;
        var parts = new List<string> { o.name, $"at {p.x:0.##},{p.y:0.##}" };
        if (o.transform.rotation.eulerAngles.z != 0) parts.Add($"turned {o.transform.rotation.eulerAngles.z:0.##}");
        if (o.GetComponent<Collider2D>() is { enabled: false }) parts.Add("collider off");
        if (o.GetComponent<Text>() is Text text) parts.Add($"\"{text.text}\"");
        if (o.GetComponent<CarController>() is CarController car)
            parts.Add($"time {car.playerInfo.time:0.0} coins {car.playerInfo.coinInPlay}");
        if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body)
            parts.Add($"gravity {body.gravityScale} drag {body.angularDrag} suspension {o.GetComponent<WheelJoint2D>().suspension.frequency}");
        if (o.GetComponent<CameraController>() is CameraController camera) parts.Add(camera.move ? "following" : "stopped");
        var children = Enumerable.Range(0, o.transform.childCount).Select(i => Describe(o.transform.GetChild(i).gameObject));
        return string.Join(" ", parts) + (o.transform.childCount > 0 ? " [" + string.Join(", ", children) + "]" : "");
    }
}
