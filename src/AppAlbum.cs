/*
 * Each album tile loads the JPG and PNG files in one folder through WWW requests. It shows the
 * first loaded photo, or a pregenerated texture for an empty folder, as its resting face, and
 * cross-fades to an active texture when its NGUI toggle is switched on. Initialize must run before
 * the press and toggle handlers, because it sets _thisUITexture and _thumbnailParent. Pressing the
 * active album builds one thumbnail per photo in a single row under the tagged parent, tweens them
 * into place, and switches the gallery page to the thumbnail state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CelebrityFramework.BaseClasses;

public class AppAlbum : MonoBehaviour {
	
	[System.Serializable]
	private enum AnimationStyle {
		RotateAndChange,
		FadeAndChange,
	}
	
	/// <summary>
	/// Guards Initialize so the folder is scanned once; HasBeenInitialized exposes it.
	/// </summary>
	private bool _initialized;
	/// <summary>
	/// Set on the first activation; AnimateBack does nothing until then, so a toggle reporting
	/// false before any activation causes no fade.
	/// </summary>
	private bool _hasBeenPressedAlready;
	
	private bool _isActive;
	private UITexture _thisUITexture;
	
	
	[SerializeField]
	private AnimationStyle _animationStyle = AnimationStyle.FadeAndChange;
	
	[SerializeField]	
	private Texture2D _activeTexture;
	/// <summary>
	/// Not serialized: SetActiveStateTexture fills it with the first photo or the pregenerated
	/// texture.
	/// </summary>
	private Texture2D _inactiveTexture;
	[SerializeField]
	private Texture2D _pregeneratedTexture;
	
	[SerializeField]
	private float _fadeDuration = 0.3f;
	
	private GameObject _thumbnailParent;
	[SerializeField]
	private float _photoTweenDuration = 0.5f;
	
	[SerializeField]
	private GameObject _thumbnailPhotoPrefab;
	
	private List<Texture2D> Photos = new List<Texture2D>();
	/// <summary>
	/// One request per image file, in Directory.GetFiles order; index 0 supplies the resting
	/// texture.
	/// </summary>
	private List<WWW> AlbumPhotos = new List<WWW>();
	[SerializeField]
	private int _photoHorizontalPadding;
	
	[SerializeField]
	private UILabel _nameLabel;
	[SerializeField]
	private UILabel _nameLabel2;
	
	private int PhotosCount {
		get {
			return Photos.Count;
		}
	}

	private int AlbumPhotosCount {
		get {
			return AlbumPhotos.Count;
		}
	}

	public bool HasBeenInitialized {
		get {
			return _initialized;
		}
	}
	
	/// <summary>
	/// Parallel to photoObjects: entry i of one belongs with entry i of the other, and both are
	/// emptied after AnimatePhotosPosition.
	/// </summary>
	private List<Vector3> tweenPositions = new List<Vector3>();
	private List<ThumbnailPhoto> photoObjects = new List<ThumbnailPhoto>();
	
	/// <summary>
	/// Returns the live list, which is empty again once AnimatePhotosPosition has run.
	/// </summary>
	public List<ThumbnailPhoto> ThumbnailPhotos {
		get {
			return photoObjects;
		}
	}
	
	public void SetAlbumName(string name) {
		// For "My_Trip" the first label reads "Press again to open My_Trip" and the second reads
		// "My Trip"; underscores are replaced only on the second label.
		_nameLabel.text = "Press again to open " + name;
		string newName = name;
		if(name.Contains("_")) {
			newName = name.Replace('_', ' ');	
		}
		_nameLabel2.text = newName;
	}
	
	public void Initialize(string path) {
		// A second call returns at once, so the same folder is not loaded twice.
		if(_initialized) return;
		
		_initialized = true;
		
		string[] directory = Directory.GetFiles(path);
		foreach(string file in directory) {
			var mimeType = MimeType.GetMIMEType(Path.GetFileName(file));
			if(mimeType == MimeType.MIMETypesDictionary["jpg"] || mimeType == MimeType.MIMETypesDictionary["png"]) {
				var photoToAdd = new WWW("file://" + file);
				AlbumPhotos.Add(photoToAdd);
			}	
		}
		
		
		// Must be set before the coroutine starts: with an empty folder the coroutine writes to
		// _thisUITexture without yielding.
		_thisUITexture = GetComponent<UITexture>();
		StartCoroutine(SetActiveStateTexture());
		_thumbnailParent = GameObject.FindGameObjectWithTag("ThumbnailPhotosParent");
	}
	
	/// <summary>
	/// The first photo found becomes the resting texture once its file has loaded. An empty folder
	/// falls back to _pregeneratedTexture.
	/// </summary>
	private IEnumerator SetActiveStateTexture() {
		if(AlbumPhotosCount > 0) {
			// Yielding the WWW suspends until that file has finished loading.
			yield return AlbumPhotos[0];
			_inactiveTexture = AlbumPhotos[0].texture;
			_thisUITexture.mainTexture = AlbumPhotos[0].texture;
		}
		else {
			_inactiveTexture = _pregeneratedTexture;
			_thisUITexture.mainTexture = _pregeneratedTexture;
		}
	}
	

	
	public void TweenAlbumPosition(Vector3 newPosition, float duration) {
		TweenPosition.Begin(gameObject, duration, newPosition);
		// Hides the "press again" label while the tile moves.
		TweenAlpha.Begin(_nameLabel.gameObject, _fadeDuration, 0f);
	}
	
	
	public void OnActiveAlbumPressed() {
		// Order matters: InitializePhotos fills the position and thumbnail lists that
		// AnimatePhotosPosition consumes and then clears.
		InitializePhotos();
		AnimatePhotosPosition();
		GalleryPage.Instance.SetAlbumsMovement(UIScrollView.Movement.Horizontal);
		GalleryPage.Instance.IsSetScrollViewBackOrigin = true;
		GalleryPage.Instance.OnChangePageState(GalleryPageState.ThumbnailPhotosPage);
	}
	

	private void InitializePhotos() {
	
		int column = 0;
	
		for(int i = 0; i < AlbumPhotosCount; ++i) {
			GameObject thumb = NGUITools.AddChild(_thumbnailParent, _thumbnailPhotoPrefab);
			thumb.name = " Column-" + column;
		
			float width = thumb.GetComponent<UITexture>().localSize.x;
			float height = thumb.GetComponent<UITexture>().localSize.y;
		
			// With a 200-wide thumbnail and padding 10, columns 0, 1 and 2 land at x 0, 210 and
			// 420; every thumbnail stays at y 0.
			Vector3 tweenPosition = new Vector3( (width + _photoHorizontalPadding) * column,
													0.0f,
													0.0f);
			
			tweenPositions.Add(tweenPosition);
			
			ThumbnailPhoto thumbScr = thumb.GetComponent<ThumbnailPhoto>();
			thumbScr.Initialize(AlbumPhotos[i].texture);
			thumbScr.SetDefaultPosition(tweenPosition);
			photoObjects.Add(thumbScr);
			// Each thumbnail is also registered with the gallery page, which keeps it after this
			// album's lists are cleared.
			GalleryPage.Instance.AddThumbnailPhoto(thumbScr);

			column++;
		}
	
	}
	
	
	private void AnimatePhotosPosition() {
		for(int i = 0; i < photoObjects.Count; ++i) {
			ThumbnailPhoto thumbScr = photoObjects[i].GetComponent<ThumbnailPhoto>();
			thumbScr.TweenPhotoPosition(tweenPositions[i], _photoTweenDuration);
		}
	
		// Clearing lets the next press rebuild both lists from scratch.
		tweenPositions.Clear();
		photoObjects.Clear();
	
	}
	
	
	
	public void ToggleAlbum() {
		// UIToggle.current names the toggle whose change is being reported, so this is meant to
		// run as that toggle's change callback.
		UIToggle toggler = UIToggle.current;
		if(toggler.value == false) {
			AnimateBack();
		}
		else {
			AnimateActive();
		}
	}
	
	private void AnimateActive() {
		if(!_hasBeenPressedAlready) {
			_hasBeenPressedAlready = true;
		}
		
		// Only FadeAndChange animates; with the other style neither texture nor label changes.
		if(_animationStyle == AnimationStyle.FadeAndChange) {
			BeginTweening(_activeTexture, true);
			TweenAlpha.Begin(_nameLabel.gameObject, _fadeDuration, 1f);
		}
	}
	
	private void AnimateBack(){
		if(!_hasBeenPressedAlready) return;
		
		if(_animationStyle == AnimationStyle.FadeAndChange) {
			BeginTweening(_inactiveTexture, false);	
			TweenAlpha.Begin(_nameLabel.gameObject, _fadeDuration, 0f);
		}
	}
	
	/// <summary>
	/// Fades the tile out, waits the fade time, swaps the texture, then fades back in: with 0.3 s
	/// the change takes 0.6 s. _isActive is set as the fade-in starts.
	/// </summary>
	IEnumerator _BeginTweening(Texture2D textureToUse, bool newVal) {
		TweenAlpha.Begin(_thisUITexture.gameObject, _fadeDuration, 0f);
		yield return new WaitForSeconds(_fadeDuration);
		_thisUITexture.mainTexture = textureToUse;
		TweenAlpha.Begin(_thisUITexture.gameObject, _fadeDuration, 1f);
		_isActive = newVal;
	}
	
	private void BeginTweening(Texture2D textureToUse, bool newVal) {
		StartCoroutine(_BeginTweening(textureToUse, newVal));
	}
	
}
