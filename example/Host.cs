// The host example: does Unity's part for this project's scripts and no more. It names the scenes
// in build order, builds the gameplay scene with plain objects wired as the Inspector would, and
// runs typed commands (one a line) as a person pressing the buttons and driving into stops.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps two pieces of state between commands: bus, the player object made when the gameplay scene
/// is built, and stayingIn, the stop the bus is inside, so that a stay in a new stop first leaves
/// the old one.
/// </summary>
public class Host
{
    /// <summary>
    /// Array lengths that Fill uses by field name; any other wired array gets one entry.
    /// nextBusStop's 9 must match the nine entries of LastStops, which BuildGameplay indexes with
    /// the same i.
    /// </summary>
    static readonly Dictionary<string, int> ArraySizes = new Dictionary<string, int>
    {
        { "Levels", 10 }, { "busStop", 10 }, { "nextBusStop", 9 }, { "trigringobj", 14 }
    };
    /// <summary>
    /// Field types that Fill creates objects for; fields of other types are skipped unless named
    /// Player, Main_player or Mainplayer.
    /// </summary>
    static readonly Type[] Wired = { typeof(GameObject), typeof(Text), typeof(Slider), typeof(Transform) };
    /// <summary>
    /// Make starts a GameObject active only if its name is listed here or begins with busStop.
    /// Array entries are matched by their indexed names, as with frontlights[0].
    /// </summary>
    static readonly string[] ShownAtStart = { "ObjectiveDialogue", "enginebutton", "frontlightsOFF", "frontlights[0]" };
    /// <summary>
    /// Script type for each nextBusStop entry, by index; some types repeat, so two stops can carry
    /// the same script.
    /// </summary>
    static readonly Type[] LastStops =
    {
        typeof(screenFader1Level3), typeof(screenFader1Level4), typeof(screenFader1Level5), typeof(screenFader1Level3),
        typeof(screenFader1Level7), typeof(screenFader1Level71), typeof(screenFader1Level4), typeof(screenFader1Level5),
        typeof(screenFader1Level7)
    };
    GameObject bus, stayingIn;

    public Host()
    {
        Engine.Reset();
        Engine.scenes = new[] { "Main_Menu", "Gameplay" };
        // Only index 1 builds anything, so loading Main_Menu clears every object and leaves the
        // scene empty.
        Engine.buildScene = index => { if (index == 1) BuildGameplay(); };
    }

    public static GameObject Find(string name)
    {
        // Returns the first match in creation order, or null when no object has that name.
        return Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    void BuildGameplay()
    {
        GameObject root = new GameObject("Game");
        GamePlay game = root.AddComponent<GamePlay>();
        gamecntroler controls = root.AddComponent<gamecntroler>();
        // Fader's Awake runs inside AddComponent and sets Fader.Instance, so the next line can use
        // it. The alpha starts at 0 (clear), where a CanvasGroup would start at 1.
        root.AddComponent<Fader>().overlay = new GameObject("overlay").AddComponent<CanvasGroup>();
        Fader.Instance.overlay.alpha = 0f;

        bus = new GameObject("Player");
        bus.tag = "Player";
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<Collider>();
        Child(bus, "Car", 5);
        Child(bus, "CarExtras", 1);
        // The player starts inactive, and Engine.Frame sends no trigger messages while either side
        // is inactive, so stays do nothing until a script activates it.
        bus.SetActive(false);
        // Fill must run after bus exists, because the player fields are given this object.
        Fill(game);
        Fill(controls);

        // One slider is shared by every stop script as both Slider and pslider; maxValue 100 lets
        // it hold values above the default 1.
        Slider bar = new GameObject("Slider").AddComponent<Slider>();
        bar.maxValue = 100f;
        bar.gameObject.SetActive(false);
        foreach (GameObject level in game.Levels)
        {
            // Levels entries exist only because Fill has already run; each gets a passengers child
            // with three entries.
            Child(level, level.name + " passengers", 3);
        }
        for (int i = 0; i < game.busStop.Length; i++)
        {
            Place(game.busStop[i], i, 100f);
            // Stops 1, 5 and 8 start with their passengers hidden, and all the others shown.
            Stop(game.busStop[i].AddComponent<screenFader>(), game, bar, i != 1 && i != 5 && i != 8);
        }
        for (int i = 0; i < game.nextBusStop.Length; i++)
        {
            // nextBusStop entries mirror busStop at z -100, so nextBusStop[0] sits at (10, 0,
            // -100).
            Place(game.nextBusStop[i], i, -100f);
            MonoBehaviour script = (MonoBehaviour)game.nextBusStop[i].AddComponent(LastStops[i]);
            // Passengers start shown only at stops with a Level4 or Level7 script.
            Stop(script, game, bar, script is screenFader1Level4 || script is screenFader1Level7);
        }
        game.ThirdStop.transform.position = new Vector3(0f, 0f, 200f);
        Stop(game.ThirdStop.AddComponent<screenFader1Level71>(), game, bar, false);
        new GameObject("DestoyBody").AddComponent<DestoyBody>();
    }

    static void Place(GameObject stop, int index, float z)
    {
        // x is 10 × (index + 1), so index 0 sits at x 10 and index 9 at x 100; for example,
        // busStop[2] goes to (30, 0, 100).
        stop.transform.position = new Vector3(10f * (index + 1), 0f, z);
    }

    /// <summary>Passengers start shown where the stop's script takes them on (hides them).</summary>
    static void Stop(MonoBehaviour script, GamePlay game, Slider bar, bool pickUp)
    {
        Type type = script.GetType();
        GameObject passengers = Child(script.gameObject, script.gameObject.name + " passengers", 0);
        passengers.SetActive(pickUp);
        // Fields are set by name through reflection, so every stop script type needs public fields
        // game, passengers, Slider, pslider and a. Otherwise GetField gives null and the call
        // throws.
        type.GetField("game").SetValue(script, game);
        type.GetField("passengers").SetValue(script, passengers);
        type.GetField("Slider").SetValue(script, bar.gameObject);
        type.GetField("pslider").SetValue(script, bar);
        type.GetField("a").SetValue(script, 1f);
    }

    static GameObject Child(GameObject parent, string name, int children)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        for (int i = 0; i < children; i++)
        {
            new GameObject(name + "[" + i + "]").transform.SetParent(child.transform);
        }
        return child;
    }

