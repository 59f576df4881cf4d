/*
 * Builds the album grid from subfolders of the gallery folder on disk and fills those folders from
 * the App42 album and photo services. Start sets up the response objects, requests the album list
 * and shows what is already saved. AddToDownloads queues each reported photo whose path stays in
 * the gallery folder and that is not yet on disk; CheckIfThereAreNewUpdates then reports nothing
 * new or starts one coroutine that downloads the queue in order, writes each file and rebuilds the
 * grid after the last. Update shows per-file progress while downloading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.gallery;
using System.IO;
using Photo = com.shephertz.app42.paas.sdk.csharp.gallery.Album.Photo;
using FullInspector;

public class PhotoLayoutSetter : BaseBehavior<FullSerializerSerializer> {
	
	private const string GalleryFolder = "/Gallery";
		
	private PhotoResponse _photoCallBack;
	private AlbumResponse _albumCallBack;
	private AlbumService _albumService;
	private PhotoService _photoService;
	
	
	/// <summary>
	/// Key is the photo, value its album name; adding the same Photo object twice throws
	/// ArgumentException.
	/// </summary>
	private Dictionary<Photo, string> FilesToDownload = new Dictionary<Photo, string>();

	
	[SerializeField]
	private Transform _albumsParent;
	
	[SerializeField]
	private GameObject _albumPrefab;
	
	
	/// <summary>
	/// With zero or fewer columns the check in InitializeAlbums never passes and no tile is
	/// created.
	/// </summary>
	[SerializeField]
	private int _albumColumns;
	
	[SerializeField]
	private int _totalAlbums = 5;

	[SerializeField]
	private float _albumTweenDuration = 0.5f;
	
	[SerializeField]
	private int _albumVerticalPadding;
	
	[SerializeField]
	private int _albumHorizontalPadding;
	
	[SerializeField]
	private UILabel _galleryStatusLabel;
	
	[SerializeField]
	private UIPlayTween _uiStatusPlayTweenLabel;
	
	[SerializeField]
	private UIPlayTween _uiStatusPlayTweenSprite;
	
	
	private List<Vector3> tweenPositions = new List<Vector3>();
	private List<GameObject> albums = new List<GameObject>();
	
	private int finishedDownloads;
	private int newUpdatesCount;
	
	private bool _isDownloading;
	
	/// <summary>
	/// One request per started download, in queue order; Update reads it by index.
	/// </summary>
	private List<WWW> DownloadProgressList = new List<WWW>();
	
	
	
	void Start() {
		_albumCallBack = new AlbumResponse(this);
		_photoCallBack = new PhotoResponse(this);
		
		GetAllAlbumsFromServer();
		
		DisplayAlbums();
	}
	
	public void DisplayAlbums() {
		// The tiles already shown are removed, so a rebuild does not stack new tiles over them.
		GalleryPage.Instance.HideAllAlbums();
		GalleryPage.Instance.ShowAllAlbums();
		InitializeAndAnimate();
		// Gives GalleryPage the rebuild routine so it can lay the grid out again later.
		GalleryPage.Instance.SetAlbumInit(InitializeAndAnimate);
	}
	
	
	private void InitializeAlbums() {
		int column = 0;
		int row = 0;
		
		// Each call lists the gallery folder on disk again.
		for(int i = 0; i < GallerySubDirectories().Length; ++i) {
			// Column is reset before it reaches _albumColumns, so this only fails when
			// _albumColumns is zero or less. With 3 columns and 5 folders the tiles go to (row 0:
			// columns 0-2) and (row 1: columns 0-1).
			if(column < _albumColumns) {
				GameObject album = NGUITools.AddChild(_albumsParent.gameObject, _albumPrefab);
				album.name = "Row: " + row + " - Column: " + column;
				albums.Add(album);
		
				float width = album.GetComponent<UITexture>().localSize.x;
				float height = album.GetComponent<UITexture>().localSize.y;
		
				// Rows go downward as negative y: a 200×150 tile with horizontal padding 10 and
				// vertical padding 20 at row 1, column 2 lands at (420, -170, 0).
				Vector3 tweenPosition = new Vector3((width + _albumHorizontalPadding) * column, 
													-(height + _albumVerticalPadding) * row, 
													0.0f);
				
				tweenPositions.Add(tweenPosition);
		
				AppAlbum albumScript = album.GetComponent<AppAlbum>();
				albumScript.Initialize(GallerySubDirectories()[i]);
				albumScript.SetAlbumName(SubDirectoryName(GallerySubDirectories()[i]));
				
				column++;
				if(column >= _albumColumns) {
					column = 0;
					row++;
				}
			}
		}	
	}

	private void AnimateAlbumsPosition() {
		for(int i = 0; i < albums.Count; ++i) {
			AppAlbum albumScript = albums[i].GetComponent<AppAlbum>();
			// albums and tweenPositions are parallel, filled together by InitializeAlbums.
			albumScript.TweenAlbumPosition(tweenPositions[i], _albumTweenDuration);
		}
	
		albums.Clear();
		tweenPositions.Clear();
	}
	
	private void InitializeAndAnimate() {
		InitializeAlbums();
		AnimateAlbumsPosition();
	}
	
	public void SetGalleryStatusLabel(string info) {
		_galleryStatusLabel.text = info;
	}
	
	private void PlayTweenStatus(bool dir) {
		// The label starts after 3 s and the sprite after 3.8 s; delays are set before Play so
		// they apply to this run.
		_uiStatusPlayTweenLabel.tweenTarget.GetComponent<TweenScale>().delay = 3f;
		_uiStatusPlayTweenLabel.tweenTarget.GetComponent<TweenAlpha>().delay = 3f;
		_uiStatusPlayTweenLabel.Play(dir);
		
		_uiStatusPlayTweenSprite.tweenTarget.GetComponent<TweenScale>().delay = (3f + 0.8f);
		_uiStatusPlayTweenSprite.tweenTarget.GetComponent<TweenAlpha>().delay = (3f + 0.8f);
		_uiStatusPlayTweenSprite.Play(dir);
	}
	
	/*
	 * Call to get all known album data for an application.
	 */
	private void GetAllAlbumsFromServer() {
		_albumService = App42API.BuildAlbumService();
		SetGalleryStatusLabel("Checking for updates...");
		// The reply is handled by _albumCallBack.
		_albumService.GetAlbums("Sample Owner", _albumCallBack);	
	}
	
	public void GetAllPhotosByAlbumNameFromServer(string albumName) {
		_photoService = App42API.BuildPhotoService();
		_photoService.GetPhotosByAlbumName("Sample Owner", albumName, _photoCallBack);
		
	}
	
	
	
	/*
	 * Downloads the URL from the Photo callback
	 */
	private IEnumerator DownloadURL() {
		// Waits 3 s before the first request.
		yield return new WaitForSeconds(3.0f);
		foreach(var fileToDownload in FilesToDownload) {
			WWW www = new WWW(fileToDownload.Key.url);
			AddToDownloadsList(www);
			// Files are fetched one at a time, in dictionary order.
			yield return www;
			if(www.error != null) {
							
			}
			if(www.isDone) {
				// SaveFile is reached for failed requests too, so it can count them toward
				// completion.
				SaveFile(www, fileToDownload.Key, fileToDownload.Value);
			}
		}
	}
	
	public void AddToDownloads(Photo file, 
								string albumName) {
		// Photos whose path would leave the gallery folder, or that are already saved, are skipped
		// and not counted.
		if(!IsInsideGallery(file, albumName)) return;
		if(IsFileExists(file, albumName)) return;
		
		newUpdatesCount++;
		FilesToDownload.Add(file, albumName);
	}
	
	private void StartDownloading() {
		if(_isDownloading) return;
		
		// Keeps a second coroutine from starting while one runs; SaveFile clears it after the last
		// file.
		_isDownloading = true;
		StartCoroutine(DownloadURL());
		SetGalleryStatusLabel("There are " + newUpdatesCount + " new update(s). Downloading...");
	}
	
	public void CheckIfThereAreNewUpdates() {
		if(newUpdatesCount > 0) {
			StartDownloading();
		}
		else {
			SetGalleryStatusLabel("There are no new updates available at this time...");
			PlayTweenStatus(false);
		}
	}
	
	/*
	 * Saves the downloaded data to the gallery folder
	 */
	private void SaveFile(WWW file, Photo downloadedFile, string albumName) {
		// A failed download writes nothing, so the photo is downloaded again on the next check.
		if(file.error == null) {
			FileStream fileStream = new FileStream(SavePath(downloadedFile, albumName), FileMode.Create, FileAccess.ReadWrite);
			fileStream.Write(file.bytes, 0, file.bytes.Length);
			fileStream.Close();
		}
		
		// Counts finished files, failed ones too. When the last queued file is done, it clears the
		// downloading flag, rebuilds the albums and plays the status tween.
		if(finishedDownloads < FilesToDownload.Count - 1) {
			// With 3 queued files the count goes 0 to 1, then 1 to 2, and the third call sees 2
			// equal to 3 - 1 and finishes.
			finishedDownloads++;
		}
		else {
			_isDownloading = false;
			DisplayAlbums();
			PlayTweenStatus(false);
		}
	}
	
	private bool IsFileExists(Photo file, string albumName) {
		return File.Exists(SavePath(file, albumName));
	}
	
	
	/// <summary>
	/// Builds PathHelper.Path + "/Gallery/" + album + "/" + name + ".jpg", creating both folders as
	/// needed; every photo is saved with the .jpg extension whatever its format.
	/// </summary>
	public string SavePath(Photo file, string albumName) {
		string _main = string.Format("{0}{1}/", PathHelper.Path, GalleryFolder);
		
		if(!Directory.Exists(_main)) {
			Directory.CreateDirectory(_main);	
		}
		
		if(!IsInsideGallery(file, albumName)) {
			throw new System.ArgumentException("Photo path lies outside the gallery folder.");
		}
		
		string _folder = _main + albumName;
		
		if(!Directory.Exists(_folder)) {
			Directory.CreateDirectory(_folder);
		}
		
		string _newPath = _folder + "/" + file.name + ".jpg";
		return _newPath;
	}
	
	/// <summary>
	/// Same path as SavePath but creates nothing; an album or photo name holding ".." or separators
	/// that resolves elsewhere fails here.
	/// </summary>
	private bool IsInsideGallery(Photo file, string albumName) {
		string main = string.Format("{0}{1}/", PathHelper.Path, GalleryFolder);
		string folder = main + albumName;
		string newPath = folder + "/" + file.name + ".jpg";
		return IsUnder(main, folder) && IsUnder(folder, newPath);
	}
	
	private static bool IsUnder(string baseDir, string path) {
		// Appending one separator to both sides stops ".../Gallery2/" from matching root
		// ".../Gallery/"; a path equal to the root passes.
		string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		return full.StartsWith(root, System.StringComparison.Ordinal);
	}
	
	private string[] GallerySubDirectories() {
		string gallery = string.Format("{0}{1}", PathHelper.Path, GalleryFolder);
		// Before the first photo is saved there is no gallery folder, and so no album.
		if(!Directory.Exists(gallery)) return new string[0];
		return Directory.GetDirectories( gallery );	
	}
	
	private string SubDirectoryName(string path) {
		string parentPath = Directory.GetParent(path).ToString();
		// For ".../Gallery/Trip" the parent is ".../Gallery", and skipping its length plus the
		// separator leaves "Trip".
		return path.Substring(parentPath.Length + 1);
	}
	
	
	private void AddToDownloadsList(WWW file) {
		// Contains compares references, so only the same request object is skipped.
		if(DownloadProgressList.Contains(file)) return;
		DownloadProgressList.Add(file);
	}
	
	private float CurrentProgress() {
		var total = 0f;
		for(int i = 0; i < DownloadProgressList.Count; ++i) {
			total += (DownloadProgressList[i].progress * 100);	
		}
		// Averages progress as a percentage; with an empty list 0f / 0 gives NaN.
		return total / DownloadProgressList.Count;
	}
	
	/*
	 * Check for Download progress
	 */
	private void Update() {
		if(_isDownloading) {
			// Counts from 1 for display; each pass overwrites the label, so with 3 downloads
			// started only item 3's line stays on screen for that frame.
			for(int i = 1; i < DownloadProgressList.Count + 1; ++i) {
				SetGalleryStatusLabel("Download Progress of item " + i + " out of " + FilesToDownload.Count + " is " + (DownloadProgressList[i - 1].progress * 100).ToString("00.00") + "%");	
			}
		}
		
	}
	
}
