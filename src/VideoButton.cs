/*
 * One entry in a video list, backed by an App42 upload file record. Whether
 * PathHelper.Path/Videos/<name>.mp4 exists decides its state. If it exists, the label reads Play
 * Video and delete is enabled. Otherwise the download icon shows and delete is dimmed. A press
 * either asks VideoManager to download, with progress reported back through DownloadProgress and
 * FinishedDownload, or plays the file. DeleteFile asks VideoManager to delete the file, then
 * rechecks the state.
 */
using UnityEngine;
using System.IO;
using com.shephertz.app42.paas.sdk.csharp.upload;

public class VideoButton : MonoBehaviour {

	//################################################## PRIVATE FIELDS

	[SerializeField]
	private UILabel _downloadProgressLabel;
	[SerializeField]
	private UISprite _downloadIcon;
	[SerializeField]
	private DeleteButton _deleteButton;

	private string _videoName;

	private string _videoDescription;
	[SerializeField]
	private UILabel _videoDescriptionLabel;
	
	private Upload.File _thisFile;
	
	/// <summary>
	/// Blocks repeat presses during a download. FinishedDownload clears it.
	/// </summary>
	private bool _isDownloading;

	//################################################## ACCESSOR METHODS
	public string VideoName {
		get { return _videoName; }
	}
	
	public bool IsDownloading {
		get { return _isDownloading; }
		set { _isDownloading = value; }
	}

	//################################################## PUBLIC METHODS

	public bool CheckIfVideoAlreadyExists() {
		return File.Exists(this.VideoFilePath());
	}
	
	private string VideoFilePath() {
		// Example: a video named intro maps to PathHelper.Path + "/Videos/intro.mp4".
		return string.Format("{0}{1}/{2}", PathHelper.Path, "/Videos", _videoName + ".mp4");
	}
	
	public void Initialize(Upload.File file) {
		_thisFile = file;
		
		// Must run before DownloadOrPlayVideo, which uses _thisFile.
		SetVideoInfo(_thisFile.name, _thisFile.description);
	}

	public void SetVideoInfo(string videoName, string videoDescription) {
		_videoName = videoName;
		_videoDescription = videoDescription;
		
		_videoDescriptionLabel.text = _videoDescription;
		
		if(CheckIfVideoAlreadyExists()) {
			FinishedDownload();
		} else {
			DisableDeleteButton();
			NGUITools.SetActive(_downloadIcon.gameObject, true);
		}
	}
	
	public void DownloadOrPlayVideo() {
		if(_isDownloading) return;
			
		if(!CheckIfVideoAlreadyExists()) {
			_isDownloading = true;
			VideoManager.Singleton.DownloadFile(_thisFile, this);
		} else {
			// Passes only the file name, not the full path built by VideoFilePath.
			VideoManager.Singleton.PlayVideo(_thisFile.name + ".mp4");
		}
	}

	public void DownloadProgress(float progress) {
		if(_isDownloading) {
			// Example: 0.4567 shows 45.67% and 0.05 shows 05.00%.
			_downloadProgressLabel.text = "Download Progress: " + (progress * 100).ToString("00.00") + "%";
			if(_downloadIcon.gameObject.activeSelf) {
				NGUITools.SetActive(_downloadIcon.gameObject, false);
			}
		}
	}

	public void FinishedDownload() {
		NGUITools.SetActive(_downloadIcon.gameObject, false);
		_downloadProgressLabel.text = "Play Video";
		
		_isDownloading = false;
		
		EnableDeleteButton();
	}

	//################################################## PRIVATE METHODS
	private void EnableDeleteButton() {
		_deleteButton.EnableDeleteButton();
	}

	private void DisableDeleteButton() {
		_deleteButton.DisableDeleteButton();
		
		_downloadProgressLabel.text = "";
	}
	
	public void DeleteFile() {
		Debug.Log("FilePath: " + VideoFilePath());
		VideoManager.Singleton.DeleteFile(VideoFilePath());
		
		// Rechecks the file, so once it no longer exists the entry returns to its download state
		// with delete dimmed.
		SetVideoInfo(_videoName, _videoDescription);
	}
	
}
