/*
 * A two-finger pinch scales the photo: spreading grows it toward _maxScale, moves it under the
 * tagged preview parent and turns on dragging; pinching shrinks it toward _minScale. When both
 * fingers end, or both cancel, at or below minimum scale, it tweens back to the thumbnail's
 * default position, turns dragging off, and restores the thumbnail parent and page state.
 */
using UnityEngine;
using CelebrityFramework.BaseClasses;

public class PinchToZoom : MonoBehaviour {
	
	private Transform _myTrans;
	private Transform _thumbnailPhotosParent;
	
	private float _minScale = 1.0f;
	
	private float _maxScale = 3.0f;
	
	[SerializeField]
	private GalleryDragObject _dragWhileZoom;
	
	[SerializeField]
	private ThumbnailPhoto _thumbScript;
	
	private Vector3 _origScale;
	
	void Start() {
		_myTrans = transform;
		// The thumbnails' parent is kept apart from _myTrans, which Update scales, so the photo can
		// return to its slot.
		_thumbnailPhotosParent = transform.parent;
		_origScale = _myTrans.localScale;
	}
	void Update () {
		if(Input.touchCount == 2) {
			Touch t1 = Input.GetTouch(0);
			Touch t2 = Input.GetTouch(1);
			
			Vector2 t1PrevPos = t1.position - t1.deltaPosition;
			Vector2 t2PrevPos = t2.position - t2.deltaPosition;
			
			
			float prevTouchDeltaMag = (t1PrevPos - t2PrevPos).magnitude;
			float touchDeltaMag = (t1.position - t2.position).magnitude;
			
			// Positive when the fingers moved closer since last frame, negative when apart: 300
			// apart before and 320 now gives -20, which grows the photo.
			float distanceDiff = prevTouchDeltaMag - touchDeltaMag;
			
			// The z component is the object's position z, so z scale changes by that amount times
			// the rate.
			Vector3 scale = new Vector3(1.0f, 1.0f, _myTrans.position.z);
			int scaleModifier = 5;
			
			if(t1.phase == TouchPhase.Moved && t2.phase == TouchPhase.Moved) {
				GalleryPage.Instance.OnChangePageState(GalleryPageState.PhotoPage);
				
				if(distanceDiff < 0.0f) {
					if(_myTrans.localScale.x < _maxScale) {
						if(_myTrans.localScale.y < _maxScale) {
							_dragWhileZoom.enabled = true;
							// Grows x and y by 5 × deltaTime per frame, about 0.083 at 60 fps; the
							// limit is checked before adding, so one step can pass _maxScale.
							_myTrans.localScale += scale * scaleModifier * Time.deltaTime;
							// Reparents on every growing frame, not only the first.
							TweenPhotoTransform();
						}
					}
						
				}
				else if(distanceDiff > 0.0f) {
					if(_myTrans.localScale.x > _minScale) {
						if(_myTrans.localScale.y > _minScale) {
							_myTrans.localScale -= scale * scaleModifier * Time.deltaTime;
						}
						
					}
						
				}
			}
			
			if( (t1.phase == TouchPhase.Ended && t2.phase == TouchPhase.Ended) ||
				(t1.phase == TouchPhase.Canceled && t2.phase == TouchPhase.Canceled) ) {
				// A photo still larger than minimum stays zoomed after release.
				if(_myTrans.localScale.x <= _minScale) {
					TweenPosition.Begin(gameObject, 0.3f, _thumbScript._defaultPosition);
					_dragWhileZoom.enabled = false;
					GalleryPage.Instance.OnChangePageState(GalleryPageState.ThumbnailPhotosPage);
					GalleryPage.Instance.IsSetScrollViewBackOrigin = false;
					TweenPhotoTransformBack();
				}
			}	
		}
	}
	
	public void TweenPhotoTransform() {
		Transform parent = GameObject.FindGameObjectWithTag("ThumbnailPhotoPreview").transform;
		transform.parent = parent;
	}
	
	private void TweenPhotoTransformBack() {
		transform.parent = _thumbnailPhotosParent;
	}

}
