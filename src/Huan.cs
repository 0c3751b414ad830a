/*
 * At start, replaces this renderer's first two material slots with the current scene's mou and
 * road materials, so the renderer needs at least two materials.
 */
using UnityEngine;

public class Huan : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Material[] ms=renderer.materials;
		ms[0]=GameMainCtrl.GetSingleton().gameRunCtrl.scene.mou;
		ms[1]=GameMainCtrl.GetSingleton().gameRunCtrl.scene.road;
		renderer.materials=ms;
	}
	
}
