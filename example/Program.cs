// The host's part: builds the scene as Unity would load it, then reads the phone's input from
// standard input, one line each, and prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game's scripts on the engine: BuildScene sets up what they look up, Handle turns a
/// command into phone input, and Screen reports the state.
/// </summary>
public static class Program
{
    const string Usage = "usage: tap NAME | tilt X Y Z | shake X Y Z | hit NAME SPEED | wait SECONDS";

    public static void Main(string[] args)
    {
        // Sensors are on unless --no-sensors is given; the first screen follows the Start step,
        // before any input.
        BuildScene(!args.Contains("--no-sensors"));
        Console.WriteLine(Screen());
        // Stops when ReadLine returns null at end of input; an empty line still reaches Handle,
        // which prints the usage.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Handle(line);
            Console.WriteLine(Screen());
        }
    }

    // The scene that the scripts look up, on a phone with or without motion sensors; one step
    // runs every Start.
    public static void BuildScene(bool sensors)
    {
        Engine.NewScene();
        // Set before any script is added, so Awake and Start both see the chosen sensors.
        SystemInfo.supportsGyroscope = SystemInfo.supportsAccelerometer = sensors;
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        // AddComponent runs Awake before _NotSupport is assigned, so only Start and later can use
        // it.
        camera.AddComponent<Main>()._NotSupport = new GameObject("NotSupport");
        camera.AddComponent<GoogleMobileAdsDemoScript>();
        Button("b1");
        Button("b2");
        // Builds root/front/door so Screen and the tests can reach the door's Animator by that
        // path.
        Child("door", Child("front", new GameObject("root").transform).transform).AddComponent<Animator>();
        new GameObject("table").AddComponent<DiceManual>();
        GameObject dice = new GameObject("dice");
        dice.AddComponent<Rigidbody>();
        dice.AddComponent<DiceObjectBehaviour>();
        // Takes the template die out of the scene, so only copies made from it take part in steps.
        Resources.Register("dice", dice);
        Engine.Run(0.02f);
    }

    public static GameObject Button(string name)
    {
        GameObject button = new GameObject(name);
        // One child per state; the tests find these by path, which only succeeds while that child
        // is active.
        foreach (string state in new[] { "normal", "hover", "active" })
            Child(state, button.transform).AddComponent<SpriteRenderer>();
        button.AddComponent<UIObjectButton>();
        return button;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    // One input of the phone; a line it can't read prints the usage and changes nothing.
    public static void Handle(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Find gives null for an unknown or inactive name, and the guards below then reject the
        // line.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words.FirstOrDefault())
        {
            // The three mouse messages in Unity's order for a click released over the same object.
            case "tap" when words.Length == 2 && target != null:
                foreach (string message in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
                    target.SendMessage(message);
                return;
            case "tilt" when Vector(words, out Vector3 tilt):
                Input.acceleration = tilt;
                return;
            case "shake" when Vector(words, out Vector3 shake):
                Input.gyro.userAcceleration = shake;
                return;
            case "hit" when words.Length == 3 && target != null && Number(words[2], out float speed):
                // The speed becomes an upward relative velocity: "hit dice0 8" delivers (0, 8, 0),
                // magnitude 8.
                target.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, speed, 0) });
                return;
            // Engine.Run rounds to whole 0.02 s steps, so "wait 0.1" runs five.
            case "wait" when words.Length == 2 && Number(words[1], out float seconds):
                Engine.Run(seconds);
                return;
        }
        // Reached when no case matched, including a known command whose guard failed, such as
        // "tilt 1 2".
        Console.WriteLine(Usage);
    }

    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static bool Vector(string[] words, out Vector3 v)
    {
        // Gives v a value first, since the chain stops at the first word that fails to parse.
        v = Vector3.zero;
        return words.Length == 4 && Number(words[1], out v.x) && Number(words[2], out v.y) && Number(words[3], out v.z);
    }

    // Each die and where it is, the door, the notice and the gravity.
    public static string Screen()
    {
        // Each die prints as name and position with a trailing ", ", e.g. "dice0 (0.00, 3.50,
        // 0.00), ".
        string dice = string.Concat(Camera.main.GetComponent<Main>().GetCurDices.Select(die => die.name + " " + die.transform.position + ", "));
        bool open = GameObject.Find("root/front/door").GetComponent<Animator>().GetBool("open");
        return dice + "door " + (open ? "open" : "shut") + ", notice " + (GameObject.Find("NotSupport") != null ? "shown" : "hidden") + ", gravity " + Physics.gravity;
    }
}
