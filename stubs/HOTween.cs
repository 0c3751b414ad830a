// Stand-in for the HOTween plug-in (Holoville.HOTween) and its HOTweenComponent: a tween eases
// fields or properties (Vector3, one axis of one, Quaternion, Color) from their value when it
// starts, after its delay, then calls its OnComplete. A hidden MonoBehaviour drives them each
// frame on scaled time, as the real one does; HOTweenComponent's tweens run on unscaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType { Linear, EaseOutExpo, EaseInExpo, EaseOutBack, EaseInBack, EaseOutElastic }

    public delegate void TweenCallback();

    public class TweenParms
    {
        internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutExpo;
        internal float delay;
        internal Action onComplete;

        public TweenParms Prop(string propName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propName, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }

        public TweenParms Delay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public TweenParms OnComplete(TweenCallback function)
        {
            onComplete = () => function();
            return this;
        }

        public TweenParms OnComplete(GameObject sendMessageTarget, string methodName)
        {
            onComplete = () => sendMessageTarget.SendMessage(methodName);
            return this;
        }
    }

    public static class HOTween
    {
        public static void To(object target, float duration, TweenParms parms)
        {
            // To returns nothing here, unlike HOTween, whose To returns the Tweener it creates.
            Tween.Add(new Tween(target, duration, parms, false));
        }

        /// <summary>Stops the target's tweens; a GameObject also stops those of its components.</summary>
        public static void Pause(object target)
        {
            // Pause removes the target's tweens from the running list, so a paused tween cannot be
            // resumed, unlike HOTween, which keeps a paused tween so it can be played again.
            Tween.running.RemoveAll(t => t.Of(target));
        }

        public static bool IsTweening(object target)
        {
            return Tween.running.Any(t => t.Of(target));
        }

        /// <summary>Plays again, from their first start values, the HOTweenComponent tweens with that id.</summary>
        public static void Restart(object id)
        {
            // Restart reaches only the tweens of HOTweenComponents and builds fresh ones for them.
            // Tweens made through To carry no id here, so Restart never touches them.
            foreach (HOTweenComponent c in Engine.All<HOTweenComponent>())
            {
                c.Play((string)id);
            }
        }
    }

    internal class Tween : MonoBehaviour
    {
        internal static List<Tween> running = new List<Tween>();
        static Tween driver;

        readonly object target;
        readonly float duration;
        readonly TweenParms parms;
        readonly bool unscaled;
        internal object[] from;
        internal Action<object[]> onStart;
        float delay;
        float elapsed;
        bool begun;

        public Tween() { }

        internal Tween(object target, float duration, TweenParms parms, bool unscaled)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            this.unscaled = unscaled;
            delay = parms.delay;
        }

        internal static void Add(Tween t)
        {
            if (!driver)
            {
                driver = new GameObject("HOTween").AddComponent<Tween>();
                running = new List<Tween>();
            }
            running.Add(t);
        }

        internal bool Of(object o)
        {
            return target == o || o is GameObject g && target is Component c && c.gameObject == g;
        }

        void Update()
        {
            foreach (Tween t in running.ToArray())
            {
                if (!running.Contains(t)) continue;
                if (t.target is UnityEngine.Object o && !o || t.Step(t.unscaled ? Engine.frameTime : Time.deltaTime))
                {
                    running.Remove(t);
                }
            }
        }

        /// <summary>Moves the tween on; true once it has finished and called OnComplete.</summary>
        bool Step(float dt)
        {
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return false;
                dt = -delay;
            }
            if (!begun)
            {
                begun = true;
                if (from == null) from = parms.props.Select(p => Member(p.Key).Get(target)).ToArray();
                onStart?.Invoke(from);
            }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            float e = Ease(parms.ease, t);
            for (int i = 0; i < parms.props.Count; i++)
            {
                Member(parms.props[i].Key).Set(target, Lerp(from[i], parms.props[i].Value, e));
            }
            if (t < 1) return false;
            parms.onComplete?.Invoke();
            return true;
        }

        (Func<object, object> Get, Action<object, object> Set) Member(string name)
        {
            Type type = target.GetType();
            PropertyInfo p = type.GetProperty(name);
            if (p != null) return (p.GetValue, p.SetValue);
            FieldInfo f = type.GetField(name);
            return (f.GetValue, f.SetValue);
        }

        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

        static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }

        static object Lerp(object from, object to, float t)
        {
            if (to is Plugins.PlugVector3X px)
            {
                Vector3 v = (Vector3)from;
                return new Vector3(Lerp(v.x, px.value, t), v.y, v.z);
            }
            if (to is Plugins.PlugVector3Y py)
            {
                Vector3 v = (Vector3)from;
                return new Vector3(v.x, Lerp(v.y, py.value, t), v.z);
            }
            if (from is Quaternion q)
            {
                Vector3 end = to is Quaternion qe ? qe.eulerAngles : (Vector3)to;
                Vector3 e = Lerp(q.eulerAngles, end, t);
                return Quaternion.Euler(e.x, e.y, e.z);
            }
            if (from is Color c)
            {
                Color d = (Color)to;
                return new Color(Lerp(c.r, d.r, t), Lerp(c.g, d.g, t), Lerp(c.b, d.b, t), Lerp(c.a, d.a, t));
            }
            return Lerp((Vector3)from, (Vector3)to, t);
        }

        static float Ease(EaseType ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case EaseType.EaseOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case EaseType.EaseInExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case EaseType.EaseOutBack: return (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1;
                case EaseType.EaseInBack: return t * t * ((s + 1) * t - s);
                case EaseType.EaseOutElastic: return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
                default: return t;
            }
        }
    }
}

namespace Holoville.HOTween.Plugins
{
    /// <summary>Tweens only the x of a Vector3.</summary>
    public class PlugVector3X
    {
        internal float value;
        public PlugVector3X(float endValue) { value = endValue; }
    }

    /// <summary>Tweens only the y of a Vector3.</summary>
    public class PlugVector3Y
    {
        internal float value;
        public PlugVector3Y(float endValue) { value = endValue; }
    }
}

/// <summary>
/// The tweens a scene sets on an object: each has an id, a target, a property, an end value,
/// seconds, an ease and an optional OnComplete message to a receiver. Play(object, id) starts
/// those with that id; they run on unscaled time, so they play while the game is paused.
/// </summary>
public class HOTweenComponent : MonoBehaviour
{
    public class TweenData
    {
        public string id;
        public object target;
        public string property;
        public object endValue;
        public float duration;
        public Holoville.HOTween.EaseType ease = Holoville.HOTween.EaseType.Linear;
        public GameObject receiver;
        public string message;
        internal object[] from;
    }

    public List<TweenData> tweens = new List<TweenData>();

    public static void Play(GameObject target, string id)
    {
        foreach (HOTweenComponent c in target.components.OfType<HOTweenComponent>())
        {
            c.Play(id);
        }
    }

    internal void Play(string id)
    {
        foreach (TweenData d in tweens.Where(d => d.id == id))
        {
            Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms().Prop(d.property, d.endValue).Ease(d.ease);
            if (d.receiver != null) parms.OnComplete(d.receiver, d.message);
            Holoville.HOTween.Tween.Add(new Holoville.HOTween.Tween(d.target, d.duration, parms, true) { from = d.from, onStart = f => d.from = f });
        }
    }
}
