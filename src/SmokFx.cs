using UnityEngine;

/// <summary>
/// Emits wheel smoke only when the scene allows it.
/// </summary>
public class SmokFx : MonoBehaviour {

	public ParticleSystem system;
	public WheelCollider wheel;
	
	// Use this for initialization
	void Start ()
	{
		system.enableEmission=false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!GameMainCtrl.GetSingleton().gameRunCtrl.scene.issmoke)
		{	
			return;
		}
		
		
		// Smoke shows when driven, grounded and under 200 rpm, i.e. the wheel is spinning slowly
		// while pushed.
		if(wheel.motorTorque!=0&&Mathf.Abs(wheel.rpm)<200&&wheel.isGrounded)
		{
			system.enableEmission=true;
		}
		else
		{
			system.enableEmission=false;
		}
	}
}
