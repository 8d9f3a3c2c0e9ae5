// The start: registers both scene builders with the stand-in for the Unity engine, loads scene 0
// and plays frames of 0.02 s from commands typed one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class Game
{
    /// <summary>
    /// Each frame advances game time by this many seconds, so 50 frames make one second and "frames
    /// 75" plays 1.5 s.
    /// </summary>
    const float Frame = 0.02f;
    /// <summary>
    /// Set once from the command line and copied into ControllWep.mobileControle each time scene 1
    /// is built.
    /// </summary>
    readonly bool mobile;

    public Game(bool mobile)
    {
        this.mobile = mobile;
        // Reset empties saved prefs, time, input and all objects, so each new Game starts a blank
        // run. Load(0) then builds the main menu at once, not at the end of a frame.
        Engine.Reset();
        Engine.scenes[0] = MainMenu;
        Engine.scenes[1] = Level;
        Engine.Load(0);
    }

    public static void Main(string[] args)
    {
        // With the invariant culture, parsing and printing do not depend on the machine's locale:
        // "3.2" reads as 3.2 even where a comma is the decimal separator.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // An argument that is exactly "mobile" selects touch controls for the level.
        var game = new Game(args.Contains("mobile"));
        string line;
        while ((line = Console.ReadLine()) != null)
            game.Run(line);
    }

    /// <summary>
    /// Searches only objects in the scene, so prefabs are never found. Gives the first match in
    /// creation order, or null.
    /// </summary>
    public static GameObject Find(string name) => Engine.sceneObjects.FirstOrDefault(o => o.name == name);

    public void Run(string line)
    {
        // Splits into the command word and the rest, so "mouse y 3.2" gives "mouse" and "y 3.2". A
        // blank line gives a single "", which the empty case ignores.
        string[] w = line.Trim().Split(' ', 2);
        string rest = w.Length > 1 ? w[1].Trim() : "";
        switch (w[0])
        {
            case "frames":
                Frames(int.Parse(rest));
                break;
            case "click":
                // Takes the first active object of that name whose Button is interactable. The
                // "Back" buttons on hidden panels are skipped this way.
                var button = Engine.sceneObjects.Where(o => o.name == rest && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.interactable);
                if (button == null)
                    Console.WriteLine("no button to click: " + rest);
                else
                    button.onClick();
                break;
            case "mouse":
                // "mouse y N" sets the Mouse Y axis. Any other rest sets the button: "down" holds
                // it, "up" releases it, and anything else clears both.
                if (rest.StartsWith("y "))
                    Input.mouseY = float.Parse(rest.Substring(2), CultureInfo.InvariantCulture);
                else
                {
                    Input.mouseButton = rest == "down";
                    Input.mouseButtonUp = rest == "up";
                }
                break;
            case "touch":
                // Only one touch is kept. "touch end" lifts it, and a number moves it up by that
                // many units.
                Input.touches.Clear();
                Input.touches.Add(rest == "end" ? new Touch { phase = TouchPhase.Ended }
                    : new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0f, float.Parse(rest, CultureInfo.InvariantCulture)) });
                break;
            case "pref":
                // "pref key value" stores an int, while "pref key" prints the stored value, which
                // is 0 when unset.
                string[] p = rest.Split(' ');
                if (p.Length > 1)
                    PlayerPrefs.SetInt(p[0], int.Parse(p[1]));
                else
                    Console.WriteLine(p[0] + " = " + PlayerPrefs.GetInt(p[0]));
                break;
            case "show":
                foreach (var o in Engine.sceneObjects.Where(o => o.activeInHierarchy))
                    Console.WriteLine(Show(o));
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>Plays n frames; a release or a touch's move or end lasts one frame.</summary>
    void Frames(int n)
    {
        // After each step the release flag is cleared and a moved touch turns stationary, so
        // "mouse up" or "touch 2400" acts only in the first of the n frames. A stationary touch
        // stays until "touch end", which is cleared one frame later.
        for (int i = 0; i < n; i++)
        {
            Engine.Step(Frame);
            Input.mouseButtonUp = false;
            if (Input.touchCount == 0)
                continue;
            if (Input.touches[0].phase == TouchPhase.Ended)
                Input.touches.Clear();
            else
                Input.touches[0] = new Touch { phase = TouchPhase.Stationary };
        }
    }

    static string Show(GameObject o)
    {
        var p = o.transform.position;
        // Builds one line per object: its name, its world position to two decimals, then one field
        // for each known component it carries, in a fixed order.
        string s = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00})", o.name, p.x, p.y);
        if (o.GetComponent<Text>() is Text text) s += " text \"" + text.text + "\"";
        if (o.GetComponent<Image>() is Image image) s += " sprite " + image.sprite?.name + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) s += " sprite " + sprite.sprite?.name;
        if (o.GetComponent<MeshRenderer>() is MeshRenderer mesh) s += " texture " + mesh.material.mainTexture?.name;
        if (o.GetComponent<Button>() is Button button) s += " interactable " + button.interactable;
        if (o.GetComponent<AudioSource>() is AudioSource audio) s += " clip " + audio.clip?.name;
        if (o.GetComponent<Animator>() is Animator animator) s += string.Concat(animator.bools.Select(b => " " + b.Key + " " + b.Value));
        if (o.GetComponent<Camera>() is Camera camera) s += " size " + camera.orthographicSize.ToString("0.00", CultureInfo.InvariantCulture);
        return s;
    }
}
