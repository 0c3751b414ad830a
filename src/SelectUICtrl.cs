/*
 * Runs a three-step menu: car select, scene select, then upgrade. The current step is kept as a
 * string in State. The next and up buttons step forward and back. Each step slides mainPage to
 * local y 0, -20 or -40, relabels both buttons, enlarges that step's tag through BigTag and
 * refreshes the matching controller. Left and right arrows are forwarded to carSelect or
 * sceneSelect depending on State, and they slide outward during the upgrade step. Pressing next on
 * the upgrade step starts the game; pressing up on car select opens an exit confirmation.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class SelectUICtrl : MonoBehaviour 
{
	public List<tk2dSprite> sprites=new List<tk2dSprite>();
	public List<tk2dSprite> tagList=new List<tk2dSprite>();
	
	public tk2dTextMesh nextButtonText;
	public tk2dTextMesh upButtonText;
	
	public tk2dButton nextButton;
	public tk2dButton upButton;
	
	public tk2dTextMesh nameL;
	public tk2dTextMesh nameR;
	
	public string State="selectcar"; //state contain selectcar, selectscene, Upgrade
	
	public CarSelect carSelect;
	public SceneSelectCtrl sceneSelect;
	public UpgradeCtrl upgrade;
	
	//Go up and down the MainPage gameobject
	public Transform mainPage;

	// Use this for initialization
    void Awake()
    {
    	// Zero scale hides the menu until Show is called. Every tag starts at 0.8 so that BigTag's
    	// 1.2 stands out.
    	transform.localScale=new Vector3(0,0,0);
    	leftButton.ButtonPressedEvent+=LeftButton;
    	rightBution.ButtonPressedEvent+=RightButton;
    	
    	foreach(tk2dSprite tag in tagList)
    	{
    		tag.scale=new Vector3(0.8f,0.8f,1);
    	}
    	
    	nextButton.ButtonUpEvent+=OnNext;
    	upButton.ButtonUpEvent+=OnUp;
	}
	
	public void Show()
	{
		// A zero-length tween snaps mainPage to y 0 at once, which is the car-select position.
		HOTween.To(mainPage,0,new TweenParms().Prop("localPosition",new PlugVector3Y(0)).Ease(EaseType.EaseInBack));
		transform.localScale=new Vector3(1,1,1);
		
		tagList[0].scale=new Vector3(1.2f,1.2f,1);
	}
	
	public void ShowName(string leftName,string rightName)
	{
		nameL.text=leftName;
		nameL.Commit();
		
 		nameR.text=rightName;
		nameR.Commit();
		
		// Stops any fade still running on the labels, then restarts both from alpha 0 to 1 over
		// one second, so fast repeated calls don't overlap.
		HOTween.Pause(nameL);
		HOTween.Pause(nameR);
			
		nameL.color=new Color(0.73f,0.1f,0.03f,0);
		nameR.color=new Color(0.73f,0.1f,0.03f,0);
		
		HOTween.To(nameL,1,new TweenParms().Prop("color",new Color(0.73f,0.1f,0.03f,1)));

		HOTween.To(nameR,1,new TweenParms().Prop("color",new Color(0.73f,0.1f,0.03f,1)));
	}

	private void OnNext(tk2dButton evt)
	{
		if(State=="selectcar")
		{
			ChangeToSceneSelect();			
		}
		
		else if(State=="selectscene")
		{
			ChangeToUpgrade();
		}
		else if(State=="Upgrade")
		{
			// Starting the game restores multi-touch and normal time scale, since StartUICtrl
			// disables multi-touch for the menu. It also reports the in-game page ID to the
			// Android activity.
			BlackCover.Start(GameMainCtrl.GetSingleton().gameObject,"LoadGame",null,null);
			
			Input.multiTouchEnabled=true;
			
			Time.timeScale = 1f;
			
			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("SetPageID","InGamePage" );
		}
	}
	
	private void OnUp(tk2dButton evt)
	{
		if(State=="selectscene")
		{
			ChangeToCarSelect();
		}
		else if(State=="Upgrade")
		{
			ChangeToSceneSelect();
		}
		else if(State=="selectcar")
		{
			// Up on the first step has no earlier step, so it opens the exit dialog instead.
			ChangeToSceneExit();
		}
	}
	
	private void ChangeToCarSelect()
	{
		State="selectcar";
		HOTween.To(mainPage,0.8f,new TweenParms().Prop("localPosition",new PlugVector3Y(0)).Ease(EaseType.EaseOutExpo));
		nextButtonText.text="Next";
		upButtonText.text="Exit";
		BigTag(0);
		
		carSelect.UpdateName();
	}
	
	private void ChangeToSceneSelect()
	{
		State="selectscene";
		HOTween.To(mainPage,0.8f,new TweenParms().Prop("localPosition",new PlugVector3Y(-20)).Ease(EaseType.EaseOutExpo));
		nextButtonText.text="Next";
		upButtonText.text="Vehicle";
		BigTag(1);
		sceneSelect.UpdateName();
		ShowArrowButton();
	}
	
	/// <summary>
	/// Public so that StartUICtrl.InitFromUpgrader can jump straight to this step. The arrows are
	/// hidden because upgrading has no left/right choice.
	/// </summary>
	public void ChangeToUpgrade()
	{
		State="Upgrade";
		HOTween.To(mainPage,0.8f,new TweenParms().Prop("localPosition",new PlugVector3Y(-40)).Ease(EaseType.EaseOutExpo));
		nextButtonText.text="Start";
		upButtonText.text="Scene";
		BigTag(2);
		upgrade.LoadCarData();
		HideArrowButton();
	}
	
	/// <summary>
	/// State stays selectcar. Any open WindowMenu is destroyed first so that only one dialog
	/// exists. The dialog is given this object and the method name OutGame along with its Yes/No
	/// labels.
	/// </summary>
	private void ChangeToSceneExit()
	{
		State="selectcar";		
		
		if(GameObject.Find("WindowMenu"))
		{
			Destroy(GameObject.Find("WindowMenu"));
		}
		Window.CreatWindow(this.gameObject,"OutGame","Exit Game?","Yes","No");
	}
	
	/// <summary>
	/// Tells the Android activity the game is quitting before calling Application.Quit.
	/// </summary>
	private void OutGame()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("OnQuitGame");
		Application.Quit();
	}
			
	// Show the big tag on the right index.
	private void BigTag(int index)
	{		
		// Shrinks every tag to 0.8, then pauses the chosen tag's tweens so its shrink stops, and
		// grows it elastically to 1.2. For index 1, tags 0 and 2 end at 0.8 and tag 1 ends at 1.2.
		foreach(tk2dSprite tag in tagList)
		{			
			HOTween.To(tag,0.8f,new TweenParms().Prop("scale",new Vector3(0.8f,0.8f,1)).Ease(EaseType.EaseOutExpo));	
		}
		//Pause the tween 
		HOTween.Pause(tagList[index]);
		
		HOTween.To(tagList[index],0.8f,new TweenParms().Prop("scale",new Vector3(1.2f,1.2f,1)).Ease(EaseType.EaseOutElastic));
	}

	//_______________Left and Rigth buttons______________

	private void LeftButton(tk2dButton evt)
	{
		// In the Upgrade state neither branch matches, so the arrows do nothing.
		if(State=="selectcar")
		{
			carSelect.Left();
		}
		
		if(State=="selectscene")
		{
			sceneSelect.Left();
		}
	}
	
	private void RightButton(tk2dButton evt)
	{
		if(State=="selectcar")
		{
			carSelect.Right();
		}
		
		if(State=="selectscene")
		{
			sceneSelect.Right();
		}
	}
	
	public tk2dButton leftButton;
	public tk2dButton rightBution;
	
	/// <summary>
	/// Pausing first stops a running show tween. The arrows then slide out to x ±23, compared with
	/// ±18 when shown.
	/// </summary>
	public void HideArrowButton()
	{
		HOTween.Pause(leftButton.transform);
		HOTween.Pause(rightBution.transform);
		HOTween.To(leftButton.transform,1,new TweenParms().Prop("localPosition",new PlugVector3X(-23)).Ease(EaseType.EaseOutExpo));
		HOTween.To(rightBution.transform,1,new TweenParms().Prop("localPosition",new PlugVector3X(23)).Ease(EaseType.EaseOutExpo));
	}
	
	public void ShowArrowButton()
	{
		HOTween.Pause(leftButton.transform);
		HOTween.Pause(rightBution.transform);
		HOTween.To(leftButton.transform,1,new TweenParms().Prop("localPosition",new PlugVector3X(-18)).Ease(EaseType.EaseOutExpo));
		HOTween.To(rightBution.transform,1,new TweenParms().Prop("localPosition",new PlugVector3X(18)).Ease(EaseType.EaseOutExpo));
	}
	
}
