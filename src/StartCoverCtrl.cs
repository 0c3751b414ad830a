/*
 * Controls the title cover, which stays hidden by zero scale until Show is called. The play button
 * hands control to BlackCover, passing the select menu with "Show" and this cover with
 * "StartOver", which hides the cover.
 */
using UnityEngine;

public class StartCoverCtrl : MonoBehaviour 
{
	public tk2dButton playButton;
	
	void Start()
	{
		playButton.ButtonPressedEvent+=OnStart;
		transform.localScale=new Vector3(0,0,0);
	}
	
	public void Show()
	{
		transform.localScale=new Vector3(1,1,1);	
	}
	
	private void OnStart(tk2dButton evt)
	{
		BlackCover.Start(GameMainCtrl.GetSingleton().startUICtrl.selectUICtrl.gameObject,"Show",gameObject,"StartOver");
	}
	
	
	private void StartOver()
	{
		transform.localScale=new Vector3(0,0,0);
	}
}
