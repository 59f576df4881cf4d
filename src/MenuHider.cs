using System.Collections.Generic;
using UnityEngine;
using CelebrityFramework.BaseClasses;

public class MenuHider : Singleton<MenuHider> {
	
	//################################################## PRIVATE CONSTS
	private const bool HIDE = true; 
	private const bool SHOW = false;
	private const int ARRAY_OFFSET = 1;
	
	//################################################## PRIVATE FIELDS
	[SerializeField]
	private GameObject[] _menuComponents;
	
	private bool menuState; //The menu hide/show state of the program (uses HIDE / SHOW)
	private EventDelegate tweenListener;
	
	//################################################## DELEGATES


	//################################################## PROTECTED METHODS
	protected MenuHider() {}
	
	
	//################################################## PUBLIC METHODS
	public event OnFinishedHiding onFinishedHiding;
	public event OnFinishedShowing onFinishedShowing;
	public event OnStartedHiding onStartedHiding;
	public event OnStartedShowing onStartedShowing;

	public void HideMenu() {
		//  play a pre-programmed PlayTween for all the gameobjects passed on the 'components' array, then hide/desctivate the menu
		
		if(onStartedHiding != null)
			onStartedHiding();
		
		// Only the last component in the array gets the finish listener, so the finished event
		// fires once, when that component's tween ends. An empty array registers no listener and
		// never raises a finished event.
		int targetArrayIndex = _menuComponents.Length-ARRAY_OFFSET;
		for(int i=0; i<_menuComponents.Length; i++) {
			UIPlayTween uiPT = NGUITools.AddMissingComponent<UIPlayTween>(_menuComponents[i]);
			
			if(i == targetArrayIndex) {
				tweenListener = new EventDelegate(this, "TweenListener");
				// Binds the tween argument of TweenListener to this UIPlayTween, so the listener
				// can remove itself from the same component later.
				tweenListener.parameters[0] = new EventDelegate.Parameter(uiPT, "tween"); //IMPORTANT, THIS IS TO PASS:  onFinishedPlayTween(UIPlayTween tween)  use "mTweens.Count > 0 ? mTweens[0] : null" instead of "this" if issues are encountered
				uiPT.onFinished.Add(tweenListener);
				
				// The state is set before Play so TweenListener reads the right direction when the
				// tween finishes.
				menuState = HIDE;
			}
			
			uiPT.Play(HIDE);
		}
	}

	public void ShowMenu() {
		//  play a pre-programmed PlayTween for all the gameobjects passed on the 'components' array, then show/activate the menu (also twin method of HideMenu())

		if(onStartedShowing != null)
			onStartedShowing();
		
		// This mirrors HideMenu: the last component's tween decides when onFinishedShowing fires.
		int targetArrayIndex = _menuComponents.Length-ARRAY_OFFSET;
		for(int i=0; i<_menuComponents.Length; i++) {
			UIPlayTween uiPT = NGUITools.AddMissingComponent<UIPlayTween>(_menuComponents[i]);
			
			if(i == targetArrayIndex) {
				tweenListener = new EventDelegate(this, "TweenListener");
				tweenListener.parameters[0] = new EventDelegate.Parameter(uiPT, "tween"); //IMPORTANT, THIS IS TO PASS:  onFinishedPlayTween(UIPlayTween tween)  use "mTweens.Count > 0 ? mTweens[0] : null" instead of "this" if issues are encountered
				uiPT.onFinished.Add(tweenListener);
				
				menuState = SHOW;
			}
			
			uiPT.Play(SHOW);
		}
	}

	//################################################## PRIVATE METHODS
	private void TweenListener(UIPlayTween tween) {
		if(menuState == SHOW) {
			Debug.Log("showing");
			if(onFinishedShowing != null)
				onFinishedShowing();
		} else if(menuState == HIDE) {
			Debug.Log("hiding");
			if(onFinishedHiding != null)
				onFinishedHiding();
		}
		
		// Without this removal, listeners from earlier calls would pile up on the same UIPlayTween
		// and fire again on every later tween.
		tween.onFinished.Remove(tweenListener);
	}
		
}
