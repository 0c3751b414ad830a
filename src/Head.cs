/*
 * Sets hasHitRoad to true when a collision begins and to false when any collision ends.
 */
using UnityEngine;

public class Head : MonoBehaviour {

	public bool hasHitRoad=false; 

	void Start () {
	}
	
	void OnCollisionEnter(Collision collision)
	{
		hasHitRoad=true;
	}
	
	
	void OnCollisionExit(Collision collisionInfo) {
		hasHitRoad=false;
	}
}
