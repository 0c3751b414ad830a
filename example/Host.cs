// The host's stand-in for Unity's player loop and touch screen: it reads the commands that play
// the game (touches, keys, time, and the physics the host plays) and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>Carries out one command line; false once the game should end.</summary>
    public static bool Do(string line)
    {
        // Empty entries are dropped, so runs of spaces collapse and a blank line does nothing.
        // rest rejoins the words after the command with single spaces, so "tap  Play   Button"
        // names "Play Button".
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        string rest = string.Join(" ", w.Skip(1));
        switch (w[0])
        {
            // tap presses and releases, hold only presses, and release only releases; Touch then
            // runs one frame.
            case "tap": Touch(rest, true, true); break;
            case "hold": Touch(rest, true, false); break;
            case "release": Touch(rest, false, true); break;
            case "key":
                // Enum.Parse throws on a name that is not a KeyCode member; a valid key is
                // pressed, then one frame runs.
                Engine.Press(Enum.Parse<KeyCode>(rest));
                Engine.Frame();
                break;
            case "wait": Engine.Run(Number(w[1])); break;
            case "show": Console.Write(Show()); break;
            // The last two words are x and y, and the words between name the object. z is kept, so
            // "move Big Rock 5 6" puts Big Rock at (5, 6, its old z).
            case "move": With(w, 2, o => o.transform.position = new Vector3(Number(w[^2]), Number(w[^1]), o.transform.position.z)); break;
            case "spin": With(w, 1, o => o.rigidbody.angularVelocity = new Vector3(0, 0, Number(w[^1]))); break;
            // Sets every WheelCollider on the object or beneath it; any last word other than
            // "true" sets false.
            case "ground": With(w, 1, o => { foreach (WheelCollider c in Under(o).Select(x => x.GetComponent<WheelCollider>()).Where(c => c != null)) c.isGrounded = w[^1] == "true"; }); break;
            case "send": With(w, 1, o => o.SendMessage(w[^1])); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
        return !Engine.quit;
    }

    static float Number(string s)
    {
        // Invariant culture parses "2.5" the same under any locale; text that is not a number
        // throws.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>The object named by the words between the command and its last n arguments.</summary>
    static void With(string[] w, int args, Action<GameObject> act)
    {
        // Takes words 1 through Length-1-args: for "move Big Rock 5 6" with two arguments that is
        // "Big Rock".
        string name = string.Join(" ", w.Skip(1).Take(w.Length - 1 - args));
        GameObject o = GameObject.Find(name);
        if (o == null) Console.WriteLine("no object " + name);
        else act(o);
    }

    static GameObject[] Under(GameObject root)
    {
        return Engine.Objects().Where(o =>
        {
            for (Transform t = o.transform; t != null; t = t.parent) if (t == root.transform) return true;
            return false;
        }).ToArray();
    }

    static void Touch(string name, bool down, bool up)
    {
        GameObject o = GameObject.Find(name);
        tk2dButton b = o == null ? null : o.GetComponent<tk2dButton>();
        // A touch reaches only a button on the screen.
        if (b == null || !OnScreen(o, Screen()))
        {
            Console.WriteLine("no button on screen: " + name);
            return;
        }
        // Press comes before Release, so a tap is a whole press in one call with one frame after
        // both. Nothing runs when the button is missing or off screen.
        if (down) b.Press();
        if (up) b.Release();
        Engine.Frame();
    }

    /// <summary>What the player sees: texts and sprites on screen, then the sound.</summary>
    public static string Show()
    {
        Vector3 at = Screen();
        string s = "";
        foreach (GameObject o in Engine.Objects().Where(o => OnScreen(o, at)))
        {
            tk2dTextMesh t = o.GetComponent<tk2dTextMesh>();
            // Transparent or empty texts are skipped, and line breaks become " / " so each object
            // stays on one output line.
            if (t != null && t.color.a > 0 && t.text != "") s += o.name + ": " + t.text.Replace("\n", " / ") + "\n";
            tk2dSprite p = o.GetComponent<tk2dSprite>();
            if (p != null && p.color.a > 0 && p.spriteName != null)
            {
                float angle = o.transform.localRotation.eulerAngles.z;
                // The angle is added only beyond half a degree and is rounded, so 90.3 reads "at
                // 90 degrees".
                s += o.name + ": [" + p.spriteName + (Math.Abs(angle) > 0.5f ? " at " + Math.Round(angle) + " degrees" : "") + "]\n";
            }
        }
        s += "music: " + (AudioController.music ?? "none") + (AudioController.musicPaused ? " (paused)" : "") +
             ", music " + (AudioController.isMusicOn ? "on" : "off") + ", sound " + (AudioController.isSoundEffectOn ? "on" : "off") + "\n";
        s += "sounds: " + string.Join(", ", AudioController.played) + "\n";
        // Clearing after listing makes each show report only the sounds played since the previous
        // show.
        AudioController.played.Clear();
        return s;
    }

    /// <summary>Where the newest camera looks.</summary>
    static Vector3 Screen()
    {
        // The camera used is the last one in Engine.Objects order; with none, positions are
        // measured from the origin.
        Camera cam = Engine.Objects().Select(o => o.GetComponent<Camera>()).LastOrDefault(c => c != null);
        return cam == null ? Vector3.zero : cam.transform.position;
    }

    static bool OnScreen(GameObject o, Vector3 camera)
    {
        for (Transform t = o.transform; t != null; t = t.parent)
        {
            // A zero x or y scale anywhere up the parent chain hides the object, as the
            // zero-scaled pause background hides itself and its children.
            if (t.localScale.x == 0 || t.localScale.y == 0) return false;
        }
        Vector3 p = o.transform.position - camera;
        // The screen is 40 by 24 units around the camera, z ignored: with the camera at (0, 0),
        // (18, -9) shows and (21, 0) does not.
        return Math.Abs(p.x) <= 20 && Math.Abs(p.y) <= 12;
    }
}
