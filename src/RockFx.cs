/*
 * In scenes whose isrock is set, emits rock particles from a wheel while it is grounded and
 * spinning faster than 10 rpm in either direction. Start gives every colour-animation key the RGB
 * of the scene's rockColor and keeps that key's own alpha.
 */
using UnityEngine;

public class RockFx : MonoBehaviour {

    public ParticleEmitter h;
    public ParticleAnimator c;
    public WheelCollider wheel;
    public Rigidbody body;
    private Vector3 vec = new Vector3(0, 17, 0);
    private Transform bodytransform;
    
	// Use this for initialization
	void Start () {
        bodytransform = body.gameObject.transform;
        h.emit = false;
        Color rockColor = GameMainCtrl.GetSingleton().gameRunCtrl.scene.rockColor;
        Color[] colors = c.colorAnimation;
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = new Color(rockColor.r,rockColor.g,rockColor.b, colors[i].a);
        }
        c.colorAnimation = colors;
	}
	
	// Update is called once per frame
	void Update () {
        if (!GameMainCtrl.GetSingleton().gameRunCtrl.scene.isrock)
        {
            return;
        }
	    if(wheel.isGrounded && Mathf.Abs(wheel.rpm) > 10) 
		{
			h.emit = true;
		    // The particle x velocity depends on the spin direction and the body's speed. For
		    // example, at speed 4, forward spin gives -10+4 = -6 and reverse spin gives 10-4 = 6.
		    // The y value stays at 17.
		    if(wheel.rpm > 0)
		    {
		        vec.x = -10 + body.velocity.magnitude;
		    }
		    if(wheel.rpm < 0)
		    {
		        vec.x = 10 - body.velocity.magnitude;
		    }
		    h.localVelocity = vec;
		}
		else {
			h.emit = false;
			
		}
	}
}
