using System;
using System.Collections.Generic;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.gallery;

/// <summary>
/// App42 callback of AlbumService.GetAlbums: queues every cloud photo of every album on the gallery.
/// </summary>
public class AlbumResponse : App42CallBack
{
	//################################################## PRIVATE FIELDS
	private readonly PhotoLayoutSetter _photoLayoutSetter;

	//################################################## PUBLIC METHODS
	public AlbumResponse(PhotoLayoutSetter photoLayoutSetter)
	{
		_photoLayoutSetter = photoLayoutSetter;
	}

	public void OnSuccess(object response)
	{
		foreach (Album album in (IList<Album>)response)
		{
			foreach (Album.Photo photo in album.GetPhotoList())
			{
				_photoLayoutSetter.AddToDownloads(photo, album.name);
			}
		}
		_photoLayoutSetter.CheckIfThereAreNewUpdates();
	}

	public void OnException(Exception ex)
	{
		_photoLayoutSetter.SetGalleryStatusLabel(ex.Message);
		Debug.LogError("App42 albums: " + ex.Message);
	}
}
