/*
 * A paged scene picker with two cards per page: page p shows list[2p] and list[2p+1]. Left and
 * Right keep nowPage between 0 and MaxCount. They slide this transform to an x of
 * -nowPage*moveValue, select the first unlocked card on the new page, update the name labels, and
 * tilt the two visible cards close to upright while all the others turn to 90 degrees. Pressing a
 * locked card opens a buy window if the player can afford it, or a shortfall alert if not.
 * Selecting a card writes GameMainCtrl.nowScene.
 */
using UnityEngine;
using System.Collections.Generic;
public class SceneSelectCtrl : MonoBehaviour {
    public int nowPage;
    public List<SceneSelectSprite> list=new List<SceneSelectSprite>();
    public float moveValue = 30;
    public SceneSelectSprite nowSceneSelectSprite;
    public int MaxCount=6;
    public bool isCurrnt = true;
	void Start () {
        foreach (SceneSelectSprite sprite in list)
        {
            sprite.GetComponent<tk2dButton>().ButtonPressedEvent += OnSelect;
        }
        AddTween();
        // "no" means no scene has been chosen yet, so the first card is selected and stored.
        if (GameMainCtrl.GetSingleton().nowScene == "no")
        {
            list[0].Select();
            GameMainCtrl.GetSingleton().nowScene = list[0].sceneName;
        }
	}
    void OnSelect(tk2dButton evt)
    {
        if (evt.GetComponent<SceneSelectSprite>().isLock)
        {
            // For example, with a price of 50 and 30 coins the alert says 20 more coins are
            // needed, and the method returns without changing the selection.
            if (GameMainCtrl.GetSingleton().iconNumber >= evt.GetComponent<SceneSelectSprite>().price)
            {
                Window.CreatWindow(evt.gameObject, "Buy", "Unlock " + evt.GetComponent<SceneSelectSprite>().sceneName + "?\nUnlock cost:" + evt.GetComponent<SceneSelectSprite>().price + " coins\n", "UNLOCK", "CANCEL");
            } else
            {
                Window.CreatAlert(null, null, "Unlock " + evt.GetComponent<SceneSelectSprite>().sceneName + "?\nUnlock cost:" + evt.GetComponent<SceneSelectSprite>().price + " coins\n" + "You need " + (evt.GetComponent<SceneSelectSprite>().price - GameMainCtrl.GetSingleton().iconNumber) + " more coins", "CANCEL");
                return;
            }
        }
        // A locked card the player can afford is selected at once while the buy window is shown.
        // Buying happens separately, through SceneSelectSprite.Buy.
        foreach (SceneSelectSprite sprite in list)
        {
            sprite.ClearSelect();
        }
        evt.GetComponent<SceneSelectSprite>().Select();
    }
    void AddTween()
    {
        foreach (SceneSelectSprite sprite in list)
        {
            // Every card starts turning to 90 degrees. The visible pair is then paused and tweened
            // to a random tilt between -10 and 10 degrees instead.
            Holoville.HOTween.HOTween.To(sprite.transform, 1.0f, new Holoville.HOTween.TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, 90)).Ease(Holoville.HOTween.EaseType.EaseOutExpo));
        }
        // These bounds checks handle a final page that has only one card.
        if (nowPage * 2 < list.Count)
        {
            Holoville.HOTween.HOTween.Pause(list[nowPage * 2].transform);
            Holoville.HOTween.HOTween.To(list[nowPage * 2].transform, 1.0f, new Holoville.HOTween.TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, Random.Range(-10f, 10f))).Ease(Holoville.HOTween.EaseType.EaseOutExpo));
        }
        if (nowPage * 2 + 1 < list.Count)
        {
            Holoville.HOTween.HOTween.Pause(list[nowPage * 2 + 1].transform);
            Holoville.HOTween.HOTween.To(list[nowPage * 2 + 1].transform, 1.0f, new Holoville.HOTween.TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, Random.Range(-10f, 10f))).Ease(Holoville.HOTween.EaseType.EaseOutExpo));
        }
    }
    public void Left()
    {
        // Input is ignored while the slide tween is running, so nowPage cannot move ahead of the
        // animation.
        if (Holoville.HOTween.HOTween.IsTweening(transform))
        {
            return;
        }
        if (nowPage > 0)
        {
           nowPage--;
           UpdateName();
           ResetPage();
           Holoville.HOTween.HOTween.To(transform, 1.0f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3X(-nowPage*moveValue)).Ease(Holoville.HOTween.EaseType.EaseOutExpo));
           AddTween();
        }
    }
    public void SetFromGameMainData()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].sceneName == GameMainCtrl.GetSingleton().nowScene) {
                list[i].Select();
                // The page is the index divided by two, so index 5 is on page 2. A zero-length
                // tween jumps straight there. If several cards match the stored scene, the last
                // one wins.
                nowPage = i / 2;
                Holoville.HOTween.HOTween.To(transform, 0.0f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3X(-nowPage * moveValue)).Ease(Holoville.HOTween.EaseType.EaseOutExpo));   
            }
        }
        UpdateName();
    }
    public void Right()
    {
        if (Holoville.HOTween.HOTween.IsTweening(transform))
        {
            return;
        }
        // MaxCount is the last page index. ResetPage and UpdateName treat that page as holding
        // only list[2*MaxCount].
        if (nowPage < MaxCount)
        {
            nowPage++;
            UpdateName();
            ResetPage();
            Holoville.HOTween.HOTween.To(transform, 1.0f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3X(-nowPage*moveValue)).Ease(Holoville.HOTween.EaseType.EaseOutExpo));
            AddTween();
        }
    }
    public void ResetPage()
    {
        // Selects the first unlocked card on the page. If both cards are locked, the earlier
        // selection stays.
        if (!list[nowPage*2].isLock)
        {
            foreach (SceneSelectSprite sprite in list)
            {
                sprite.ClearSelect();
            }
            list[nowPage*2].Select();
        }
        else if(nowPage!=MaxCount&&!list[nowPage*2+1].isLock)
        {
            foreach (SceneSelectSprite sprite in list)
            {
                sprite.ClearSelect();
            }
            list[nowPage*2+1].Select();
        }
    }
    public void UpdateName()
    {
        if (nowPage == MaxCount)
        {
            GameMainCtrl.GetSingleton().startUICtrl.selectUICtrl.ShowName(list[nowPage*2].sceneName, "");
        }
        else
        {
            GameMainCtrl.GetSingleton().startUICtrl.selectUICtrl.ShowName(list[nowPage*2].sceneName, list[nowPage*2+1].sceneName);
        }
    }
}
