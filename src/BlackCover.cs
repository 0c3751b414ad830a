/*
 * Fades a cover sprite and two text meshes in over one second, sends up to two SendMessage
 * callbacks once the cover is opaque, then fades everything back out and destroys its own object.
 * The static Start loads the "other/blackcover" prefab from Resources and calls Run, which stores
 * the targets and method names that RunOver uses later. Only the sprite tweens carry completion
 * callbacks; the text tweens run alongside them on the same linear one-second timing.
 */
using UnityEngine;
using Holoville.HOTween;

public class BlackCover : MonoBehaviour {

    public tk2dTextMesh t1;
    public tk2dTextMesh t2;

    GameObject obj1;
    string fun1;
    GameObject obj2;
    string fun2;

    public void Run(GameObject _obj1,string _fun1,GameObject _obj2,string _fun2)
    {
        obj1 = _obj1;
        fun1 = _fun1;
        obj2 = _obj2;
        fun2 = _fun2;
        // Alpha is forced to zero first, so the fade-in starts from transparent even if the prefab
        // was saved visible.
        GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        t1.color = new Color(1, 1, 1, 0);
        t2.color = new Color(1, 1, 1, 0);
        HOTween.To(GetComponent<tk2dSprite>(),1,new TweenParms().Prop("color",new Color(1,1,1,1)).
            Ease(EaseType.Linear).OnComplete(RunOver));
        HOTween.To(t1, 1, new TweenParms().Prop("color", new Color(1, 1, 1, 1))
            .Ease(EaseType.Linear));
        HOTween.To(t2, 1, new TweenParms().Prop("color", new Color(1, 1, 1, 1))
            .Ease(EaseType.Linear));
    }

    /// <summary>
    /// Runs when the fade-in finishes and the cover is fully opaque; a null target object skips its
    /// message.
    /// </summary>
    void RunOver()
    {
        if (obj1 != null)
        {
            obj1.SendMessage(fun1);
        }
        if (obj2 != null)
        {
            obj2.SendMessage(fun2);
        }

       
        HOTween.To(GetComponent<tk2dSprite>(), 1, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).
           Ease(EaseType.Linear).OnComplete(Dispose));
        HOTween.To(t1, 1, new TweenParms().Prop("color", new Color(1, 1, 1, 0))
            .Ease(EaseType.Linear));
        HOTween.To(t2, 1, new TweenParms().Prop("color", new Color(1, 1, 1, 0))
            .Ease(EaseType.Linear));
    }


    void Dispose()
    {
        Destroy(gameObject);
    }

    public static void Start(GameObject _obj1, string _fun1, GameObject _obj2, string _fun2)
    {
        BlackCover b = ((GameObject)Instantiate(Resources.Load("other/blackcover"))).GetComponent<BlackCover>();
        b.Run(_obj1, _fun1, _obj2, _fun2);
    }
}
