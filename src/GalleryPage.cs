/*
 * Singleton that switches a gallery between three states: albums, the thumbnails of one album, and
 * a single photo. OnChangePageState does the switch. It fades panels, swaps the title and
 * background, destroys tagged album or thumbnail objects and sets how the thumbnail scroll view
 * moves. Album objects are rebuilt through the callback stored by SetAlbumInit, so that callback
 * must be set before the albums state is entered. Thumbnails register through AddThumbnailPhoto.
 * GoBack steps from photo to thumbnails and from thumbnails to albums.
 */
using UnityEngine;
using System.Collections.Generic;
using CelebrityFramework.BaseClasses;

public class GalleryPage : Singleton<GalleryPage> {
	
	//component fields
	[SerializeField]
	private GameObject _albumsPanel;
	[SerializeField]
	private GameObject _thumbnailPhotosPanel;
	[SerializeField]
	private UIPanel _galleryBackButtonPanel;
	[SerializeField]
	private GameObject _titleHeader;
	[SerializeField]
	private UILabel _albumsPageTitlePanel;
	[SerializeField]
	private UITexture _galleryBG;
	
	
	//scene texture fields
	[SerializeField]
	private Texture2D _albumsBG;
	[SerializeField]
	private Texture2D _thumbnailsBG;
	
	//text fields
	[SerializeField]
	private string[] _galleryTitle;
	
	/// <summary>
	/// When true, switching the thumbnail scroll view to horizontal movement snaps the panel back
	/// to local zero. GoBack sets it, and nothing in this class clears it.
	/// </summary>
	private bool _setScrollViewBackOrigin;
	/// <summary>
	/// Thumbnails registered for the open album. The list is emptied on entering the albums state,
	/// after those objects have been destroyed.
	/// </summary>
	private List<ThumbnailPhoto> _thumbnailPhotosOfCurrentAlbum = new List<ThumbnailPhoto>();
	
	private GalleryPageState _currentPageState = GalleryPageState.AlbumsPage; //just making sure it doesn't throw an error
	private ThumbnailPhoto _currentActivePhoto;
	private AppAlbum _currentActiveAlbum;
	/// <summary>
	/// Invoked with no null check on entering the albums state, so a missing callback throws
	/// NullReferenceException there.
	/// </summary>
	private GalleryAlbumInit _albumInit;
	
	//################################################## DELEGATES
	public delegate void GalleryAlbumInit();

	//################################################## PROTECTED METHODS
	protected GalleryPage() {}

	//################################################## ACCESSOR METHODS
	public bool IsSetScrollViewBackOrigin {
		get { return _setScrollViewBackOrigin; }
		set { _setScrollViewBackOrigin = value; }
	}
	
	public void AddThumbnailPhoto(ThumbnailPhoto newThumbnailPhoto) {
		_thumbnailPhotosOfCurrentAlbum.Add(newThumbnailPhoto);
	}

	public void ClearListOfThumbnailPhotos() {
		_thumbnailPhotosOfCurrentAlbum.Clear();
	}
	
	public GameObject ThumbnailPhotosPanel {
		get { return _thumbnailPhotosPanel; }
	}
	
	public UIScrollView ThumbnailPhotosScrollView {
		// Looked up with GetComponent on every read.
		get { return _thumbnailPhotosPanel.GetComponent<UIScrollView>(); }
	}
	
	public void SetAlbumInit(GalleryAlbumInit initCallback) {
		_albumInit = initCallback;
	}
	
	//################################################## PUBLIC METHODS
	private void GalleryBackButtonState(bool state) {
		if(state) {
			TweenAlpha.Begin(_galleryBackButtonPanel.gameObject, 0.3f, 1);
		} else {
			TweenAlpha.Begin(_galleryBackButtonPanel.gameObject, 0.3f, 0);
		}
	}
	
	public void GoToThumbnails() {
		// Needs SetCurrentActivePhoto to have run first. With no active photo this throws
		// NullReferenceException.
		_currentActivePhoto.BackToThumbnails();
	}
	
	public void GalleryTitleState(bool state) {
		if(state) {
			TweenAlpha.Begin(_titleHeader, 0.3f, 1);
		} else {
			TweenAlpha.Begin(_titleHeader, 0.3f, 0);
		}
	}
	
	public void GoBack() {
		if(_currentPageState == GalleryPageState.PhotoPage) {
			OnChangePageState(GalleryPageState.ThumbnailPhotosPage);
		} else if(_currentPageState == GalleryPageState.ThumbnailPhotosPage) { 
			OnChangePageState(GalleryPageState.AlbumsPage);
			// The flag is set after the state change, so the origin reset applies the next time
			// the thumbnails state switches to horizontal movement.
			_setScrollViewBackOrigin = true;
		}
	}
	
