// Stand-in for the RageSpline plug-in: a spline keeps its points (position and out-control handle)
// in its object's space; world space adds the object's position. RefreshMesh draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class RageSplineStyle { }

public class RageSpline : MonoBehaviour
{
    readonly List<Vector3> points = new List<Vector3>();
    readonly List<Vector3> outControls = new List<Vector3>();

    /// <summary>Nothing is drawn, so the style is not kept.</summary>
    public void SetStyle(RageSplineStyle style) { }

    public void AddPoint(int index, Vector3 position)
    {
        points.Insert(index, position);
        outControls.Insert(index, new Vector3(0, 0, 0));
    }

    public void SetPoint(int index, Vector3 position, Vector3 outControl)
    {
        points[index] = position;
        outControls[index] = outControl;
    }

    public void SetPointWorldSpace(int index, Vector3 position, Vector3 outControl)
    {
        SetPoint(index, position - transform.position, outControl);
    }

    public void SetOutControlPositionPointSpace(int index, Vector3 outControl) { outControls[index] = outControl; }
    public Vector3 GetPosition(int index) { return points[index]; }
    public Vector3 GetPositionWorldSpace(int index) { return transform.position + points[index]; }
    public int GetPointCount() { return points.Count; }
    public void RefreshMesh(bool refreshFillTriangulation, bool refreshEdgeTriangulation, bool refreshPhysics) { }
}
