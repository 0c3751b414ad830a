/*
 * Sells upgrades for the chosen car. LoadCarData reads the four slot levels into the texts. A tap
 * either alerts that coins are short or opens a window whose OK sends "Upgrade" back here, which
 * upgrades the data and redraws. types holds nulls until LoadCarData runs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The upgrade page: four slots (ENGINE, TIRES, SUSPENSION and the car's special), each with its
/// level, its max and its cost of level x 100 coins.
/// </summary>
public class UpgradeCtrl : MonoBehaviour
{
	public List<tk2dButton> buttons=new List<tk2dButton>();
	public List<tk2dTextMesh> texts=new List<tk2dTextMesh>();
	
	string[] types=new string[4];
	
	void Start()
	{
		foreach(tk2dButton b in buttons)
		{
			b.ButtonPressedEvent+=OnBuy;
		}
	}
	
	public void LoadCarData()
	{
		CarData data=GameMainCtrl.GetSingleton().nowCarData;
		data.LoadData();
		types=new string[]{"ENGINE","TIRES","SUSPENSION",data.speicialProp};
		for(int i=0;i<types.Length;i++)
		{
			int level=data.ReadLevel(types[i]);
			texts[i].text=types[i]+"\nLevel "+level+"/"+data.ReadMaxLevel(types[i])+"\n"+
				(level>=data.ReadMaxLevel(types[i])?"MAX":level*100+" coins");
			texts[i].Commit();
		}
	}
	
	void OnBuy(tk2dButton evt)
	{
		CarData data=GameMainCtrl.GetSingleton().nowCarData;
		string type=types[buttons.IndexOf(evt)];
		int level=data.ReadLevel(type);
		if(level>=data.ReadMaxLevel(type))
		{
			return;
		}
		// Level 3 costs 300; with 250 coins, the alert asks for 50 more.
		int cost=level*100;
		if(GameMainCtrl.GetSingleton().iconNumber<cost)
		{
			Window.CreatAlert(null,null,"Upgrade "+type+"?\nUpgrade cost:"+cost+" coins\nYou need "+
				(cost-GameMainCtrl.GetSingleton().iconNumber)+" more coins","CANCEL");
			return;
		}
		data.buyType=type;
		Window.CreatWindow(gameObject,"Upgrade","Upgrade "+type+"?\nUpgrade cost:"+cost+" coins\n","UPGRADE","CANCEL");
	}
	
	private void Upgrade()
	{
		GameMainCtrl.GetSingleton().nowCarData.Upgrade();
		LoadCarData();
	}
}
