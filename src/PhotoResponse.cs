/*
 * Takes the answer to an App42 request for one album: every photo in it is queued on
 * PhotoLayoutSetter with the album's name, then one update check runs; on failure, the exception
 * message goes to the gallery status label and the error log.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.gallery;

/// <summary>
/// App42 callback of PhotoService.GetPhotosByAlbumName: queues the album's cloud photos on the gallery.
/// </summary>
public class PhotoResponse : App42CallBack
{
	//################################################## PRIVATE FIELDS
	private readonly PhotoLayoutSetter _photoLayoutSetter;

	//################################################## PUBLIC METHODS
	public PhotoResponse(PhotoLayoutSetter photoLayoutSetter)
	{
		_photoLayoutSetter = photoLayoutSetter;
	}

	public void OnSuccess(object response)
	{
		Album album = (Album)response;
		foreach (Album.Photo photo in album.GetPhotoList())
		{
			_photoLayoutSetter.AddToDownloads(photo, album.name);
		}
		// Called once per answer, after the loop has queued every photo of the album.
		_photoLayoutSetter.CheckIfThereAreNewUpdates();
	}

	public void OnException(Exception ex)
	{
		_photoLayoutSetter.SetGalleryStatusLabel(ex.Message);
		Debug.LogError("App42 photos: " + ex.Message);
	}
}
