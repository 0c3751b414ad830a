// Stand-in for the iTween plug-in: each tween is a component on the object it moves and runs on
// scaled time. ScaleTo eases the scale to the given x and y; ShakePosition shakes the local
// position by up to the given amounts until its time ends (or for ever, on a loop) or it is stopped
// by name. When a tween ends, its oncomplete message is sent to that object.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    bool shake;
    bool loop;
    new string name;
    float delay;
    float time;
    float elapsed;
    Hashtable args;
    Vector3 from;
    Vector3 to;
    bool begun;
    bool paused;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void Init(GameObject target) { }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    static void Launch(GameObject target, Hashtable args, bool shake)
    {
        iTween t = target.AddComponent<iTween>();
        t.shake = shake;
        t.args = args;
        t.name = (string)args["name"];
        t.loop = (string)args["looptype"] == "loop";
        t.delay = Number(args, "delay", 0);
        t.time = Number(args, "time", 1);
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    public static void StopByName(string name)
    {
        foreach (iTween t in Engine.All<iTween>().Where(t => t.name == name)) t.Stop();
    }

    public static void Pause()
    {
        foreach (iTween t in Engine.All<iTween>()) t.paused = true;
    }

    public static void Resume()
    {
        foreach (iTween t in Engine.All<iTween>()) t.paused = false;
    }

    void Stop()
    {
        if (shake && begun) transform.localPosition = from;
        Destroy(this);
    }

    void Update()
    {
        if (paused || destroyed) return;
        delay -= Time.deltaTime;
        if (delay > 0) return;
        if (!begun)
        {
            begun = true;
            from = shake ? transform.localPosition : transform.localScale;
            to = shake ? new Vector3(Number(args, "x", 0), Number(args, "y", 0), 0) : new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), from.z);
        }
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        if (shake)
        {
            transform.localPosition = from + new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), 0);
        }
        else
        {
            transform.localScale = from + (to - from) * t;
        }
        if (t < 1) return;
        if (loop)
        {
            elapsed = 0;
            return;
        }
        Stop();
        if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
    }
}
