/*
 * A pickup whose behaviour depends on its name field: "icon" gives coins, "nos" gives a boost and
 * "gas" gives gas. When isUse is true the item is spent or hidden. Awake hides every item except
 * nos items. OnTriggerEnter skips spent items and ignores pickups after game over; otherwise it
 * moves the item to z -10, plays the eat and dispose tweens and applies its effect. Reset brings a
 * spent item back with its original scale, z and colour. While the item is unspent, Update keeps
 * holding it at its original z with a white colour.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	/// <summary>
	/// Only "icon", "nos" and "gas" are checked, so any other value gives an item that never
	/// reacts.
	/// </summary>
	public string name="icon";
	public bool isUse=true;
	public tk2dTextMesh number;

	/// <summary>
	/// The z and scale are stored in Awake so that Update and Reset can restore them after the
	/// tweens have changed them.
	/// </summary>
	private float oldZ;
	private Vector3 oldScale;
	// Use this for initialization
	void Awake () {
		oldZ=transform.position.z;
		oldScale=transform.localScale;
		// A nos item keeps its scale and its serialized isUse value.
		if(name!="nos")
		{
		   transform.localScale=new Vector3(0,0,0);
		   isUse=true;
		}
	}
	
	void Start () {
	}

	void Update () {
		if(!isUse)
		{
			if(name=="icon")
			{
				transform.position=new Vector3(transform.position.x,transform.position.y,oldZ);
				number.transform.localScale=new Vector3(1,1,1);
				GetComponent<tk2dSprite>().color=new Color(1,1,1);
			}
			if(name=="nos")
			{
				transform.position=new Vector3(transform.position.x,transform.position.y,oldZ);
				GetComponent<tk2dSprite>().color=new Color(1,1,1);
			}
			if(name=="gas")
			{
				transform.position=new Vector3(transform.position.x,transform.position.y,oldZ);
				GetComponent<tk2dSprite>().color=new Color(1,1,1);
			}
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(isUse||GameMainCtrl.GetSingleton().gameRunCtrl.gameover)
		{
			return;
		}
		if(name=="icon")
		{
		   transform.position=new Vector3(transform.position.x,transform.position.y,-10);
		   HOTweenComponent.Play(gameObject,"eat");
		   HOTweenComponent.Play(gameObject,"dispose");
		   isUse=true;
		   // The coin amount is read back from the label text, which Reset sets to the scene's
		   // iconvalue. int.Parse throws if that text is not a number.
		   GameMainCtrl.GetSingleton().gameRunCtrl.AddCoin(int.Parse(number.text));
		   number.transform.localScale=new Vector3(0,0,0);
		}
		
		if(name=="nos")
		{
			AudioController.PlaySoundEffect("getnos");
		   transform.position=new Vector3(transform.position.x,transform.position.y,-10);
		   HOTweenComponent.Play(gameObject,"eat");
		   HOTweenComponent.Play(gameObject,"dispose");
		   isUse=true;
		   // Raises the shared flag that NosCtrl.Update turns into a queued boost, and adds one to
		   // the pickup total.
		   GameMainCtrl.GetSingleton().gameRunCtrl.nosRuning=true;
			GameMainCtrl.GetSingleton().gameRunCtrl.nosTotle++;
		}
		if(name=="gas")
		{
			AudioController.PlaySoundEffect("getgas");
		   transform.position=new Vector3(transform.position.x,transform.position.y,-10);
		   HOTweenComponent.Play(gameObject,"eat");
		   HOTweenComponent.Play(gameObject,"dispose");
		   isUse=true;
		    GameMainCtrl.GetSingleton().gameRunCtrl.AddGas();
		}
	}
	public void Reset()
	{
		// Only spent items are revived, so a second call to Reset does nothing.
		if(!isUse)
		{
			return;
		}
        isUse = false;
		if(name=="icon")
		{
		   transform.localScale=new Vector3(1,1,1);
		   // The scale is set, the tweens are paused and the original scale is then restored, so
		   // the eat and dispose tweens stop changing the item after it comes back.
		   Holoville.HOTween.HOTween.Pause(gameObject);
		   transform.localScale=oldScale;
		   transform.position=new Vector3(transform.position.x,transform.position.y,oldZ);
		   number.transform.localScale=new Vector3(1,1,1);
		   GetComponent<tk2dSprite>().color=new Color(1,1,1);
		   number.text=""+GameMainCtrl.GetSingleton().gameRunCtrl.scene.iconvalue;
		   number.Commit();
		}
		if(name=="nos")
		{
			transform.localScale=new Vector3(1,1,1);
			Holoville.HOTween.HOTween.Pause(gameObject);
			transform.localScale=oldScale;
			transform.position=new Vector3(transform.position.x,transform.position.y,oldZ);
			GetComponent<tk2dSprite>().color=new Color(1,1,1);
		}


		if(name=="gas")
		{
			// Gas comes back only with probability gasPercent. For example, with 0.3 it returns
			// about 30% of the time; otherwise isUse is set back to true and the item stays
			// hidden.
			if(Random.Range(0f,1f)<=GameMainCtrl.GetSingleton().gameRunCtrl.scene.gasPercent)
			{
			transform.localScale=new Vector3(1,1,1);
			Holoville.HOTween.HOTween.Pause(gameObject);
			transform.localScale=oldScale;
			transform.position=new Vector3(transform.position.x,transform.position.y,oldZ);
			GetComponent<tk2dSprite>().color=new Color(1,1,1);
			}
			else
			{
			  isUse=true;
			}
		}
	}
}
