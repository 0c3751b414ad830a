/*
 * At start, moves lockobj to this object's position, hinges it to targrtBody around the z axis,
 * and turns off isKinematic so that physics moves it.
 */
using UnityEngine;

public class LockBodyInit : MonoBehaviour {
    public GameObject lockobj;
    public Rigidbody targrtBody;

	// Use this for initialization
	void Start () {
        lockobj.transform.position=transform.position;
        HingeJoint joint= lockobj.AddComponent<HingeJoint>();
        joint.axis = new Vector3(0,0,1);
        joint.connectedBody = targrtBody;
        lockobj.rigidbody.isKinematic = false;
	
	}
	
}
