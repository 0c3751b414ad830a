/*
 * Drives a paged car picker that shows two CarSelectSprite cards per page and slides the whole
 * strip sideways by moveValue per page with HOTween. Pressing a locked card opens a purchase
 * window or a not-enough-coins alert; pressing a card also marks it as selected, which writes its
 * CarData into GameMainCtrl's nowCarData. Left and Right change nowPage, refresh the name labels,
 * select an unlocked card on the new page and replay the card tilt tweens. Page p holds list
 * entries 2p and 2p+1, and the last page (nowPage == MaxCount) is treated as holding one card.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween.Plugins;
using Holoville.HOTween;

public class CarSelect : MonoBehaviour {

    /// <summary>
    /// Current page; cards 2 * nowPage and 2 * nowPage + 1 belong to it.
    /// </summary>
    public int nowPage = 0;
    
    public List<CarSelectSprite> list = new List<CarSelectSprite>();
    public float moveValue = 30;
    /// <summary>
    /// Index of the last page rather than a page count; Right stops once nowPage reaches it.
    /// </summary>
    public int MaxCount = 6;
    public bool isCurrnt = true;


    public CarSelectSprite nowCarSelectSprite;

    void Start()
    {
        foreach (CarSelectSprite c in list)
        {
            c.GetComponent<tk2dButton>().ButtonPressedEvent += OnSelect;
        }
        AddTween();

        // A nowCarData name of "no" means no car is chosen yet, so the first card is selected and
        // its data stored.
        if (GameMainCtrl.GetSingleton().nowCarData.name == "no")
        {
            list[0].Select();
            nowCarSelectSprite = list[0];
            GameMainCtrl.GetSingleton().nowCarData = nowCarSelectSprite.cardata;
        }
        UpdateName();
    }

    void OnSelect(tk2dButton evt)
    {
        if (evt.GetComponent<CarSelectSprite>().isLock == true)
        {
            if(GameMainCtrl.GetSingleton().iconNumber >= evt.GetComponent<CarSelectSprite>().price){
                // Only the alert branch returns; after opening this window, execution falls
                // through and selects the card as well.
                Window.CreatWindow(evt.gameObject,"Buy","Unlock "+evt.GetComponent<CarSelectSprite>().carName+"?\n" +"Unlock cost:"+
                             evt.GetComponent<CarSelectSprite>().price + " coins\n",
                                "UNLOCK","CANCEL");
            }else{
                // The shortfall shown is price minus current coins: a price of 500 with 320 coins
                // asks for 180 more.
                Window.CreatAlert(null,null,"Unlock "+evt.GetComponent<CarSelectSprite>().carName+"?\n" +"Unlock cost:"+
                             evt.GetComponent<CarSelectSprite>().price + " coins\nYou need " +
                              (evt.GetComponent<CarSelectSprite>().price-GameMainCtrl.GetSingleton().iconNumber)
                                  +" more coins","CANCEL");
                return;
            }
        }

        foreach (CarSelectSprite c in list)
        {
            c.ClearSelect();
        }
        nowCarSelectSprite = evt.GetComponent<CarSelectSprite>();
        evt.GetComponent<CarSelectSprite>().Select();
    }

    /// <summary>
    /// Turns every card to 90 degrees, then pauses the tweens on the current page's two cards and
    /// tilts those two to a random angle within ±10 degrees instead. The bounds checks skip slots
    /// past the end of the list.
    /// </summary>
    void AddTween()
    {
        foreach (CarSelectSprite c in list)
        {
            HOTween.To(c.transform, 1, new TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, 90)).Ease(EaseType.EaseOutExpo));
        }

        if (nowPage * 2 < list.Count)
        {
            HOTween.Pause(list[nowPage * 2].transform);
            HOTween.To(list[nowPage * 2].transform, 1, new TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, Random.Range(-10f, 10f))).Ease(EaseType.EaseOutExpo));
        }


        if (nowPage * 2 + 1 < list.Count)
        {
            HOTween.Pause(list[nowPage * 2 + 1].transform);
            HOTween.To(list[nowPage * 2 + 1].transform, 1, new TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, Random.Range(-10f, 10f))).Ease(EaseType.EaseOutExpo));
        }
    }

    public void Left()
    {
        // Ignores the press while the slide started by the previous press is still running.
        if (HOTween.IsTweening(transform)) return;
        if (nowPage > 0)
        {
            nowPage--;
            UpdateName();
            ResetPage();
            // The strip's X offset is -nowPage * moveValue; with moveValue 30, page 2 sits at -60.
            HOTween.To(transform, 1, new TweenParms().Prop("localPosition", new PlugVector3X(-nowPage * moveValue)).Ease(EaseType.EaseOutExpo));
            AddTween();
        }
    }

    public void SetFromGameMainData()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].carName == GameMainCtrl.GetSingleton().nowCarData.name)
            {
                list[i].Select();
                // Integer division maps a card index to its page: card 5 is on page 2.
                nowPage = i / 2;
                // A zero duration jumps straight to the page without animating.
                HOTween.To(transform, 0, new TweenParms().Prop("localPosition", new PlugVector3X(-nowPage * moveValue)).Ease(EaseType.EaseOutExpo));
            }
        }
        UpdateName();
    }

    public void Right()
    {
        if (HOTween.IsTweening(transform)) return;
        if (nowPage < MaxCount)
        {
            nowPage++;
            UpdateName();
            ResetPage();
            HOTween.To(transform, 1, new TweenParms().Prop("localPosition", new PlugVector3X(-nowPage * moveValue)).Ease(EaseType.EaseOutExpo));
            AddTween();
        }
    }


    /// <summary>
    /// Selects the page's first card if it is unlocked, otherwise the second card if the page is
    /// not the last one and that card is unlocked; if neither applies, the previous selection
    /// stays.
    /// </summary>
    public void ResetPage()
    {
        if (list[nowPage * 2].isLock == false)
        {
            foreach (CarSelectSprite c in list)
            {
                c.ClearSelect();
            }
            list[nowPage * 2].Select();
        }
        else
        {
            if (nowPage != MaxCount)
            {
                if (list[nowPage * 2 + 1].isLock == false)
                {
                    foreach (CarSelectSprite c in list)
                    {
                        c.ClearSelect();
                    }
                    list[nowPage * 2 + 1].Select();
                }
            }
        }
    }

    /// <summary>
    /// Sends the page's card names to the selection UI; on the last page the second name is empty.
    /// </summary>
    public void UpdateName()
    {

        if (nowPage == MaxCount)
        {
            GameMainCtrl.GetSingleton().startUICtrl.selectUICtrl.ShowName(list[nowPage * 2].carName,"");
        }
        else
        {
            GameMainCtrl.GetSingleton().startUICtrl.selectUICtrl.ShowName(list[nowPage * 2].carName, list[nowPage * 2 + 1].carName);
        }
    }
}
