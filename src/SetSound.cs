/*
 * Drives a sound settings panel. Pressing the panel's own button slides a bar between local y 1
 * and 8 and turns the icon. The music and sound buttons flip AudioController's global flags and
 * save each as 1 or 0 in PlayerPrefs. Update draws a closed marker over each button whose flag is
 * off.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class SetSound : MonoBehaviour 
{
	public tk2dButton sound;
	public tk2dButton music;
	public tk2dSprite sclose;
	public tk2dSprite mclose;
	public GameObject bar;
	public GameObject icon;
	
	void Start()
	{
		music.ButtonPressedEvent+=OnMusic;
		sound.ButtonPressedEvent+=OnSound;
		GetComponent<tk2dButton>().ButtonPressedEvent+=OnBar;
	}
	
	void OnBar(tk2dButton evt)
	{
		// Compares y exactly with 1, so any other y counts as open. A press during a tween toward
		// 8 therefore sends the bar back to 1.
		if(bar.transform.localPosition.y==1)
		{
			HOTween.To(bar.transform,0.5f,new TweenParms().Prop("localPosition",new PlugVector3Y(8)).Ease(EaseType.EaseOutBack));
			HOTween.To(icon.transform,0.5f,new TweenParms().Prop("localRotation",Quaternion.Euler(0,0,0)).Ease(EaseType.EaseOutBack));
		}
		else
		{
			HOTween.To(bar.transform,0.5f,new TweenParms().Prop("localPosition",new PlugVector3Y(1)).Ease(EaseType.EaseOutBack));
			HOTween.To(icon.transform,0.5f,new TweenParms().Prop("localRotation",Quaternion.Euler(0,0,180)).Ease(EaseType.EaseOutBack));
		}
	}
	
	void OnMusic(tk2dButton evt)
	{
		if(AudioController.isMusicOn)
		{	
			// Music is paused rather than stopped, so unpausing resumes the same track.
			AudioController.PauseMusic(0);
			AudioController.isMusicOn=false;
			PlayerPrefs.SetInt("ismusicon",0);
		}
		else
		{	 
			AudioController.UnpauseMusic(0);
			AudioController.isMusicOn=true;
			PlayerPrefs.SetInt("ismusicon",1);
		}
	}
	
	void OnSound(tk2dButton evt)
	{
		if(AudioController.isSoundEffectOn)
		{
			AudioController.isSoundEffectOn=false;
			PlayerPrefs.SetInt("issoundon",0);
		}
		else
		{
			AudioController.isSoundEffectOn=true;
			PlayerPrefs.SetInt("issoundon",1);
		}
	}
	
	/// <summary>
	/// Polls the flags every frame, so the markers also follow changes made elsewhere. Scale 1
	/// shows a marker and scale 0 hides it.
	/// </summary>
	void Update()
	{
		if(AudioController.isMusicOn)
		{
			mclose.transform.localScale=new Vector3(0,0,0);
		}
		else
		{
			mclose.transform.localScale=new Vector3(1,1,1);
		}
		
		if(AudioController.isSoundEffectOn)
		{
			sclose.transform.localScale=new Vector3(0,0,0);
		}
		else
		{
			sclose.transform.localScale=new Vector3(1,1,1);
		}
	}
}
