/*
 * Builds a random ground strip from a RageSpline, with an optional second spline lineb placed
 * linebHeight above it and optional decoration sprites at each point. Start applies the scene's
 * style and materials to both splines, pads them to count points, and creates one sprite per pass.
 * ReNew rerolls every point and sprite and then rebuilds the meshes. Reset moves the strip back to
 * its starting position and clears isUse.
 */
using UnityEngine;
using System.Collections.Generic;
public class RomdamRoad : MonoBehaviour {
	public RageSpline line;
    public RageSpline lineb;
	public float linebHeight=10;
	private Vector3 oldPosition;
	public int count;
	public Vector2 maxoutCtrl;
	public Vector2 minoutCtrl;
	public Vector2 maxPoint;
	public Vector2 minPoint;
	public bool isUse;
	
	public List<tk2dSprite> sprilist;
	
	public string[] spriteName;
	// Use this for initialization
	void Start () {

        GetComponent<RageSpline>().SetStyle(GameMainCtrl.GetSingleton().gameRunCtrl.scene.style);
		Material[] ms=renderer.materials;
		ms[0]=GameMainCtrl.GetSingleton().gameRunCtrl.scene.mou;
		ms[1]=GameMainCtrl.GetSingleton().gameRunCtrl.scene.road;
		renderer.materials=ms;
		if(lineb)
		{
           lineb.SetStyle(GameMainCtrl.GetSingleton().gameRunCtrl.scene.style);
			lineb.gameObject.renderer.materials=ms;
		}
	    for(int i=0;i<count;i++)
	    {
	        // Points are only added past the existing count, and points already on the spline are
	        // kept as they are.
	        if(i>=line.GetPointCount())
	        {
	           line.AddPoint(i,new Vector3(0,0,0));
                if(lineb)
                {
                    lineb.AddPoint(i, new Vector3(0, 0, 0));
                }    
	        }
			// One sprite is added to sprilist on each pass, so ReNew can index it by the same i it
			// uses for spline points.
			if(spriteName.Length>0)
		    {
			   GameObject sp=new GameObject();
				sp.transform.parent=transform;
				sp.AddComponent<tk2dSprite>();
				sprilist.Add(sp.GetComponent<tk2dSprite>());
		    }
	    }
		oldPosition=transform.position;
	}
	public void Reset()
	{
		transform.position=oldPosition;
		
		isUse=false;
	}
	public void Fix()
    {
        
    }  
	public void ReNew()
	{
	   float lastX=0;
       for (int i=0; i<line.GetPointCount(); i++) 
	   {
		  // Each x is the previous point's x plus a random step; for example, with the x range 10
		  // to 20 and a previous x of 30, the new x falls between 40 and 50. The y value and the
		  // out-control are chosen absolutely within their ranges.
		  line.SetPoint(i,new Vector3(lastX+Random.Range(minPoint.x,maxPoint.x),Random.Range(minPoint.y,maxPoint.y),0),new Vector3(Random.Range(minoutCtrl.x,maxoutCtrl.x),Random.Range(minoutCtrl.y,maxoutCtrl.y),0));
		  lastX=line.GetPosition(i).x;
		  // The first and last points get a fixed horizontal out-control of 200.
		  if(i==0||i==line.GetPointCount()-1)
		  {
			 line.SetOutControlPositionPointSpace(i,new Vector3(200,0,0));
		  }
		  
		  if(lineb)
		  {
		      Vector3 upperPoint=line.GetPositionWorldSpace(i);
			  upperPoint.y+=linebHeight;
		      // The upper spline gets an extra 100 in height at the last point when nowItemCount
		      // equals showItemCount, and at the first point when nowItemCount is 1.
		      if(GameMainCtrl.GetSingleton().gameRunCtrl.scene.nowItemCount==GameMainCtrl.GetSingleton().gameRunCtrl.scene.showItemCount&&i==line.GetPointCount()-1)
		      {
			    upperPoint.y+=100;
		      }
              if (GameMainCtrl.GetSingleton().gameRunCtrl.scene.nowItemCount == 1 && i == 0)
		      {
			    upperPoint.y+=100;
		      }
			  lineb.SetPointWorldSpace(i,upperPoint,new Vector3(Random.Range(minoutCtrl.x,maxoutCtrl.x),Random.Range(minoutCtrl.y,maxoutCtrl.y),0));
		  }
		  if(spriteName.Length>0)
		  {
			    sprilist[i].SetSprite(GameMainCtrl.GetSingleton().gameRunCtrl.scene.sceneData,spriteName[Random.Range(0,spriteName.Length)]);
			    Vector3 spritePosition=line.GetPositionWorldSpace(i);
				// The sprite sits 10 units behind the point in z and gets a random uniform scale
				// between 15 and 20.
				spritePosition.z+=10;
				sprilist[i].transform.position=spritePosition;
				float size=Random.Range(15f,20f);
				sprilist[i].transform.localScale=new Vector3(size,size,1);
		  }
       }

       // The meshes are rebuilt once, after all points have been set.
       line.RefreshMesh(true, true, true);
       if (lineb)
       {
           lineb.RefreshMesh(true, true, true);
       }
    }
	
}
