/*
 * Drives a UISprite as a radial 360-degree fill that starts empty on Awake; SetPercent clamps, so
 * 1.4 fills fully.
 */
using UnityEngine;

public class CircleProgress : MonoBehaviour {
	
	public UISprite circle;

	public void Awake(){
		circle.type = UIBasicSprite.Type.Filled;
		circle.flip = UIBasicSprite.Flip.Nothing;
		circle.fillDirection = UIBasicSprite.FillDirection.Radial360;
		circle.invert = true;
		SetPercent (0f);
	}

	public void SetPercent(float percent){
		circle.fillAmount = Mathf.Clamp01 (percent);
	}
}
