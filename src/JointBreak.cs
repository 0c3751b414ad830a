/*
 * Makes the head's hinge joint fragile only while the head is touching something. When the joint
 * breaks, it loosens the body joints, makes the body parts heavier, moves this object's parent up
 * one level, points the camera at it, shows the dead head sprite and ends the game.
 */
using UnityEngine;
using System.Collections.Generic;
public class JointBreak : MonoBehaviour {
    public Head head;
    public HingeJoint headjoin;
    public List<HingeJoint> joinList;
    public List<Rigidbody> bodyList;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (headjoin)
        {
            // The break torque is 0.7 while the head is in contact and 100000 otherwise, so in
            // practice the head only snaps off on impact.
            if (head.hasHitRoad)
            {
                headjoin.breakTorque = 0.7f;
            }
            else
            {
                headjoin.breakTorque = 100000;
            }  
        }
	}
    /// <summary>
    /// Unity calls this when a joint on this GameObject breaks.
    /// </summary>
    void OnJointBreak( float breakForce)
    {
        
        foreach (HingeJoint joint in joinList)
        {
            joint.breakTorque = 2f;
        }
        foreach (Rigidbody body in bodyList)
        {
            body.mass = 5f;
        }
        // Moves the parent up one level in the hierarchy, then sets its local z to -10.
        gameObject.transform.parent.parent = gameObject.transform.parent.parent.parent;
        gameObject.transform.parent.localPosition = new Vector3(gameObject.transform.parent.localPosition.x, gameObject.transform.parent.localPosition.y, -10);
        GameMainCtrl.GetSingleton().gameRunCtrl.cameraTarget = gameObject;
       head.GetComponent<tk2dSprite>().SetSprite("diver1heardead");
		GameMainCtrl.GetSingleton().gameRunCtrl.gameover=true;
		AudioController.PlaySoundEffect("dead");
    }
}
