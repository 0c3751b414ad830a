using UnityEngine;
using System.Collections;

/// <summary>
/// The run, on the root of the prefab "other/gamerun": loads the scene and the car, reads the
/// pedals, and keeps the distance, level goals, record, fuel, coins, bonuses and gauges.
/// </summary>
public class GameRunCtrl : MonoBehaviour
{
	public SceneSetting scene;
	public GameRunCameraCtrl gameRunCameraCtrl;
	public ShowBouns showBouns;
	public SpriteCtrl spriteCtrl;
	
	public tk2dButton gasButton;
	public tk2dButton brakeButton;
	public tk2dTextMesh distanceText;
	public tk2dTextMesh iconText;
	public Transform motoArrow;
	public Transform nosArrow;
	public Transform oilArrow;
	
	// Set by the car from its data.
	public float maxSpeed;
	public float nosTime;
	public float oilSpeed;
	
	public float oil=100;
	public float carRotation;
	public float zoomMax=0.6f;
	public bool gameover;
	public int ctrlDir;
	public bool nosRuning;
	public int nosTotle;
	public bool carIsGround=true;
	public bool ispause;
	public GameObject cameraTarget;
	
	public int level;
	public int best;
	
	private GameObject car;
	private float startX;
	private float airTime;
	private bool recordShown;
	private bool overStarted;
	
	void Start()
	{
		GameMainCtrl main=GameMainCtrl.GetSingleton();
		GameObject sceneObj=(GameObject)Instantiate(Resources.Load("scene/"+main.nowScene));
		sceneObj.transform.parent=transform;
		scene=sceneObj.GetComponent<SceneSetting>();
		
		car=(GameObject)Instantiate(Resources.Load("car/"+main.nowCarData.name));
		car.transform.parent=transform;
		car.transform.position=scene.firstPoint.position;
		startX=car.transform.position.x;
		cameraTarget=car;
		
		oil=100;
		level=PlayerPrefs.GetInt(main.nowScene+"Level",1);
		best=PlayerPrefs.GetInt(main.nowScene+"Best",0);
		// A new record is shown only when there was a record to beat.
		recordShown=best==0;
		spriteCtrl.ShowReachLevel(level);
		AddCoinNormal(0);
		
		gasButton.ButtonDownEvent+=OnGasDown;
		gasButton.ButtonUpEvent+=OnPedalUp;
		brakeButton.ButtonDownEvent+=OnBrakeDown;
		brakeButton.ButtonUpEvent+=OnPedalUp;
	}
	
	void OnGasDown(tk2dButton evt)
	{
		ctrlDir=1;
	}
	
	void OnBrakeDown(tk2dButton evt)
	{
		ctrlDir=-1;
	}
	
	void OnPedalUp(tk2dButton evt)
	{
		ctrlDir=0;
	}
	
	void Update()
	{
		scene.UpdataRoad(car.transform.position);
		if(gameover)
		{
			if(!overStarted)
			{
				overStarted=true;
				StartCoroutine(GameOver());
			}
			return;
		}
		
		int distance=(int)(car.transform.position.x-startX);
		distanceText.text=distance+"m";
		distanceText.Commit();
		// Each level's goal is level x 200 m.
		if(distance>=level*200)
		{
			spriteCtrl.ShowCompleteLevel(level);
			level+=1;
			spriteCtrl.ShowReachLevel(level);
		}
		if(distance>best)
		{
			if(!recordShown)
			{
				recordShown=true;
				spriteCtrl.ShowNewRecord();
			}
			best=distance;
			PlayerPrefs.SetInt(GameMainCtrl.GetSingleton().nowScene+"Best",best);
		}
		
		oil-=oilSpeed*Time.deltaTime;
		oilArrow.localRotation=Quaternion.Euler(0,0,90-180*oil/100);
		if(oil<=0)
		{
			oil=0;
			showBouns.Show3();
			gameover=true;
		}
		
		// Landing after a jump pays the whole turns and the seconds in the air.
		if(carIsGround)
		{
			int turns=(int)(Mathf.Abs(carRotation)*0.02f/(2*Mathf.PI));
			if(turns>0)
			{
				showBouns.Show2("Flip",10*turns);
			}
			if(airTime>=1)
			{
				showBouns.Show1("Air Time",5*(int)airTime);
			}
			carRotation=0;
			airTime=0;
		}
		else
		{
			airTime+=Time.deltaTime;
		}
	}
	
	IEnumerator GameOver()
	{
		yield return new WaitForSeconds(3);
		BlackCover.Start(GameMainCtrl.GetSingleton().gameObject,"LoadStart",null,null);
	}
	
	public void AddCoin(int value)
	{
		AddCoinNormal(value);
		AudioController.PlaySoundEffect("geticon");
	}
	
	public void AddCoinNormal(int value)
	{
		GameMainCtrl.GetSingleton().iconNumber+=value;
		iconText.text=""+GameMainCtrl.GetSingleton().iconNumber;
		iconText.Commit();
	}
	
	public void AddGas()
	{
		oil=100;
	}
	
	/// <summary>
	/// The rev gauge: 90 degrees at rest, turning right as rev nears scale.
	/// </summary>
	public void MotoArrowCtrl(float rev,float scale)
	{
		motoArrow.localRotation=Quaternion.Euler(0,0,90-180*rev/scale);
	}
	
	public void NosArrowCtrl(float time)
	{
		nosArrow.localRotation=Quaternion.Euler(0,0,90-180*time/nosTime);
	}
	
	public void ShakeCamera()
	{
		gameRunCameraCtrl.Shake();
	}
}
