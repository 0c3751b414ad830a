using UnityEngine;

/// <summary>
/// The start of the game: keeps the coins and the chosen car and scene, and swaps the menu and
/// the run when BlackCover sends LoadGame, ResetGameRun or LoadStart at full black.
/// </summary>
public class GameMainCtrl : MonoBehaviour
{
	static GameMainCtrl singleton;

	public StartUICtrl startUICtrl;
	public GameRunCtrl gameRunCtrl;
	
	// The name "no" marks that no car or scene is chosen yet.
	public CarData nowCarData=new CarData();
	public string nowScene="no";
	
	private int icon;
	private GameObject gameRun;
	
	public static GameMainCtrl GetSingleton()
	{
		return singleton;
	}
	
	/// <summary>
	/// Coins, saved to PlayerPrefs on every change.
	/// </summary>
	public int iconNumber
	{
		get { return icon; }
		set
		{
			icon=value;
			PlayerPrefs.SetInt("iconNumber",icon);
		}
	}
	
	void Awake()
	{
		singleton=this;
		nowCarData.name="no";
		icon=PlayerPrefs.GetInt("iconNumber",0);
		// SetSound saves the two switches; both start on.
		AudioController.isMusicOn=PlayerPrefs.GetInt("ismusicon",1)==1;
		AudioController.isSoundEffectOn=PlayerPrefs.GetInt("issoundon",1)==1;
	}
	
	void Start()
	{
		startUICtrl.InitFromGameCover();
	}
	
	private void LoadGame()
	{
		startUICtrl.gameObject.SetActiveRecursively(false);
		NewGameRun();
	}
	
	/// <summary>
	/// Restart: a fresh run object, so the pause menu and every run object start anew.
	/// </summary>
	private void ResetGameRun()
	{
		Destroy(gameRun);
		NewGameRun();
	}
	
	private void LoadStart()
	{
		Destroy(gameRun);
		startUICtrl.gameObject.SetActiveRecursively(true);
		startUICtrl.InitFromUpgrader();
	}
	
	private void NewGameRun()
	{
		gameRun=(GameObject)Instantiate(Resources.Load("other/gamerun"));
		gameRunCtrl=gameRun.GetComponent<GameRunCtrl>();
	}
}