    /// <summary>Each public GameObject, Text, Slider and Transform field, and each array entry, gets an object named after it.</summary>
    void Fill(MonoBehaviour script)
    {
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            // Name checks come before the type check, so these fields get the bus whatever their
            // type.
            if (field.Name == "Player" || field.Name == "Main_player")
            {
                field.SetValue(script, bus);
            }
            else if (field.Name == "Mainplayer")
            {
                // new[] { bus } is a GameObject[], so this suits a GameObject[] field only.
                field.SetValue(script, new[] { bus });
            }
            else if (!Wired.Contains(type))
            {
                continue;
            }
            else if (field.FieldType.IsArray)
            {
                // Entries are named field[i], as in busStop[3]. Make reads these names to choose
                // the active state, and Arrow reads them to find stops.
                Array entries = Array.CreateInstance(type, ArraySizes.TryGetValue(field.Name, out int size) ? size : 1);
                for (int i = 0; i < entries.Length; i++)
                {
                    entries.SetValue(Make(field.Name + "[" + i + "]", type), i);
                }
                field.SetValue(script, entries);
            }
            else
            {
                field.SetValue(script, Make(field.Name, type));
            }
        }
    }

    static object Make(string name, Type type)
    {
        GameObject made = new GameObject(name);
        if (type == typeof(GameObject))
        {
            // nextBusStop entries do not begin with busStop, so they start inactive, while every
            // busStop entry starts active.
            made.SetActive(ShownAtStart.Contains(name) || name.StartsWith("busStop"));
            return made;
        }
        if (type == typeof(Transform))
        {
            return made.transform;
        }
        // Text and Slider are the only wired types left at this point.
        Component component = type == typeof(Text) ? made.AddComponent<Text>() : (Component)made.AddComponent<Slider>();
        // These two sliders range from -1 to the default maxValue of 1.
        if (name == "steer" || name == "slidervalget")
        {
            ((Slider)component).minValue = -1f;
        }
        return component;
    }

    /// <summary>Runs one command and says what came of it.</summary>
    public string Run(string line)
    {
        // Empty entries are removed, so repeated spaces between words are ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    return "";
                case "pref":
                    PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                    return words[1] + " = " + PlayerPrefs.GetInt(words[1]);
                case "load":
                    // A number is taken as a build index, and anything else as a scene name. An
                    // unknown name gives -1 and is rejected below.
                    int index = int.TryParse(words[1], out int number) ? number : Array.IndexOf(Engine.scenes, words[1]);
                    if (index < 0 || index >= Engine.scenes.Length)
                    {
                        return "no scene " + words[1];
                    }
                    // LoadScene only queues the scene. The Frame call then clears the old objects,
                    // builds the new ones and runs one frame of Start and Update before the
                    // report.
                    SceneManager.LoadScene(index);
                    Engine.Frame();
                    return "scene: " + SceneManager.GetActiveScene().name + " " + SceneManager.GetActiveScene().buildIndex;
                case "click":
                    return Click(words[1]);
                case "slider":
                    Slider slider = Find(words[1])?.GetComponent<Slider>();
                    if (slider == null)
                    {
                        return "no slider " + words[1];
                    }
                    // The setter clamps to the slider's range, so the reported value can differ
                    // from the typed one; 5 on steer reads back as 1.
                    slider.value = Number(words[2]);
                    return words[1] + " = " + slider.value.ToString(CultureInfo.InvariantCulture);
                case "stay":
                    return Stay(words[1], Number(words[2]));
                case "leave":
                    return Leave(words[1]);
                case "wait":
                    Engine.Run(Number(words[1]));
                    return "waited " + words[1] + " s";
                case "show":
                    return Show();
                default:
                    return "unknown command " + words[0];
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            return "usage: pref KEY N | load SCENE | click Script.method | slider NAME V | stay STOP SECONDS | leave STOP | wait SECONDS | show";
        }
    }

    static float Number(string word)
    {
        // Parses with the invariant culture, so a decimal point always reads as a point, whatever
        // the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string Click(string target)
    {
        string[] parts = target.Split('.');
        // Takes the first script whose type name matches, in object and component order, and
        // searches inactive objects too.
        MonoBehaviour script = Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().Name == parts[0]);
        // GetMethod without binding flags finds public methods only, and Type.EmptyTypes demands a
        // method with no parameters; "Script" alone asks for a method named "".
        MethodInfo method = script?.GetType().GetMethod(parts.Length > 1 ? parts[1] : "", Type.EmptyTypes);
        if (method == null)
        {
            return "no button " + target;
        }
        try
        {
            method.Invoke(script, null);
        }
        catch (TargetInvocationException e)
        {
            // Invoke wraps what the method throws, so the inner exception's message is reported.
            return target + " failed: " + e.InnerException.Message;
        }
        return "clicked " + target;
    }

    string Stay(string name, float seconds)
    {
        GameObject stop = Find(name);
        if (stop == null || bus == null)
        {
            return "no stop " + name;
        }
        if (stayingIn != null && stayingIn != stop)
        {
            Leave(stayingIn.name);
        }
        stayingIn = stop;
        // The bus is moved onto the stop, the contact is registered, and then time runs so the
        // stop's scripts get OnTriggerStay on each physics step.
        bus.transform.position = stop.transform.position;
        Engine.Stay(stop, bus.GetComponent<Collider>());
        Engine.Run(seconds);
        return "in " + name + ", bar " + Find("Slider").GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture);
    }

    string Leave(string name)
    {
        GameObject stop = Find(name);
        // Only the stop currently stayed in can be left.
        if (stop == null || stop != stayingIn)
        {
            return "not in " + name;
        }
        Engine.Leave(stop, bus.GetComponent<Collider>());
        stayingIn = null;
        return "left " + name;
    }

    /// <summary>The stop that the guide arrow faces, or "none".</summary>
    public static string Arrow()
    {
        Transform arrow = Find("arrow")?.transform;
        GameObject faced = arrow == null ? null : Engine.Objects
            .Where(o => o.name.StartsWith("busStop[") || o.name.StartsWith("nextBusStop[") || o.name == "ThirdStop")
            .FirstOrDefault(o => Dot((o.transform.position - arrow.position).normalized, arrow.forward) > 0.9999f);
        return faced == null ? "none" : faced.name;
    }

    static float Dot(Vector3 a, Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    string Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        List<string> lines = new List<string>
        {
            "scene: " + scene.name + " " + scene.buildIndex,
            "time: scale " + Time.timeScale + ", audio paused " + AudioListener.pause,
            "active: " + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.name)),
            "texts: " + string.Join(", ", Engine.Objects.Where(o => o.GetComponent<Text>() != null).Select(o => o.name + "=\"" + o.GetComponent<Text>().text + "\"")),
            "arrow: " + Arrow(),
            "player: " + (!Engine.Objects.Contains(bus) ? "none" : bus.transform.position.ToString()),
            "prefs: " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)),
            "ads: " + Advertisement.shown,
            "url: " + Application.openedURL,
            "game: setingchose " + GameManager.instance.setingchose + ", camMode " + GameManager.instance.camMode
                + ", useSteeringWheelForSteering " + RCC_Settings.instance.useSteeringWheelForSteering
                + ", useAccelerometerForSteering " + RCC_Settings.instance.useAccelerometerForSteering
                + ", fader alpha " + (Fader.Instance == null ? "none" : Fader.Instance.overlay.alpha.ToString("0.##", CultureInfo.InvariantCulture))
        };
        return string.Join(Environment.NewLine, lines);
    }
}
