using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A custom road piece; SceneSetting calls Reset when it places the piece again.
/// </summary>
public class road : MonoBehaviour
{
	public List<Item> items=new List<Item>();
	
	public void Reset()
	{
		foreach(Item i in items)
		{
			i.Reset();
		}
	}
}
