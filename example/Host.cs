// The host: plays Unity's part. It registers the scene builders, loads scene 0 and plays frames
// on the commands a player types, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        // Setting the invariant culture makes the numbers Look prints, such as positions and
        // slider values, come out the same whatever the machine's culture.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Start();
        Run(Console.In);
    }

    public static void Start()
    {
        // The builders must be registered first, because LoadScene(0) looks its builder up in
        // Engine.scenes.
        Scenes.Register();
        Engine.LoadScene(0);
    }

    public static void Run(TextReader input)
    {
        // Reads until the end of input, one command a line. The game only advances through the
        // frames those commands play.
        for (string line = input.ReadLine(); line != null; line = input.ReadLine())
        {
            Command(line);
        }
    }

    public static void Wait(float seconds)
    {
        // Plays round(seconds / FrameTime) frames. At 1/30 s a frame, wait 1 plays 30 frames, wait
        // 0.5 plays 15 and wait 0.01 plays none.
        for (int i = 0; i < Mathf.RoundToInt(seconds / Engine.FrameTime); i++)
        {
            Engine.Frame();
        }
    }

    public static void Command(string line)
    {
        // Text after a '#' is dropped and runs of spaces split once, so "key Space  # jump" gives
        // ["key", "Space"]. A blank or comment-only line gives no words, and nothing runs.
        string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        // Echoes the cleaned command, so the log shows each command ahead of the output it causes.
        Engine.Print("> " + string.Join(" ", w));
        // The filter below catches missing words (IndexOutOfRange), bad numbers (Format), unknown
        // key names (Argument) and absent objects (NullReference), and prints them as a failed
        // command. Other exceptions pass on.
        try
        {
            switch (w[0])
            {
                case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
                // Press only queues the key. The Frame that follows moves it into keysDown, and
                // the next Frame replaces that set, so scripts see the key for exactly one frame.
                case "key": Engine.Press(Enum.Parse<KeyCode>(w[1], true)); Engine.Frame(); break;
                case "click": Click(w[1]); break;
                // Only the slider's value is set here. The host plays no frame after it.
                case "slide": Find<Slider>(w[1]).value = float.Parse(w[2], CultureInfo.InvariantCulture); break;
                // An optional fourth word becomes the message argument through Arg.
                case "send": GameObject.Find(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null); break;
                case "move":
                    GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
                    // One frame runs after the move, so triggers at the new place fire.
                    Engine.Frame();
                    break;
                case "look": Look(); break;
                default: Engine.Print("commands: wait S, key K, click NAME, slide NAME V, send OBJECT METHOD [ARG], move X Y Z, look"); break;
            }
        }
        catch (Exception e) when (e is NullReferenceException || e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Engine.Print("cannot " + line.Trim() + ": " + e.Message);
        }
    }

    static T Find<T>(string name) where T : Component
    {
        // Gives the first component of type T whose object has that name, or null when none does.
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
    }

    static void Click(string name)
    {
        Button button = Find<Button>(name);
        if (button == null)
        {
            Engine.Print("no button " + name + " shows");
            return;
        }
        // The button's listeners run directly, then one frame plays so their effects show.
        button.onClick.Invoke();
        Engine.Frame();
    }

    static object Arg(string word)
    {
        // Order matters: int is tried first, so "3" is an int, "3.5" a float, "true" a bool, and
        // any other word stays a string.
        if (int.TryParse(word, out int i)) return i;
        if (bool.TryParse(word, out bool b)) return b;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return word;
    }

    // Each active object a line, children under their parent.
    static void Look(Transform t = null, int depth = 0)
    {
        // Starts from the objects with no parent (t is null) and recurses one level deeper per
        // call, indenting two spaces per level.
        foreach (Transform c in UnityEngine.Object.FindObjectsOfType<Transform>().Where(x => x.parent == t))
        {
            string line = new string(' ', depth * 2) + c.name + " " + c.position;
            Text text = c.GetComponent<Text>();
            Image image = c.GetComponent<Image>();
            Slider slider = c.GetComponent<Slider>();
            Animator animator = c.GetComponent<Animator>();
            line += text != null ? " text \"" + text.text + "\"" : "";
            line += image != null ? " fill " + image.fillAmount.ToString("F2") : "";
            line += slider != null ? " value " + slider.value : "";
            // An animator is shown as playing only once it has a state.
            line += animator != null && animator.state != null ? " playing " + animator.state : "";
            line += c.GetComponent<Button>() != null ? " [button]" : "";
            Engine.Print(line);
            Look(c, depth + 1);
        }
    }
}
