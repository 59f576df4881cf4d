/*
 * Holds one gallery photo tile: Initialize sets its texture, records widget width and depth, and
 * marks it ready. A double tap toggles zoom: zooming in enables dragging, reparents the tile under
 * the tagged preview object, names it the active photo on GalleryPage and tweens it to twice its
 * size; zooming out undoes each step and returns it to the slot given by SetDefaultPosition.
 * Update keeps its drag-scroll link pointed at the gallery's thumbnail scroll view.
 */
using UnityEngine;
using CelebrityFramework.BaseClasses;

public class ThumbnailPhoto : MonoBehaviour {
	
	private UITexture _photoTexture;
	
	[SerializeField]
	private bool _isCurrentlyEnlarged = false;
	
	private UIWidget _thisWidget;
	private int _defaultWidth;
    private int _defaultDepth;
	
	/// <summary>
	/// Public so PinchToZoom can tween the photo back to its slot.
	/// </summary>
	public Vector3 _defaultPosition;
	private Texture2D _defaultImage;
	
	private Vector2 _doubleTapPosition = Vector2.zero;
	private Vector3 _doubleClickPosition = Vector3.zero;
	
	private bool _doubleTapped = false;
	
	public bool DoubleTapped {
		get {
			return _doubleTapped;
		}
	}
	
	public bool IsCurrentlyEnlarged {
		get {
			return _isCurrentlyEnlarged;
		}
	}
	
	public Vector2 DoubleTapPosition {
		get {
			return _doubleTapPosition;
		}
	}
	
	public Vector3 DoubleClickPosition {
		get {
			return _doubleClickPosition;
		}
	}
	
	[SerializeField]
	private GalleryDragObject _drag;
	
	[SerializeField]
	private PinchToZoom _pinch;
	/// <summary>
	/// Saved by TweenPhotoTransform before reparenting and restored by TweenPhotoTransformBack; it
	/// stays null until ZoomIn has run.
	/// </summary>
	private Transform thumbnailPhotosParent;
	
	private bool _isCurrentlyZoomedIn = false;
	public bool IsCurrentlyZoomedIn {
		get {
			return _isCurrentlyZoomedIn;
		}
	}
	
	private UIDragScrollView dragScrollView;
	private bool _hasInitialized;
	
	public void Initialize(Texture2D photoImage) {
		_photoTexture = GetComponent<UITexture>();
		_defaultImage = photoImage;
		_photoTexture.mainTexture = photoImage;
		
		_thisWidget = GetComponent<UIWidget>();
		_defaultWidth = _thisWidget.width;
        _defaultDepth = _thisWidget.depth;
        // Width and depth are recorded before MakePixelPerfect resizes the widget to its texture.
        _thisWidget.MakePixelPerfect();
		
		dragScrollView = GetComponent<UIDragScrollView>();
		
		_hasInitialized = true;
	}
	
	void Update() {
		// Before Initialize, dragScrollView is unset, so Update returns here.
		if(!_hasInitialized) return;
		
		if(dragScrollView.scrollView != null) return;
		
		Debug.Log("dragScrollView.scrollView is null, assigning new one....");
		// Reassigns only while the link is missing, each frame that it is.
		dragScrollView.scrollView = GalleryPage.Instance.ThumbnailPhotosScrollView;
	}
	
	public void SetDefaultPosition(Vector3 defaultPosition) {
		_defaultPosition = defaultPosition;
	}
	
	public void TweenPhotoPosition(Vector3 position, float tweenDuration) {
		TweenPosition.Begin(gameObject, tweenDuration, position);
	}
	
	
	public void HideMenuButtonsOnPressIfEnlarged() {
		if(!_isCurrentlyEnlarged) return;
	}
	
	public void EnlargeThumb() {
	}
	
	public void BackToThumbnails() {
		_isCurrentlyEnlarged = false;
		
		GalleryPage.Instance.OnChangePageState(GalleryPageState.ThumbnailPhotosPage);
		GalleryPage.Instance.SetCurrentActivePhoto(null);
		GalleryPage.Instance.IsSetScrollViewBackOrigin = false;
	}
	
	/*
     * Zooms in on the first double tap and back out on the next one.
     */
    public void OnDoubleTap()
    {
		if(!_isCurrentlyZoomedIn) {
			Touch touch = Input.GetTouch(0);
			_doubleTapPosition = touch.position;
			ZoomIn(_doubleTapPosition);
			
			_isCurrentlyZoomedIn = true;
		}
		else {
			ZoomOut();
			_isCurrentlyZoomedIn = false;
		}
		
    }
	
	public void ZoomIn(Vector3 position) {
		_drag.enabled = true;
		TweenPhotoTransform();
		GalleryPage.Instance.OnChangePageState(GalleryPageState.PhotoPage);
		GalleryPage.Instance.SetAlbumsMovement(UIScrollView.Movement.Custom);
		GalleryPage.Instance.SetCurrentActivePhoto(this);
		
		// Uses NGUI's last touch rather than the position argument; the negated parent-space point
		// moves the tapped spot toward the panel origin.
		Vector2 offset = -NGUIMath.ScreenToParentPixels(new Vector2(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y), GalleryPage.Instance.ThumbnailPhotosPanel.transform);
					
		TweenPosition.Begin(gameObject, 0.3f, new Vector3(offset.x, offset.y, 0.0f));
		// Doubles x and y over 0.3 s; z scale becomes 0.
		TweenScale.Begin(gameObject, 0.3f, new Vector3(2.0f, 2.0f, 0.0f));
	}
	
	public void ZoomOut() {
		_drag.enabled = false;
		TweenPhotoTransformBack();
		// Also clears the enlarged flag and the active photo on GalleryPage.
		BackToThumbnails();
	}
	
	private void TweenPhotoTransform() {
		Transform parent = GameObject.FindGameObjectWithTag("ThumbnailPhotoPreview").transform;
		thumbnailPhotosParent = transform.parent;
		transform.parent = parent;
	}
	
	private void TweenPhotoTransformBack() {
		// Restores the parent saved in TweenPhotoTransform, then tweens back to the default slot
		// and unit scale.
		GalleryPage.Instance.IsSetScrollViewBackOrigin = false;
		transform.parent = thumbnailPhotosParent;
		TweenPosition.Begin(gameObject, 0.3f, _defaultPosition);
		TweenScale.Begin(gameObject, 0.5f, new Vector3(1.0f, 1.0f, 0.0f));
	}
	
	
}
