/*
 * Represents one car card in the picker: its lock state, price label, lock icon, selection marker
 * and car body sprites. Start unlocks the card when its name is "Alien Jeep" or when the saved
 * carName+"isLock" flag is 1; otherwise it draws the car sprites black and writes the price.
 * Select marks the card as chosen and makes its CarData the current car, while Buy spends coins,
 * saves the unlock flag and reveals the car.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarSelectSprite : MonoBehaviour {
    public CarData cardata;

    public string carName = "car";
    public int price = 100;
    public tk2dTextMesh pricetext;
    public tk2dSprite lockSprite;
    public tk2dSprite selectSprite;

    public bool isLock = true;

    public List<tk2dSprite> carSpriteList = new List<tk2dSprite>();

    void Start()
    {
        if (carName == "Alien Jeep")
        {
            isLock = false;
            pricetext.color = new Color(0, 0, 0, 0);
            lockSprite.color = new Color(0, 0, 0, 0);
            foreach (tk2dSprite c in carSpriteList)
            {
                c.color = new Color(1, 1, 1, 1);
            }
        }
        else
        {
            // A stored value of 1 means the car is unlocked, despite the key's name; Buy writes
            // this value.
            if (PlayerPrefs.GetInt(carName + "isLock", 0) == 1)
            {
                pricetext.color = new Color(0, 0, 0, 0);
                lockSprite.color = new Color(0, 0, 0, 0);
                foreach (tk2dSprite c in carSpriteList)
                {
                    c.color = new Color(1, 1, 1, 1);
                }
                isLock = false;
            }
            else
            {
                foreach (tk2dSprite c in carSpriteList)
                {
                    c.color = new Color(0, 0, 0, 1);
                    // Sets the price text and scale for a locked card; these assignments sit
                    // inside the sprite loop, so they only run when carSpriteList is not empty.
                    pricetext.text = "cost:" + price + " coins";
                    pricetext.scale = new Vector3(0.9f, 0.9f, 1);
                }
            }
        }
    }

    public void Select()
    {
        selectSprite.SetSprite("choosed");
        GameMainCtrl.GetSingleton().nowCarData = cardata;
    }

    public void Buy()
    {
        isLock = false;
        // The coin balance is not checked here, so the caller must confirm that the player can
        // pay.
        GameMainCtrl.GetSingleton().iconNumber -= price;
        PlayerPrefs.SetInt(carName + "isLock",1);
        pricetext.color = new Color(0, 0, 0, 0);
        lockSprite.color = new Color(0, 0, 0, 0);
        foreach (tk2dSprite c in carSpriteList)
        {
            c.color = new Color(1, 1, 1, 1);
        }
    }

    public void ClearSelect()
    {
        selectSprite.SetSprite("nochoosed");
    }
}
