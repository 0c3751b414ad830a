/*
 * Builds an endless road from a chain of RageSpline segments held in roadList, oldest first.
 * UpdataRoad is called with the car position and does two things. It drops the head segment once
 * its end is more than 108 units behind the car, and it appends a segment through AddNewRoad while
 * the tail's end is less than 108 units ahead. Appending alternates between pooled randomlist
 * segments and a segment picked from cutomlist. Each time a cutomlist segment is picked,
 * gasPercent is lowered and the random segments' maxPoint.y is raised. Start needs roadList to
 * already hold at least one segment, because it reads roadList[0].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneSetting : MonoBehaviour
{
	public Transform firstPoint;
	
	public tk2dSpriteCollectionData sceneData;
	
	public RageSplineStyle style;
	public Material road;
	public Material mou;
	
	public float gravity=-30;
	public float friction=0.5f;
	
	public int iconvalue=5;
	public int showItemCount=5;
	public bool issmoke;
	public bool isrock;
	public bool isBgMove=true;
	
	public float gasPercent=1f;
	public float jian=0.01f;
	public float jiah=1;
	public float maxh=150;
	public Color rockColor=new Color(0,0,0,1);

	/// <summary>
	/// Places the barrier 10 units right of the first segment's start point and applies the scene's
	/// gravity globally through Physics.gravity.
	/// </summary>
	void Start ()
	{		
		barrier=(GameObject)Instantiate(Resources.Load("other/barrier"));
		barrier.transform.parent=transform;
		
		Physics.gravity=new Vector3(0,gravity,0);
		barrierPosition=roadList[0].GetPositionWorldSpace(0);
		barrierPosition.x+=10;
		barrier.transform.position=barrierPosition;
	}		

	public List<RageSpline> roadList=new List<RageSpline>();
	private List<string> keyList=new List<string>();	

	public int nowItemCount;	
	
	private GameObject barrier;
	private Vector3 barrierPosition;
	
	public List<RageSpline> randomlist=new List<RageSpline>();
	public List<RageSpline> cutomlist=new List<RageSpline>();

	/// <summary>
	/// Counts appended segments. With showItemCount 5, calls 1 to 5 use random segments, and the
	/// 6th pushes the count past 5, resets it to 0 and uses a cutomlist segment, so the pattern
	/// repeats as five random and one custom. All the work runs before the first yield, so it
	/// completes inside StartCoroutine.
	/// </summary>
	public IEnumerator AddNewRoad()
	{
		nowItemCount+=1;
		
		if(nowItemCount>showItemCount)
		{
			nowItemCount=0;
			// gasPercent drops by jian on each custom segment and is floored at 0.2, so starting
			// from 1 with jian 0.01 it reaches the floor after about 80 custom segments.
			gasPercent-=jian;
			
			if(gasPercent<=0.2f)
			{
				gasPercent=0.2f;
			}
			
			AddRamdom();
		}
		
		if(nowItemCount==0)
		{
			GameObject road=cutomlist[Random.Range(0,cutomlist.Count)].gameObject;
			road.GetComponent<road>().Reset();
			road.transform.parent=this.gameObject.transform;			
			// Shifts the segment so its first spline point lands on the tail's last point. For
			// example, a tail end at (100,5) and a new road at (0,0) whose first point is at (2,1)
			// gives position (98,4).
			road.transform.position=roadList[roadList.Count-1].GetPositionWorldSpace(roadList[roadList.Count-1].GetPointCount()-1)-(road.GetComponent<RageSpline>().GetPositionWorldSpace(0)-road.transform.position);
			roadList.Add(road.GetComponent<RageSpline>());
		}
		else
		{
			GetNoUse();
		}
		
		yield return new WaitForSeconds(0);
	}	
	
	/// <summary>
	/// Takes the first randomlist segment not flagged isUse, marks it used, regenerates it with
	/// ReNew and attaches it to the tail. If every random segment is in use, nothing is appended,
	/// and the next UpdataRoad call will try again because the tail is still short.
	/// </summary>
	public void GetNoUse()
	{
		for(int i=0;i<randomlist.Count;i++)
		{
			if(!randomlist[i].gameObject.GetComponent<RomdamRoad>().isUse)
			{
				randomlist[i].gameObject.GetComponent<RomdamRoad>().isUse=true;
				randomlist[i].gameObject.GetComponent<RomdamRoad>().ReNew();
				GameObject road=randomlist[i].gameObject;
				road.transform.position=roadList[roadList.Count-1].GetPositionWorldSpace(roadList[roadList.Count-1].GetPointCount()-1)-(road.GetComponent<RageSpline>().GetPositionWorldSpace(0)-road.transform.position);
				roadList.Add(road.GetComponent<RageSpline>());
				return;
			}
		}
	}
	
	/// <summary>
	/// Raises each random segment's maxPoint.y by jiah, capped at maxh. With the defaults, this is
	/// 1 per custom segment up to 150.
	/// </summary>
	public void AddRamdom()
	{
		for(int i=0;i<randomlist.Count;i++)
		{
			randomlist[i].gameObject.GetComponent<RomdamRoad>().maxPoint.y+=jiah;
			
			if(randomlist[i].gameObject.GetComponent<RomdamRoad>().maxPoint.y>maxh)
			{
				randomlist[i].gameObject.GetComponent<RomdamRoad>().maxPoint.y=maxh;
			}
		}
	}
	
	/// <summary>
	/// Removes at most one segment per call, and the remove branch needs at least two segments so
	/// that roadList[0] still exists afterwards.
	/// </summary>
	public void UpdataRoad(Vector3 carPosition)
	{	
		if(roadList[0].GetPositionWorldSpace(roadList[0].GetPointCount()-1).x<carPosition.x-108)
		{
			// Segments named "random" are pooled and only Reset. Dropping any other segment moves
			// the barrier to 10 units past the new head's start.
			if(roadList[0].gameObject.name=="random")
			{
				roadList[0].GetComponent<RomdamRoad>().Reset();
				roadList.RemoveAt(0);
			}
			else
			{
				roadList.RemoveAt(0);
				barrierPosition=roadList[0].GetPositionWorldSpace(0);
				barrierPosition.x+=10;
				barrier.transform.position=barrierPosition;				
			}
			
		}
		
		if(roadList[roadList.Count-1].GetPositionWorldSpace(roadList[roadList.Count-1].GetPointCount()-1).x<carPosition.x+108)
		{
			StartCoroutine( AddNewRoad());
		}
	}
}
