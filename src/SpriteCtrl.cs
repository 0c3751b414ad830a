/*
 * Queues level banners and plays them one at a time. The banners cover a level goal, a completed
 * level and a new record. Two parallel lists hold each banner's kind and its number. While no
 * banner is showing, Update plays the earliest recognised entry, removes it from both lists and
 * calls PlayTween. PlayTween's final callback, ShowOver, resets the pose and allows the next
 * banner.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class SpriteCtrl : MonoBehaviour 
{
	public tk2dTextMesh text;
	public Transform eye;

	private bool isShow=false;
	
	List<string> list=new List<string>();
	List<int> valueList=new List<int>();
	
	void Start ()
	{
		
	}
	
	public void ShowCompleteLevel(int level)
	{
		list.Add("ShowCompleteLevel");
		valueList.Add(level);
	}	

	
	void Update()
	{
		if(!isShow&&list.Count!=0)
		{
			int i=0;
			foreach(string banner in list)
			{
				if(banner=="ShowReachLevel")
				{
					eye.localScale=new Vector3(0,0,0);
					// Distance is the level times 200, so level 3 shows "Level3:goal" and "600m"
					// on the next line.
					text.text="Level"+valueList[i]+":goal\n"+valueList[i]*200+"m";
					text.Commit();
					
					PlayTween();
					isShow=true;	
					
					// Returning straight after the removal ends the foreach before it can step
					// past the changed list.
					list.RemoveAt(i);
					valueList.RemoveAt(i);
					return;
				}
				
				
				if(banner=="ShowCompleteLevel")
				{
					eye.localScale=new Vector3(1,1,1);
					text.text="Level"+valueList[i]+"\nCompleted:\n"+valueList[i]*200+"m";
					text.Commit();
					
					// Stores the completed level under the current scene's name followed by
					// "Level".
					PlayerPrefs.SetInt(GameMainCtrl.GetSingleton().nowScene+"Level",valueList[i]);
					
					PlayTween();
					isShow=true;	
					
					list.RemoveAt(i);
					valueList.RemoveAt(i);
					return;
				}
				
				if(banner=="ShowNewRecord")
				{
					eye.localScale=new Vector3(1,1,1);
					text.text="New Record!";
					text.Commit();
					
					PlayTween();
					isShow=true;	
					
					list.RemoveAt(i);
					valueList.RemoveAt(i);
					return;
				}
				
				i+=1;
			}
		}
	}
	
	public void ShowReachLevel(int level)
	{
		list.Add("ShowReachLevel");
		valueList.Add(level);
	}

	public void ShowNewRecord()
	{
		list.Add("ShowNewRecord");
		valueList.Add(0);
	}
	
	void PlayTween()
	{
		// Over the first second the banner moves to (0,-5,-3) and turns upright. After a 1-second
		// delay it tilts to -35 and leaves toward (30,15,-3), so each banner takes about 2
		// seconds.
		HOTween.To(gameObject.transform,1,new TweenParms().Prop("localPosition",new Vector3(0,-5,-3)).Ease(EaseType.EaseOutExpo));
		HOTween.To(gameObject.transform,1,new TweenParms().Prop("localRotation",new Vector3(0,0,0)).Ease(EaseType.EaseOutBack));
		HOTween.To(gameObject.transform,1,new TweenParms().Prop("localRotation",new Vector3(0,0,-35)).Ease(EaseType.EaseInBack).Delay(1));
		HOTween.To(gameObject.transform,1,new TweenParms().Prop("localPosition",new Vector3(30,15,-3)).Ease(EaseType.EaseInExpo).Delay(1).OnComplete(ShowOver));
	}
	
	void ShowOver()
	{
		HOTween.Pause(gameObject);
        // Puts the banner back at its off-screen start pose, tilted 35 degrees, ready for the next
        // PlayTween.
        transform.localPosition = new Vector3(-25, 9, -3);
        transform.localRotation = Quaternion.Euler(0, 0, 35);
		isShow=false;
	}
}
