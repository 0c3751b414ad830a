/*
 * One scene card. Start reads PlayerPrefs to decide whether the card is locked and what its text
 * shows. Select and ClearSelect swap the selection sprite, and Select also sets
 * GameMainCtrl.nowScene. Buy spends the coins and saves the unlock.
 */
using UnityEngine;

public class SceneSelectSprite : MonoBehaviour {
    public bool isLock;
    public string sceneName="scene";
    public int price=10;
    public tk2dSprite lockSprite;
    public tk2dSprite selectSprite;
    public tk2dTextMesh text;
    public tk2dSprite windowImage;
	// Use this for initialization
	void Start () {
        // "Countryside" is always unlocked, whatever PlayerPrefs holds.
        if (sceneName == "Countryside")
        {
            isLock = false;
            lockSprite.color = new Color(0, 0, 0, 0);
            int thelevel = PlayerPrefs.GetInt("CountrysideLevel", 1);
            int thebest = PlayerPrefs.GetInt("CountrysideBest", 0);
            // The goal is 200 m per level, so level 3 shows a goal of 600m.
            text.text = "Level " + thelevel + ":goal " + thelevel * 200 + "m\nBest:" + thebest + "m";
            text.Commit();
        } else if(PlayerPrefs.GetInt(sceneName + "IsLock", 0) == 0)
		{
            windowImage.color = new Color(0.5f,0.5f,0.5f,1);
			text.text="cost:"+price+" coins";
            isLock = true;
		}
		else
		{
			isLock=false;
			lockSprite.color=new Color(0,0,0,0);
			windowImage.color=new Color(1,1,1,1);
            int thelevel = PlayerPrefs.GetInt(sceneName + "Level", 1);
            int thebest = PlayerPrefs.GetInt(sceneName + "Best", 0);
            text.text = "Level " + thelevel + ":goal " + thelevel * 200 + "m\nBest:" + thebest + "m";
            text.Commit();
		}
	}
	
    public void Select()
    {
        selectSprite.SetSprite("choosed");
        GameMainCtrl.GetSingleton().nowScene = sceneName;
    }
    /// <summary>
    /// Buy does not check the balance, so callers must do it first. Only the unlock flag is written
    /// to PlayerPrefs here; the price is subtracted from GameMainCtrl.iconNumber.
    /// </summary>
    public void Buy()
    {
        isLock = false;
        GameMainCtrl.GetSingleton().iconNumber -= price;
        PlayerPrefs.SetInt(sceneName + "IsLock", 1);
        lockSprite.color = new Color(0, 0, 0, 0);
        windowImage.color = new Color(1, 1, 1, 1);
        int thelevel = PlayerPrefs.GetInt(sceneName + "Level", 1);
        int thebest = PlayerPrefs.GetInt(sceneName + "Best", 0);
        text.text = "Level " + thelevel + ":goal " + thelevel*200 + "m\nBest:" + thebest + "m";
        text.Commit();
    }
    public void ClearSelect()
    {
        selectSprite.SetSprite("nochoosed");
    }
}
