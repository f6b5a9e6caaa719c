/*
 * Moves four objects to their local origins as one flow, with starts staggered at 0, 0.1, 0.15 and
 * 0.2 s, so with time 0.5 the whole flow lasts 0.7 s. Show plays the flow forward and runs its
 * callback on completion, and Hide plays it backwards. A request made during playback is stored in
 * willShow or willHide and started by the completion handler. A Show that arrives while a callback
 * is pending is dropped.
 */
using UnityEngine;
using System;

public class Cloud : MonoBehaviour {
	public float time = 0.5f;
	public GameObject leftTopTween;
	public GameObject leftBottomTween;
	public GameObject rightTopTween;
	public GameObject rightBottomTween;
	
	private bool isInit = true;
	private Action callBack;
	private bool isPlaying = false;
	private bool willShow;
	private bool willHide;
	private GoTweenFlow tweenChain;
	private GoTweenConfig config;

	public void Awake(){
		config = new GoTweenConfig ()
			.localPosition (Vector3.zero)
			.setIterations (1);
		tweenChain = new GoTweenFlow (new GoTweenCollectionConfig ().setIterations (1));
		tweenChain.insert(0,new GoTween(leftTopTween.transform,time,config));
		tweenChain.insert(0.1f,new GoTween(leftBottomTween.transform,time,config));
		tweenChain.insert(0.15f,new GoTween(rightTopTween.transform,time,config));
		tweenChain.insert(0.2f,new GoTween(rightBottomTween.transform,time,config));
		tweenChain.setOnCompleteHandler (onCompleteHandler);
		tweenChain.pause ();
	}

	public void Show(Action callBack){
		if (this.callBack != null)
			return;
		isInit = false;
		this.callBack = callBack;
		if (isPlaying) {
			willShow = true;
		} else {
			willShow = false;
			isPlaying = true;
			tweenChain.playForward ();
		}
	}

	public void Hide(){
		// Hide before the first Show does nothing, because the flow has not played forward yet.
		if (isInit) {
			return;
		}
		// Clearing the callback here means a Show still playing completes without calling it, then
		// reverses through willHide.
		callBack = null;
		if (isPlaying) {
			willHide = true;
		} else {
			willHide = false;
			isPlaying = true;
			tweenChain.playBackwards ();
		}
	}

	private void onCompleteHandler(AbstractGoTween tween){
		isPlaying = false;
		if (tween.isReversed) {
			if(willShow){
				willShow = false;
				isPlaying = true;
				tween.playForward ();
			}
		} else {
			if (callBack != null) {
				callBack ();
				callBack = null;
			}
			if(willHide){
				willHide = false;
				isPlaying = true;
				tween.playBackwards();
			}
		}
	}
}
