/*
 * Runs a videos screen with a selection view, a YouTube view and a local view, and tracks which
 * one is open in _currentPage. Opening the local view the first time asks the App42 upload service
 * for all files through callBack. CreateNewButton adds buttons and UpdateLocalVideosGridView lays
 * them out. DownloadFile fetches a video with WWW, saves it as an .mp4 under the Videos folder,
 * and registers the request with its button so Update can report progress and completion.
 * PlayVideo plays a saved file full screen in landscape, then restores portrait.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using CelebrityFramework.BaseClasses;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.upload;
using static CelebrityFramework.BaseClasses.Rss;

public class VideoManager : MonoBehaviour {

	UploadService uploadService;
	/// <summary>
	/// Created once and reused for every GetAllFiles request.
	/// </summary>
	UploadResponse callBack = new UploadResponse ();

	public enum PageState
	{
		Youtube,
		Local,
		None
	}
	[SerializeField]
	GameObject _backButton;
	
	[SerializeField]
	GameObject _videosPageSelection;
	
	[SerializeField]
	GameObject _youtubeVideos;

	[SerializeField]
	GameObject _localVideos;

	[SerializeField]
	GameObject _localVideoButtonPrefab;
	
	[SerializeField]
	UITable _localVideoButtonsTable;
	
	/// <summary>
	/// _isGettingFiles is set when the request is sent; _isDoneGettingAllFiles is set by
	/// UpdateLocalVideosGridView.
	/// </summary>
	bool _isDoneGettingAllFiles;
	bool _isGettingFiles;

	PageState _currentPage = PageState.None;

	/// <summary>
	/// Assigned in Start, so Singleton returns null until this component has started.
	/// </summary>
	static VideoManager _singleton;

	/// <summary>
	/// Kept index-aligned with videoButtons: entry i in each list belongs to the same download.
	/// </summary>
	List<WWW> videoURLs = new List<WWW>();
	
	List<VideoButton> videoButtons = new List<VideoButton>();

	const string VideosFolder = "/Videos";
	
	public static VideoManager Singleton {
		get {
			return _singleton;
		}
	}

	public PageState CurrentPage {
		get {
			return _currentPage;
		}
	}

	// Use this for initialization
	void Start () {
		_singleton = this;
	}

	/// <summary>
	/// Used to give each created button a distinct name, such as localVideo1 and then localVideo2.
	/// </summary>
	int _buttonCount = 0;
	public void CreateNewButton(Upload.File file)
	{
		_buttonCount++;
		GameObject newButton = NGUITools.AddChild(_localVideoButtonsTable.gameObject, _localVideoButtonPrefab);
		newButton.transform.parent = _localVideoButtonsTable.transform;
		newButton.name = "localVideo"+_buttonCount;

		// The button component may sit on a child of the prefab, hence GetComponentInChildren.
		VideoButton vidButton = newButton.GetComponentInChildren<VideoButton>();
		vidButton.Initialize(file);
	}

	public void UpdateLocalVideosGridView()
	{

		_localVideoButtonsTable.Reposition();
		_localVideoButtonsTable.repositionNow = true;
		
		NGUITools.MakePixelPerfect(_localVideoButtonsTable.transform);
		// Marks the file list complete so GoToLocalVideosPage does not request it again.
		_isDoneGettingAllFiles = true;


	}

	public void GoToYoutubePage()
	{
		_currentPage = PageState.Youtube;

		SetGameObjectActive(_backButton, true);

		SetGameObjectActive(_videosPageSelection, false);

		SetGameObjectActive(_youtubeVideos, true);
	}

	public void GoToLocalVideosPage()
	{
		// The file list is requested only once: never while a request is pending, and never after
		// the list is marked done.
		if (!_isDoneGettingAllFiles && !_isGettingFiles) {
			uploadService = PageManager.Instance.App42ServiceAPI.BuildUploadService ();

			uploadService.GetAllFiles (callBack);
			_isGettingFiles = true;
		}
		_currentPage = PageState.Local;

		SetGameObjectActive(_backButton, true);

		SetGameObjectActive(_videosPageSelection, false);

		SetGameObjectActive(_localVideos, true);
	}

	/// <summary>
	/// Hides whichever view is open, then shows the selection view. With PageState.None only the
	/// shared steps run.
	/// </summary>
	public void GoBack()
	{
		if (_currentPage == PageState.Local)
		{
			SetGameObjectActive(_localVideos, false);
		}
		else if (_currentPage == PageState.Youtube)
		{
			SetGameObjectActive(_youtubeVideos, false);
		}
		_currentPage = PageState.None;

		SetGameObjectActive(_backButton, false);

		SetGameObjectActive(_videosPageSelection, true);
	}

	void SetGameObjectActive(GameObject obj, bool state)
	{
		NGUITools.SetActive(obj, state);
	}

	// PLAY FROM APP //

	IEnumerator _PlayVideo(string videoName)
	{

		// Landscape is set before playback, and portrait is restored after two end-of-frame waits.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		// For example, a PathHelper.Path of /data and the name clip.mp4 give
		// /data/Videos/clip.mp4.
		string filePath = string.Format ("{0}{1}/{2}", PathHelper.Path, VideosFolder, videoName);
		
		Handheld.PlayFullScreenMovie (filePath,Color.black,FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		
		Screen.orientation = ScreenOrientation.Portrait;
	}



	public void PlayVideo(string videoName)
	{
		// Null or empty names return without starting the coroutine.
		if (string.IsNullOrEmpty(videoName)) {
			return;		
		}

		Debug.Log ("Playing New Video: " + videoName);
		StartCoroutine (_PlayVideo (videoName));
	}



	// LOCAL VIDEOS //
	


	void LoadLocalVideos()
	{



	}

	void SaveFile(WWW file, Upload.File downloadedFile){
		
		// With a PathHelper.Path of /data this is /data/Videos/.
		string dir = string.Format("{0}{1}/", PathHelper.Path,VideosFolder);
		
		
		
		
		
		if(!Directory.Exists(dir))
			
			Directory.CreateDirectory(dir);
		
		
		// The .mp4 extension is appended to the stored name, whatever format the source has.
		string path = dir + downloadedFile.name+".mp4";
		
		// Both paths are resolved, and the file must stay under the folder, so a name such as ../x
		// that resolves outside it is logged and skipped.
		string fullDir = Path.GetFullPath(dir);
		string fullPath = Path.GetFullPath(path);
		if (!fullPath.StartsWith(fullDir, System.StringComparison.Ordinal)) {
			Debug.LogError ("Invalid file name: " + downloadedFile.name);
			return;
		}
		
		// An existing file is kept, and the new download is not written over it.
		if (File.Exists (path))
			return;
		
		FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
		
		
		fs.Write(file.bytes,0, file.bytes.Length);
		
		
		fs.Close();
		
		
		DirectoryInfo dirs = new DirectoryInfo(dir);
		
		
		dirs.Refresh();
		
		FileInfo f = new FileInfo(path);
		
		f.Refresh();
		
		Debug.Log ("Successfully Saved to "+path);
	}

	public void DeleteFile(string filePath){
		
		
		Debug.Log ("Delete: "+filePath);
		// File.Delete does not throw when the file is already absent; the existence check below
		// logs the result.
		File.Delete(filePath);
		
		
		DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(filePath));
		
		dir.Refresh();
		
		
		Debug.Log ("Directory name of Deleted File: "+dir);
		
		
		if (File.Exists (filePath)) {
			Debug.Log ("File still exists.");
		} else {
			Debug.Log ("File Deleted."+filePath);		
		}
		
	}
	IEnumerator DownloadURL(Upload.File file, VideoButton vidButton)
	{
		
		// Only video files start a request and get an entry in the progress lists. Each download
		// keeps its own request, so one started meanwhile does not replace it. Any other file
		// gives the button back at once.
		WWW www = null;
		if (file.type == UploadFileType.VIDEO) {
			www = new WWW (file.url);
			
			// Both lists are appended together, which keeps their indices matched for Update.
			videoButtons.Add (vidButton);
			
			videoURLs.Add (www);
		} else {
			vidButton.IsDownloading = false;
			yield break;
		}
		// Yielding a WWW resumes the coroutine once the request completes, whether it succeeded or
		// failed.
		yield return www;
		// A failed download saves nothing, and the button offers the download again.
		if(www.error != null) {
			Debug.Log(www.error);
			vidButton.IsDownloading = false;
			vidButton.Initialize(file);
		}
		
		
		// Only a completed request without an error reaches SaveFile.
		if (www.isDone && www.error == null) {
			
			SaveFile (www, file);
			Debug.Log ("Download Finished.");
		}
	}

	public void DownloadFile(Upload.File file, VideoButton vidButton)
	{
		Debug.Log ("Downloading New Video.");
			
		StartCoroutine(DownloadURL(file, vidButton));
		
	}

	void Update(){
		
		// Finished entries are set to null instead of being removed, so the two lists stay
		// index-aligned and only grow.
		for (int i = 0; i < videoURLs.Count; i++) {
			
			
			if(videoURLs[i] !=null)
			{	
				if (!videoURLs[i].isDone) {
					
					videoButtons[i].DownloadProgress(videoURLs[i].progress);
				} else {
					
					// A failed download is not shown as playable; DownloadURL resets its button.
					if (videoURLs[i].error == null)
						videoButtons[i].FinishedDownload();
					videoURLs[i] = null;
				}
			}
			
		}
		
	}
}
