/*
 * Runs the rocket boost. Pickups raise the shared nosRuning flag, Update turns it into the queued
 * NosCount, and a queued boost starts only when istart is false. StartTurbo tweens the rocket out
 * and spins it, then Shake scales and shakes it and calls FireOpen, which starts the fire, the
 * sounds and the countdown. When fireTime reaches zero, the rocket tweens back, and Reset clears
 * istart so the next queued boost can start.
 */
using UnityEngine;

public class NosCtrl : MonoBehaviour {
	public GameObject rocket;
	public ParticleSystem fire;
	public float nosMaxTime=5f;
	/// <summary>
	/// Seconds of boost left. StartTurbo loads it from gameRunCtrl.nosTime.
	/// </summary>
	private float fireTime;
	public bool isRuning;
	public bool istart;
	
	public int NosCount=0;
	
	void Start () {
		fire.gameObject.SetActiveRecursively(false);
		iTween.Init(rocket);
		iTween.Init(gameObject);
	}

	void Shake()
	{
		iTween.ScaleTo(rocket,iTween.Hash("x",1.2,"y",1.2,"time",0.5f,"easeType",iTween.EaseType.linear));
		
		// The shake starts after 0.6 s and loops with a very long time, so it keeps going until
		// Update stops it by the name "turboshake".
		iTween.ShakePosition(rocket, iTween.Hash("name","turboshake","delay",0.6f,"time",100000,"islocal",true,"looptype","loop","x", 0.5f, "y", 0.5f,"easeType", iTween.EaseType.linear));
		
		iTween.ScaleTo(rocket,iTween.Hash("delay",0.5f,"x",1,"y",1,"time",0.1f,"oncomplete","FireOpen"));

		iTween.ScaleTo(gameObject,iTween.Hash("delay",0.4f,"time",0.1f,"oncomplete","FireOpen"));
	}
	
	private void FireOpen()
	{
	     AudioController.Play("nos");
		 AudioController.Play("fly");
	     GameMainCtrl.GetSingleton().gameRunCtrl.ShakeCamera();
         fire.gameObject.SetActiveRecursively(true);
	     isRuning=true;
	}
	
	public void StartTurbo(float time)
	{
	
		Holoville.HOTween.HOTween.To(rocket.transform,0.3f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(-4.3f,5,0)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
		
		Holoville.HOTween.HOTween.To(rocket.transform,0.3f,new Holoville.HOTween.TweenParms().Prop("localEulerAngles",new Vector3(0,0,360)).Ease(Holoville.HOTween.EaseType.EaseOutBack).Delay(0.3f).OnComplete(Shake));
        AudioController.Play("nosstart");
		// The boost length is read from gameRunCtrl.nosTime, not from the time argument.
		fireTime = GameMainCtrl.GetSingleton().gameRunCtrl.nosTime;
		istart=true;
		Holoville.HOTween.HOTween.Restart("fillnos");
	}

	
	
	void Update () {
		if(GameMainCtrl.GetSingleton().gameRunCtrl.nosRuning)
		{
			// The shared flag is used up here, so each pickup adds one to the queue even while a
			// boost is running.
			NosCount++;
			GameMainCtrl.GetSingleton().gameRunCtrl.nosRuning=false;
		}
		// istart stays true from StartTurbo until the return tween calls Reset, which keeps boosts
		// from overlapping.
		if(NosCount>0&&!istart)
		{
		   NosCount--;
		   StartTurbo(nosMaxTime);
		}
		if (isRuning) {
			// For example, with nosTime 5 at 60 frames per second the countdown lasts about 300
			// frames. NosArrowCtrl receives the remaining time each frame.
			fireTime -= Time.deltaTime;
			GameMainCtrl.GetSingleton().gameRunCtrl.NosArrowCtrl(fireTime);
			if (fireTime <= 0f) {
				isRuning = false;
				fire.gameObject.SetActiveRecursively(false);
				Holoville.HOTween.HOTween.To(rocket.transform,0.3f,new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(0,0,0)).Ease(Holoville.HOTween.EaseType.EaseInBack).Delay(0.3f).OnComplete(Reset));
				Holoville.HOTween.HOTween.To(rocket.transform,0.3f,new Holoville.HOTween.TweenParms().Prop("localEulerAngles",new Vector3(0,0,-47)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
	            AudioController.Stop("fly",0.5f);
	            AudioController.Play("nosend");
	            iTween.StopByName("turboshake");
			}
		}
	}
	/// <summary>
	/// Runs as the OnComplete callback of the return tween, which lets Update start the next queued
	/// boost.
	/// </summary>
	void Reset()
	{
		istart=false;
	}
}
