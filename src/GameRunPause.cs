/*
 * Runs the in-game pause menu. The pause button freezes time, mutes global audio, pauses iTween,
 * shows a black backdrop and plays the show tweens for the monster and the menu. The pauseShowOver
 * flag is set by ShowOver, and resume, restart and exit do nothing until it is true. Resume plays
 * the hide tweens, and HideOver undoes every part of the freeze. Restart and exit restore time and
 * volume, stop all audio, and start a black cover transition that calls a named method on
 * GameMainCtrl.
 */
using UnityEngine;

public class GameRunPause : MonoBehaviour {

	public tk2dButton pauseButton;
	public tk2dButton resumeButton;
	public tk2dButton exitButton;
	public tk2dButton restartButton;
	public tk2dSprite  pauseImage;
	public GameObject monster;
	public GameObject pausemenu;
	public GameObject blackbg;
	public bool  pauseShowOver;
	public bool  isPause;
	/// <summary>
	/// Each button gets the main camera. The monster's Y scale and the menu's whole scale are set
	/// to zero, with the menu turned 90 degrees, so both stay hidden until their show tweens run.
	/// The handlers are subscribed last.
	/// </summary>
	void Start () {
		pauseButton.viewCamera=Camera.mainCamera;
		resumeButton.viewCamera=Camera.mainCamera;
		restartButton.viewCamera=Camera.mainCamera;
		exitButton.viewCamera=Camera.mainCamera;
		monster.transform.localScale=new Vector3(1,0,1);
		pausemenu.transform.localRotation=Quaternion.Euler(0,0,90);
		pausemenu.transform.localScale=new Vector3(0,0,0);
		pauseButton.ButtonDownEvent+=OnPause;
      	resumeButton.ButtonDownEvent+=OnResume;
		restartButton.ButtonDownEvent+=OnRestart;
		exitButton.ButtonDownEvent+=OnExit;
	}
	
	private void OnExit(tk2dButton evt)
	{
		if(pauseShowOver)
		{
        	// OnPause set the time scale to 0, so it has to be put back to 1 before the scene
        	// transition starts.
        	Time.timeScale = 1.0f;
        	AudioController.SetGlobalVolume(1.0f);
			AudioController.StopAll();
			BlackCover.Start(GameMainCtrl.GetSingleton().gameObject,"LoadStart",null,null);
		}
	}
	private void OnResume(tk2dButton evt)
	{
		if(pauseShowOver)
		{
			HOTweenComponent.Play(monster,"pausemonsterhide");
			HOTweenComponent.Play(pausemenu,"pauseHide");
		}
	}
	private void OnRestart(tk2dButton evt)
	{
		if(pauseShowOver)
		{
        	Time.timeScale = 1.0f;
        	AudioController.SetGlobalVolume(1.0f);
			AudioController.StopAll();
			BlackCover.Start(GameMainCtrl.GetSingleton().gameObject,"ResetGameRun",null,null);
		}
	}
	private void ShowOver()
	{
		pauseShowOver=true;
	}
	/// <summary>
	/// Undoes each step of OnPause and puts the monster back in the same hidden pose Start gives
	/// it, so the next pause starts from the same state.
	/// </summary>
	private void HideOver()
	{
		AudioController.SetGlobalVolume(1.0f);
		Time.timeScale = 1.0f;
		GameMainCtrl.GetSingleton().gameRunCtrl.ispause=false;
		blackbg.transform.localScale=new Vector3(0,0,0);
		pauseShowOver=false;
        isPause = false;
		iTween.Resume();
		monster.transform.localPosition=new Vector3(7,-10,0);
		monster.transform.localScale=new Vector3(1,0,1);
	}
	private void OnPause(tk2dButton evt)
	{
		// isPause blocks a second pause while the menu is up, and only HideOver clears it.
		if(!isPause)
		{
		   AudioController.SetGlobalVolume(0.0f);
            iTween.Pause();
            Time.timeScale = 0;
			GameMainCtrl.GetSingleton().gameRunCtrl.ispause=true;
			// Cleared so the menu buttons are ignored until the show tween finishes and ShowOver
			// sets it again.
			pauseShowOver=false;
			blackbg.transform.localScale=new Vector3(1,1,1);
			HOTweenComponent.Play(monster,"pausemonstershow");
			HOTweenComponent.Play(pausemenu,"pauseShow");
			isPause = true;
		}
	}
}
