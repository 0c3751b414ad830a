/*
 * Queues bonus popups and plays them one at a time. Each Show method appends one entry to each of
 * three parallel lists, holding the popup kind, its label and its coins. Update takes the head
 * entry only when isShowing is false, credits the coins through AddCoinNormal, sets the text and
 * starts tweens. Every branch removes the head from all three lists, which keeps them the same
 * length. The text fade's OnComplete calls ShowOver, which clears isShowing and releases the next
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class ShowBouns : MonoBehaviour 
{
	public tk2dTextMesh text;
	bool isShowing=false;
	Transform trans;
	public bool hasshowFule=false;
	
	List<string> showList=new List<string>();
	List<string> typeList=new List<string>();
	List<int> coinList=new List<int>();
	
	
	void Start()
	{
		trans=gameObject.transform;
		// Zero scale hides the popup until the first entry plays.
		trans.localScale=new Vector3(0,0,0);
	}
	
	public void Show1(string val,int coins)
	{
		showList.Add("Show1");
		typeList.Add(val);
		coinList.Add(coins);
	}
	
	public void Show2(string val,int coins)
	{
		showList.Add("Show2");
		typeList.Add(val);
		coinList.Add(coins);
	}
	
	/// <summary>
	/// Adds the out-of-fuel message. Its label is empty and its coin value is 0, so playing it
	/// credits nothing.
	/// </summary>
	public void Show3()
	{
		showList.Add("Show3");
		typeList.Add(string.Empty);
		coinList.Add(0);
	}
	
	void ShowOver()
	{
		isShowing=false;
	}
	
	void Update()
	{		
		if(!isShowing&&showList.Count!=0)
		{
			if(showList[0]=="Show1")
			{
				AudioController.PlaySoundEffect("showbouns2",1,1,0,0);
				
				isShowing=true;
				// Show1 with val "A" and coins 20 displays "A+20". The popup rotates in from 55
				// degrees and grows from 0 over 0.3 seconds while the white text fades out over
				// 0.6 seconds.
				text.text=typeList[0]+"+"+coinList[0];
				GameMainCtrl.GetSingleton().gameRunCtrl.AddCoinNormal(coinList[0]);
				text.color=new Color(1,1,1,1);
				trans.localScale=new Vector3(0,0,0);
				trans.localRotation=Quaternion.Euler(0,0,55);
				trans.localPosition=new Vector3(Random.Range(-5f,5f),Random.Range(-5f,5f),-3);
				
				showList.RemoveAt(0);
				typeList.RemoveAt(0);
				coinList.RemoveAt(0);
				
				HOTween.To(trans,0.3f,new TweenParms().Prop("localRotation",Quaternion.Euler(0,0,0)).Ease(EaseType.EaseOutBack).Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.EaseOutBack));
				HOTween.To(text,0.6f,new TweenParms().Prop("color",new Color(1,1,1,0)).Ease(EaseType.Linear).OnComplete(ShowOver));
			
			}
			else if(showList[0]=="Show2")
			{
				isShowing=true;
				text.text=typeList[0]+"+"+coinList[0];
				GameMainCtrl.GetSingleton().gameRunCtrl.AddCoinNormal(coinList[0]);
				text.color=new Color(1,1,1,1);
				trans.localScale=new Vector3(5,5,5);
				trans.localRotation=Quaternion.Euler(0,0,0);
				trans.localPosition=new Vector3(Random.Range(-5f,5f),Random.Range(-5f,5f),-3);
				showList.RemoveAt(0);
				typeList.RemoveAt(0);
				coinList.RemoveAt(0);
				
				// Show2 snaps the popup from scale 5 down to 1 in 0.1 seconds, then asks the run
				// camera to ShakeWithSound.
				HOTween.To(trans,0.1f,new TweenParms().Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.Linear).OnComplete(GameMainCtrl.GetSingleton().gameRunCtrl.gameRunCameraCtrl.gameObject,"ShakeWithSound"));
				HOTween.To(text,0.6f,new TweenParms().Prop("color",new Color(1,1,1,0)).Ease(EaseType.Linear).OnComplete(ShowOver));
			}
			else if(showList[0]=="Show3")
			{
				isShowing=true;
				text.text="The fuel is used up!";
				GameMainCtrl.GetSingleton().gameRunCtrl.AddCoinNormal(coinList[0]);
				text.color=new Color(1,0,0,1);
				trans.localScale=new Vector3(0,0,0);
				trans.localRotation=Quaternion.Euler(0,0,0);
				trans.localPosition=new Vector3(0,0,-3);
				showList.RemoveAt(0);
				typeList.RemoveAt(0);
				coinList.RemoveAt(0);
				
				HOTween.To(trans,0.2f,new TweenParms().Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.Linear));
				// The fuel message is red, centred, and fades over 2 seconds, which holds back the
				// queue longer than the 0.6-second bonus fades.
				HOTween.To(text,2f,new TweenParms().Prop("color",new Color(1,0,0,0)).Ease(EaseType.Linear).OnComplete(ShowOver));
			}


		}
	}
}
