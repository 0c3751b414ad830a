using UnityEngine;

/// <summary>
/// Follows the run's camera target; the camera under it is shaken and zoomed by zoomMax.
/// </summary>
public class GameRunCameraCtrl : MonoBehaviour
{
	public Camera runCamera;
	public float viewSize=6;
	
	void LateUpdate()
	{
		GameRunCtrl run=GameMainCtrl.GetSingleton().gameRunCtrl;
		if(run.cameraTarget)
		{
			Vector3 p=run.cameraTarget.transform.position;
			transform.position=new Vector3(p.x,p.y,transform.position.z);
		}
		runCamera.orthographicSize=viewSize/run.zoomMax;
	}
	
	public void Shake()
	{
		iTween.ShakePosition(runCamera.gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.3f,"islocal",true));
	}
	
	void ShakeWithSound()
	{
		Shake();
		AudioController.PlaySoundEffect("hitroad");
	}
}
