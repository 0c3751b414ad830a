/*
 * Each frame, stretches this object's X scale to the local distance to its hinge's connected body,
 * fixing Y at 1 and Z at 10.
 */
using UnityEngine;

public class Bridge : MonoBehaviour {

	public Transform target;
	void Start () {
		if(GetComponent<HingeJoint>().connectedBody != null){
			target = GetComponent<HingeJoint>().connectedBody.transform;
		}
	}
	
	void Update () { if(target != null){
			transform.localScale = new Vector3(Vector3.Distance(transform.localPosition,target.localPosition),1,10);
		}
	}
}