	public void OnChangePageState(GalleryPageState newPageState) {	
		_currentPageState = newPageState;
		
		//album page
		if(_currentPageState == GalleryPageState.AlbumsPage) {
			GalleryPage.Instance.SetAlbumsMovement(UIScrollView.Movement.Vertical);
			
			// _galleryTitle entries 0, 1 and 2 belong to the albums, thumbnails and photo states,
			// so the array needs at least three entries.
			_albumsPageTitlePanel.text = _galleryTitle[0];
			_galleryBG.mainTexture = _albumsBG;
			
			// Album objects destroyed by HideAllAlbums are rebuilt here before the album panel
			// fades in.
			_albumInit();
			
			ShowAllAlbums();
			HideAllThumbnailPhotos(); 
			GalleryBackButtonState(false);
			ClearListOfThumbnailPhotos();
			
			GalleryTitleState(true);
			MenuHider.Instance.ShowMenu();
		
		//thumbnails page
		} else if(_currentPageState == GalleryPageState.ThumbnailPhotosPage) {
			_albumsPageTitlePanel.text = _galleryTitle[1];
			_galleryBG.mainTexture = _thumbnailsBG;
		
			// Reactivates every thumbnail registered for the album before the panel fades in.
			ShowOtherThumbnailPhotosOfCurrentAlbum();
			ShowAllThumbnailPhotos();
			HideAllAlbums();
			GalleryBackButtonState(true);
			
			GalleryTitleState(true);
			// Movement is set after the panel is shown. With _setScrollViewBackOrigin set, this also
			// moves the panel back to zero.
			GalleryPage.Instance.SetAlbumsMovement(UIScrollView.Movement.Horizontal);
			MenuHider.Instance.HideMenu();
		
		//photo page
		} else if(_currentPageState == GalleryPageState.PhotoPage) {
			// Custom movement with a zero vector, set in SetAlbumsMovement, stops dragging while
			// one photo is shown.
			GalleryPage.Instance.SetAlbumsMovement(UIScrollView.Movement.Custom);
			
			_albumsPageTitlePanel.text = _galleryTitle[2];
			
			GalleryBackButtonState(false);
			
			GalleryTitleState(false);
		}
	}
	
	public void ShowAllAlbums() {
		TweenAlpha.Begin(_albumsPanel, 0.3f, 1);
	}
	
	public void HideAllAlbums() {
		TweenAlpha.Begin(_albumsPanel, 0.3f, 0);
		// Every object tagged Album in the scene is destroyed, not only children of the album
		// panel. Unity performs the destruction at the end of the frame.
		GameObject[] allAlbums = GameObject.FindGameObjectsWithTag("Album");
		
		foreach(GameObject album in allAlbums) {
			Destroy(album);
		}
	}
	
	private void ShowAllThumbnailPhotos() {
		TweenAlpha.Begin(_thumbnailPhotosPanel, 0.3f, 1);
	}
	
	public void HideAllThumbnailPhotos() {
		TweenAlpha.Begin(_thumbnailPhotosPanel, 0.3f, 0);
		GameObject[] allThumbnailPhotos = GameObject.FindGameObjectsWithTag("ThumbnailPhoto");
		
		foreach(GameObject thumbnailPhoto in allThumbnailPhotos) {
			if(thumbnailPhoto != null)
				Destroy(thumbnailPhoto);
		}
	}
	
	public void SetAlbumsMovement(UIScrollView.Movement newMovement) {
		UIScrollView thumbnailPhotosViewer = _thumbnailPhotosPanel.GetComponent<UIScrollView>();
		
		thumbnailPhotosViewer.movement = newMovement;
		
		if(thumbnailPhotosViewer.movement == UIScrollView.Movement.Custom) {
			// A zero custom movement vector means a drag moves the content on neither axis.
			thumbnailPhotosViewer.customMovement = new Vector2(0,0);
		} else if(thumbnailPhotosViewer.movement == UIScrollView.Movement.Horizontal) {
			// Example: GoBack from thumbnails sets the flag, so when an album is opened again its
			// thumbnails start at the origin instead of the old scroll offset.
			if(_setScrollViewBackOrigin)
				_thumbnailPhotosPanel.transform.localPosition = Vector3.zero;
		}
	}
	
	public void SetCurrentActivePhoto(ThumbnailPhoto newThumbnailPhoto) {
		_currentActivePhoto = newThumbnailPhoto;
	
	}
	
	private void HideOtherThumbnailPhotosOfCurrentAlbum() {
		//lazy method: if not equal to current active thumbnail, hideaway all at opening
		foreach(ThumbnailPhoto thumbnailPhoto in _thumbnailPhotosOfCurrentAlbum) {
			// Leaves only the enlarged photo active.
			if(thumbnailPhoto.IsCurrentlyEnlarged == false)
				thumbnailPhoto.gameObject.SetActive(false);
		}
	}
	
	private void ShowOtherThumbnailPhotosOfCurrentAlbum() {
		foreach(ThumbnailPhoto thumbnailPhoto in _thumbnailPhotosOfCurrentAlbum) {
			thumbnailPhoto.gameObject.SetActive(true);
		}
	}
	
	
}
