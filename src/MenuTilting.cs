/*
 * On devices with an accelerometer, tilting past the sensitivity threshold moves the bound scroll
 * bar every frame. A positive x reading moves it toward 1 and a negative reading toward 0, at
 * moveSpeed per second.
 */
using UnityEngine;

public class MenuTilting : MonoBehaviour {

	//################################################## PRIVATE CONSTS
	private const float NORMALIZED_MAX = 1.0f;
	private const float NORMALIZED_MIN = 0.0f;
	private const float STOP = 0.0f;

	//################################################## PRIVATE FIELDS
	[SerializeField]
	private UIScrollBar scrollBar;

	[SerializeField, Range(0f, 1f)] 
	private float sensitivity = 0.5f;

	[SerializeField, Range(0f, 1f)] 
	private float moveSpeed = 0.1f;

	//################################################## PUBLIC METHODS
	void Update () {
		if(SystemInfo.supportsAccelerometer) {
			UpdateToolBar(Input.acceleration.x);
		}
	}

	//################################################## PRIVATE METHODS
	private void UpdateToolBar(float accelValue) {
		// With sensitivity 0.5, readings between -0.5 and 0.5 leave the bar where it is.
		if(Mathf.Abs (accelValue) >= sensitivity) {
			if(accelValue >= STOP && scrollBar.value < NORMALIZED_MAX) {
				// Scaled by frame time, so with moveSpeed 0.1 the bar moves about 0.1 per second,
				// or ten seconds across its full range.
				scrollBar.value += moveSpeed * Time.deltaTime;
			} else if(accelValue < STOP && scrollBar.value > NORMALIZED_MIN) {
				scrollBar.value -= moveSpeed * Time.deltaTime;
			}
		}
	}
}
