/*
 * Scales its object with a two-finger pinch by a fixed step per frame, bounded by minScale and
 * maxScale checked on x only; one finger or the Began phase does nothing.
 */
using UnityEngine;

public class Sample : MonoBehaviour {
	
	Transform thisTrans;
	
	Vector2 t1PrevPos;
	Vector2 t2PrevPos;
	
	float prevTouchDeltaMag;
	float touchDeltaMag;
	float distanceDiff;

	[SerializeField]
	float minScale = 1.0f;
	[SerializeField]
	float maxScale = 5.0f;
	
	float scaleSpeed = 1.0f;
	
	void Start() {
		thisTrans = transform;
	}

	// Update is called once per frame
	void Update () {
		Pinch();
	}
	
	void Pinch() {
		switch(Input.touchCount) {
		case 1 : 
			break;
		case 2 : 
			Touch touch1 = Input.GetTouch(0);
			Touch touch2 = Input.GetTouch(1);
			
			t1PrevPos = touch1.position - touch1.deltaPosition;
			t2PrevPos = touch2.position - touch2.deltaPosition;
			
			prevTouchDeltaMag = (t1PrevPos - t2PrevPos).magnitude;
			touchDeltaMag = (touch1.position - touch2.position).magnitude;
			
			// Positive when the fingers moved closer, which shrinks; negative when they spread,
			// which grows.
			distanceDiff = prevTouchDeltaMag - touchDeltaMag;
			
			if(touch1.phase == TouchPhase.Began && touch2.phase == TouchPhase.Began) {
				
			}
			
			if(touch1.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Moved) {
				// z is 0, so only x and y scale change.
				Vector3 scale = new Vector3(1, 1, 0);
				if(distanceDiff < 0) {
					if(thisTrans.localScale.x < maxScale) {
						// The step is 1 per frame, not scaled by time: from 1 with maxScale 5 the
						// scale goes 2, 3, 4, 5 over four frames, then stops since 5 < 5 is false.
						thisTrans.localScale += scale * scaleSpeed;
					}
						
				}
				else if(distanceDiff > 0) {
					if(thisTrans.localScale.x > minScale) {
						thisTrans.localScale -= scale * scaleSpeed;
					}
						
				}
			}
			
			break;
		}
	}
	
}
