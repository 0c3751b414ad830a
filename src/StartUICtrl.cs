/*
 * Acts as the menu root. Start turns off multi-touch and reports MenuPage to the Android activity.
 * There are two entry paths. InitFromGameCover reveals the title cover, while InitFromUpgrader
 * restores the chosen car and scene and opens the select menu straight at its upgrade step. Escape
 * opens the exit dialog at any time.
 */
using UnityEngine;

public class StartUICtrl : MonoBehaviour 
{
	public StartCoverCtrl startCover;
	public SelectUICtrl selectUICtrl;
	
	void Start()
	{
		Input.multiTouchEnabled=false;

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("SetPageID","MenuPage" );
	}
	
	public void InitFromGameCover()
	{
		// The music is started and then paused at once when it is off, so the track is loaded and
		// the SetSound music button can later unpause it.
		AudioController.PlayMusic("openmusic");
				
		BlackCover.Start(null,null,startCover.gameObject,"Show");
		
		if(!AudioController.isMusicOn)
		{
			AudioController.PauseMusic(0);
		}
	}
	
	public void InitFromUpgrader()
	{
		// Car and scene are restored before Show and ChangeToUpgrade, so the upgrade step loads
		// data for the restored car.
		selectUICtrl.carSelect.SetFromGameMainData();
		selectUICtrl.sceneSelect.SetFromGameMainData();
		selectUICtrl.Show();
		selectUICtrl.ChangeToUpgrade();

		AudioController.PlayMusic("openmusic");
		
		if(!AudioController.isMusicOn)
		{
			AudioController.PauseMusic(0);
		}
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Destroys any open WindowMenu before creating a new one, so repeated Escape presses
			// leave only one dialog.
			if(GameObject.Find("WindowMenu"))
			{
			Destroy(GameObject.Find("WindowMenu"));

			}

			Window.CreatWindow(this.gameObject,"OutGame","Exit Game?","Yes","No");
		}
	}

	
	private void OutGame()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("OnQuitGame");
		Application.Quit();
	}
}
