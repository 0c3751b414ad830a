/*
 * While the game is paused and no blink is in progress, each frame rolls Random.Range(0,100),
 * which is below 1 only when it gives 0. That is a 1 in 100 chance to play "eyeclose". ismove then
 * blocks further blinks until DelayEye clears it.
 */
using UnityEngine;
using System;
public class MonsterEye : MonoBehaviour {

    
  
    bool ismove;
    private void DelayEye()
    {
        ismove = false;
    }
    void Update () {
        if (GameMainCtrl.GetSingleton().gameRunCtrl.ispause&&!ismove)
        {
            if (UnityEngine.Random.Range(0, 100) < 1)
            {
                ismove = true;
                HOTweenComponent.Play(gameObject, "eyeclose");
            }
        }
	}
}
