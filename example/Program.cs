/*
 * Registers four scene builders with the engine, loads the scene named by the first argument
 * (main_menu if none) and replays one text command per input line until input ends or the engine's
 * quit flag is set. Each builder creates GameObjects through the shared Add, Blank and MainCamera
 * helpers and wires the game's scripts together through their public fields. Most commands set
 * Input state and then advance the engine by 0.02 s steps, so a script reacts only after a step.
 * The tests drive the same Load and Do methods.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the game's scenes, runs frames of 0.02 s and feeds typed input.
/// </summary>
public class Program
{
    /// <summary>
    /// The order of this list is the scene index that Application.LoadLevel(int) uses: main_menu 0,
    /// jungle_vr 1, Dino_Jungle_patch4 2, viewer 3.
    /// </summary>
    static Program()
    {
        Engine.scenes.Add(("main_menu", MainMenu));
        // Both jungle scenes share Jungle and differ only in the walking component placed on the
        // player.
        Engine.scenes.Add(("jungle_vr", () => Jungle(player => player.AddComponent<walk>())));
        Engine.scenes.Add(("Dino_Jungle_patch4", () => Jungle(player => player.AddComponent<walk_simple>())));
        Engine.scenes.Add(("viewer", Viewer));
    }

    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "main_menu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line);
    }

    public static void Load(string scene) => Engine.Load(scene);

    public static void Do(string line)
    {
        // A blank line gives an empty array, so FirstOrDefault is null; that and any unknown word
        // match no case and do nothing.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a.FirstOrDefault())
        {
            // The seconds are rounded to whole steps: "wait 1" runs 50 steps, while "wait 0.01"
            // gives 0.5, which Math.Round takes to 0, so no step runs. The loop stops early once a
            // script quits.
            case "wait": for (int i = (int)Math.Round(float.Parse(a[1]) / 0.02f); i > 0 && !Engine.quit; i--) Engine.Step(0.02f); break;
            // Engine.Step clears keysUp at the end of the frame, so GetKeyUp sees the key for
            // exactly this one step.
            case "key": Input.keysUp.Add(Enum.Parse<KeyCode>(a[1])); Engine.Step(0.02f); break;
            case "click":
                // Command y counts down from the top, while Input.mousePosition counts up from the
                // bottom: "click 673 599" gives (673, 201). GUI.Button flips it back to 599.
                Input.mousePosition = new Vector3(float.Parse(a[1]), Screen.height - float.Parse(a[2]), 0);
                // The press frame lets Engine.Step send OnMouseDown to enabled GUITextures under
                // the mouse, and the release frame makes GUI.Button return true, so a click takes
                // two steps.
                Input.mouseDown = true;
                Engine.Step(0.02f);
                Input.mouseUp = true;
                Engine.Step(0.02f);
                break;
            case "drag":
                Input.mouseDown = true;
                Engine.Step(0.02f);
                for (int i = 0; i < 10; i++)
                {
                    // Step removes both mouse axes after every frame, so they are set again each
                    // time: "drag 18 0" gives Mouse X 1.8 for ten frames, 18 in all.
                    Input.axes["Mouse X"] = float.Parse(a[1]) / 10;
                    Input.axes["Mouse Y"] = float.Parse(a[2]) / 10;
                    Engine.Step(0.02f);
                }
                Input.mouseUp = true;
                Engine.Step(0.02f);
                break;
            // Unlike the mouse axes, a named axis keeps its value across steps until it is set
            // again. No step runs here.
            case "axis": Input.axes[a[1]] = float.Parse(a[2]); break;
            // Sets the camera's rotation relative to its parent, pitch then yaw, without stepping.
            case "look": Camera.main.transform.localRotation = Quaternion.Euler(float.Parse(a[1]), float.Parse(a[2]), 0); break;
            // The optional fourth word is tried as a bool, then a float, else passed as text:
            // "send menu showPP false" passes false, and "send menu RemoveAds remove_ads" passes
            // the string. With no fourth word the method gets null.
            case "send": GameObject.Find(a[1]).SendMessage(a[2], a.Length < 4 ? null : bool.TryParse(a[3], out bool b) ? b : float.TryParse(a[3], out float f) ? f : (object)a[3]); break;
            case "show": Show(); break;
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        // drawn holds only the last OnGUI pass, since Step clears it before drawing.
        foreach (string drawn in Engine.drawn) Console.WriteLine("  drew " + drawn);
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string line = "  " + o.name + " at " + o.transform.position + " turned " + o.transform.eulerAngles;
            foreach (var texture in o.components.OfType<GUITexture>().Where(t => t.enabled)) line += " inset " + texture.pixelInset;
            foreach (var animator in o.components.OfType<Animator>()) line += string.Concat(animator.integers.Select(i => " " + i.Key + "=" + i.Value));
            // Every public Material field on any component is listed with its main texture's name,
            // which stays blank when no texture is set.
            foreach (var c in o.components) foreach (var field in c.GetType().GetFields().Where(f => f.FieldType == typeof(Material)))
                line += " material " + ((Material)field.GetValue(c)).name + " shows " + ((Material)field.GetValue(c)).mainTexture?.name;
            Console.WriteLine(line);
        }
    }

    static GameObject Add(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        // The GameObject constructor registers the object in Engine.objects, so creating it is
        // enough to put it in the scene.
        var o = new GameObject(name) { tag = tag };
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    // The scene's art: a blank texture or style named after each field.
    static T Blank<T>(T script)
    {
        // GUI.DrawTexture and GUI.Button log image.name and style.name, so each drawn line names
        // the field it came from, as in "splash" or "button play_btn".
        foreach (var field in script.GetType().GetFields())
        {
            if (field.FieldType == typeof(Texture)) field.SetValue(script, new Texture { name = field.Name });
            if (field.FieldType == typeof(GUIStyle)) field.SetValue(script, new GUIStyle { name = field.Name });
        }
        return script;
    }

    static GameObject MainCamera(float y = 0, float z = 0)
    {
        // The MainCamera tag is what lets Camera.main find this camera.
        var camera = Add("Main Camera", 0, y, z, "MainCamera");
        camera.AddComponent<Camera>();
        return camera;
    }

    static void MainMenu()
    {
        MainCamera().AddComponent<AnalyticsService>();
        // Blank runs first, so it fills only the Texture and GUIStyle fields; the GameObject
        // fields are set by hand below.
        var script = Blank(Add("menu").AddComponent<menu>());
        script.ppCanvas = Add("ppCanvas");
        // ppCanvas and load start inactive, so GameObject.Find returns null for them until the
        // menu activates them.
        script.ppCanvas.SetActive(false);
        script.remove_ad_btn = Add("remove_ad_btn");
        script.load = Add("load");
        script.load.SetActive(false);
        Add("ads", tag: "ishtehaar").AddComponent<AdService>();
        Add("PurchaseHandler").AddComponent<BillingService>();
    }

    /// <summary>
    /// The walker's result is dynamic, so speed, leader and mat are bound at run time and must
    /// exist as public members on both walk and walk_simple.
    /// </summary>
    static void Jungle(Func<GameObject, dynamic> walker)
    {
        var player = Add("Player", 0, 2.5f, 0);
        var camera = MainCamera();
        // Parenting the camera to the player at local zero puts the view at the player's height of
        // 2.5 and carries it along as the player moves.
        camera.transform.parent = player.transform;
        var walk = Blank(walker(player));
        walk.speed = 5;
        walk.leader = camera;
        walk.mat = new Material { name = "paon" };
        var raptor = Add("Raptor");
        var cast = camera.AddComponent<camera_cast>();
        cast.banda = player;
        cast.bol_danoo = raptor.AddComponent<AudioSource>();
        var paon = Add("Paon");
        // This sphere is the scene's only collider, so Physics.Raycast can hit nothing but Paon.
        paon.AddComponent<SphereCollider>().radius = 0.5f;
        var marker = paon.AddComponent<height_factor>();
        marker.banda = player;
        marker.cameras = camera;
        var points = Add("waypoints");
        // Children keep the order they were parented in, so GetChild(0) is waypoint 1; together
        // they trace a square of side 40 starting from the raptor's origin.
        Add("waypoint 1", 0, 0, 40).transform.parent = points.transform;
        Add("waypoint 2", 40, 0, 40).transform.parent = points.transform;
        Add("waypoint 3", 40, 0, 0).transform.parent = points.transform;
        var path = raptor.AddComponent<waypoint>();
        path.waypoint_parent = points;
        path.speed = 2;
        path.loop = true;
        Add("Trex", 10, 0, 60).AddComponent<move_dino_seedha>();
        Add("ads", tag: "ishtehaar").AddComponent<AdService>();
    }

    static GameObject Button(string name, bool enabled)
    {
        var o = Add(name);
        // Engine.Step only tests enabled textures for clicks, so a button built disabled cannot be
        // pressed until a script enables it. Its pixelInset stays an empty rect until a script
        // sets one.
        o.AddComponent<GUITexture>().enabled = enabled;
        return o;
    }

    static void Viewer()
    {
        var raptor = Add("Raptor");
        raptor.AddComponent<Animator>();
        raptor.AddComponent<AnimationManager>().targetModel = raptor;
        Button("leftButton", false).AddComponent<SwitchAnim>().target = raptor;
        Button("rightButton", true).AddComponent<SwitchAnim>().target = raptor;
        Button("helpbutton", true).AddComponent<Helpbutton>();
        Button("animationList", false);
        // The orbit starts from (0, 3, -10), the position the drag test checks first.
        MainCamera(3, -10).AddComponent<MouseOrbit>().target = raptor.transform;
    }
}
