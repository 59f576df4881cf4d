/*
 * Drags its object with one finger by converting the touch to world space, taking the change since
 * the previous frame, and adding it scaled by _dragSpeed and frame time. On release it tweens back
 * to the origin if any limit marker has passed its threshold.
 */
using UnityEngine;

public class GalleryDragObject : MonoBehaviour {
	
	Transform _myTrans;
	
	[SerializeField]
	float _dragSpeed = 100f;
	
	[SerializeField]
	Transform LeftLimit;

	[SerializeField]
	Transform RightLimit;

	[SerializeField]
	Transform TopLimit;

	[SerializeField]
	Transform BottomLimit;
	
	private Vector3 newParentPos = Vector3.zero;
	/// <summary>
	/// currParentPos holds the last world-space finger movement; prevWorldPos the previous touch
	/// point it was measured from.
	/// </summary>
	Vector3 currParentPos;
	Vector3 prevWorldPos;

	void Start() {
		_myTrans = transform;
	}
	
	void Update() {
		if(Input.touchCount == 1) {
			var touch = Input.GetTouch(0);
			
			// Runs on every phase, including Began, so prevWorldPos keeps following the finger
			// before any move is applied.
			WorldToPoint(touch.position);
			
			if(touch.phase == TouchPhase.Moved) {
				UpdatePosition();
			}
			
			if(touch.phase == TouchPhase.Ended) {
				if(LeftLimit.position.x >= 0.8f || RightLimit.position.x < 0.0f || TopLimit.position.y < 0.0f || BottomLimit.position.y >= 0.8f) {
					// Returns the object to local zero over 0.3 s.
					TweenPosition.Begin(gameObject, 0.3f, Vector3.zero);	
				}
					
			}
			
		}
	}
	
	
	public void WorldToPoint(Vector3 newTouch) {
		// z comes from newParentPos, which starts at zero and UpdatePosition never changes.
		newTouch.z = newParentPos.z;
		Vector3 parentPos = Camera.main.ScreenToWorldPoint(newTouch);
	
		currParentPos.x = parentPos.x - prevWorldPos.x;
		currParentPos.y = parentPos.y - prevWorldPos.y;
	
		prevWorldPos = parentPos;
	}
	
	
	
	public void UpdatePosition() {
		newParentPos = new Vector3(currParentPos.x, currParentPos.y, newParentPos.z);
		
		// A world delta of 0.01 in x with speed 100 and a 0.016 s frame moves the object 0.016 in
		// x.
		_myTrans.position += newParentPos * _dragSpeed * Time.deltaTime;
	}
}
